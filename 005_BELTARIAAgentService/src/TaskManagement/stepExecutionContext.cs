/*
 * Carries per-step execution input. The base context holds nothing, and DbStepExecutionContext
 * adds a database name that its constructor takes and DbName can read or replace.
 */
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Service.Business.Utilities;
using BELTARIA.Agent.Service.Business.Session;
using BELTARIA.Agent.Common.DataAccessing;
using BELTARIA.Agent.Remoting;

namespace BELTARIA.Agent.Service.TaskManagement
{
    public class StepExecutionContext
    {
        public StepExecutionContext()
        {
        }
    }

    public class DbStepExecutionContext : StepExecutionContext
    {
        string dbName;

        public string DbName
        {
            get { return dbName; }
            set { dbName = value; }
        }

        public DbStepExecutionContext(string dbName)
        {
            this.dbName = dbName;
        }
    }
}
