/*
 * Base class for help actions that passes its context to Action; its own Execute throws, so a
 * subclass must override Execute to do anything else.
 */
using System;

using BELTARIA.Agent.Common.Utilities;
using BELTARIA.Agent.Common.Logging;
using BELTARIA.Agent.Common.Persisting;
using BELTARIA.Agent.Common.Entities;

namespace BELTARIA.Agent.Console
{
    internal class HelpAction : Action
    {
        public HelpAction(ActionContext context)
            : base(context)
        {
        }

        #region PublicMethod

        public override void Execute()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion
    }
}
