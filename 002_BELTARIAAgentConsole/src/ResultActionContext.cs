/*
 * Action context for a single result: building it enables refresh on the result handler and
 * captures the result selected in the source form.
 */
using System;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Console.Controls;

namespace BELTARIA.Agent.Console
{
    internal class ResultActionContext : ActionContext
    {
        internal ResultActionContext()
        {
            ResultHandler.RefreshEnabled = true;
            resultID = SourceForm.GetSelectedResultID();
            resultEntity = ResultHandler.GetResult(resultID);
        }

        private ResultEntity resultEntity;

        public ResultEntity ResultEntity
        {
            get { return resultEntity; }
            set { resultEntity = value; }
        }

        /// <summary>
        /// The -1 initializer runs before the constructor body, which then overwrites it with the
        /// selected ID.
        /// </summary>
        private int resultID = -1;

        public int ResultID
        {
            get { return resultID; }
            set { resultID = value; }
        }

    }
}
