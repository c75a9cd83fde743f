using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

using BELTARIA.Agent.Common.DataAccessing;
using BELTARIA.Agent.Common.Entities;

namespace BELTARIA.Agent.Service.TaskManagement
{
    /// <summary>
    /// SQL step: runs its content on the company database of the run (the default database
    /// outside a database run) as its TechType says (QuerySql, NonQuerySql or StoredProcedure).
    /// Its parameters are put into the content as ${name} and bound as @name; the values of
    /// output parameters are written back to the task parameters they refer to.
    /// </summary>
    public class SQLStep : Step
    {
        public SQLStep(Task task, StepEntity stepEntity)
            : base(task, stepEntity)
        {
        }

        public override StepExecutionResult Execute(StepExecutionContext context)
        {
            string dbName = null;
            DbStepExecutionContext dbContext = context as DbStepExecutionContext;
            if (dbContext != null)
            {
                dbName = dbContext.DbName;
            }

            string content = GetContentWithParas(context);
            List<DbParameter> dbParameters = GetDbParameters();

            logger.Info(string.Format("Execute {0} step {1} in DB {2}", TechType, Name, dbName));
            using (DataAccesser dao = new SqlDataAccesser(dbName))
            {
                using (DataResult dataResult = dao.Execute(TechType, content, dbParameters))
                {
                    dataResult.FetchData();
                    this.strXmlStepResult = dataResult.Xml;
                }
            }

            SetOutputParameters(dbParameters);
            return GetExecutionResult();
        }

        /// <summary>
        /// One DbParameter per step parameter: @name of the task parameter it refers to, its type,
        /// value and the step parameter's direction.
        /// </summary>
        protected List<DbParameter> GetDbParameters()
        {
            List<DbParameter> dbParameters = new List<DbParameter>();
            foreach (StepParameterEntity stepParameter in this.Parameters)
            {
                ParameterEntity parameter = GetRefParameter(stepParameter);

                DbParameter dbParameter = DataAccesser.ProviderFactory.CreateParameter();
                dbParameter.ParameterName = "@" + parameter.Name;
                dbParameter.DbType = DataAccesser.ParaType2DbType(parameter.Type);
                dbParameter.Direction = DataAccesser.StepParaDirection2DbParaDirection(stepParameter.DirectionType);
                if (dbParameter.Direction == ParameterDirection.Input || dbParameter.Direction == ParameterDirection.InputOutput)
                {
                    dbParameter.Value = parameter.Value;
                }
                if (dbParameter.Direction != ParameterDirection.Input && parameter.Type == ParameterType.String)
                {
                    // Variable-length output values need a size.
                    dbParameter.Size = 4000;
                }
                dbParameters.Add(dbParameter);
            }
            return dbParameters;
        }

        private void SetOutputParameters(List<DbParameter> dbParameters)
        {
            for (int i = 0; i < dbParameters.Count; i++)
            {
                if (dbParameters[i].Direction != ParameterDirection.Input)
                {
                    ParameterEntity parameter = GetRefParameter(this.Parameters[i]);
                    parameter.Value = Convert.ToString(dbParameters[i].Value);
                    logger.Debug(string.Format("Step {0} sets parameter {1} = {2}", Name, parameter.Name, parameter.Value));
                }
            }
        }
    }
}
