/*
 * Shared base for sub workflow definitions: a name, an ordered statement list and an optional
 * error handler. Add keeps a halt statement at the end of the list. FindHalt and FindReturn report
 * whether the list holds those statement kinds.
 */
using System;
using System.Collections.Generic;
using BELTARIA.Agent.Service.Infrastructure.Workflow.Runtime;
using BELTARIA.Agent.Common.Logging;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Service.Properties;


namespace BELTARIA.Agent.Service.Infrastructure.Workflow.Language
{
    public  abstract class SubWorkflowEntity: Loadable,ErrorHandleEnable
    {
        public abstract String Name { get; set;}
        private List<WorkflowStatementEntity> workflowStatementList = new List<WorkflowStatementEntity>();
        public OnErrorEntity errorHandler = null;

        public List<WorkflowStatementEntity> WorkflowStatementList
        {
            get { return workflowStatementList; }
            set { workflowStatementList = value; }
        }


        public OnErrorEntity ErrorHandler
        {
            get { return errorHandler; }
            set { errorHandler = value; }
        }
        public bool HasErrorHandler
        {
            get
            {
                if (ErrorHandler == null)
                {
                    return false;
                }
                return true;
            }
        }
        /// <summary>
        /// After appending, the first HaltEntity found is moved to the end; for example, [A, Halt]
        /// plus B becomes [A, Halt, B] and then [A, B, Halt]. The break is required, because
        /// changing the list inside the foreach would otherwise throw on the next step.
        /// </summary>
        public void Add(WorkflowStatementEntity workflowStatement)
        {
            workflowStatementList.Add(workflowStatement);
            foreach (WorkflowStatementEntity temp in WorkflowStatementList)
            {
                if (temp.GetType() == typeof(HaltEntity))
                {
                    WorkflowStatementList.Remove(temp);
                    WorkflowStatementList.Add(temp);
                    break;
                }
            }
        }
        public bool FindHalt()
        {
            // The type comparison is exact, so subclasses of HaltEntity are not counted; the same
            // holds in FindReturn.
            foreach(WorkflowStatementEntity temp in WorkflowStatementList)
            {
              if (temp.GetType() == typeof(HaltEntity)) 
              {
                  return true;
              }
            }
            return false;
        }
        public bool FindReturn()
        {
            foreach (WorkflowStatementEntity temp in WorkflowStatementList)
            {
                if (temp.GetType() == typeof(ReturnEntity))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
