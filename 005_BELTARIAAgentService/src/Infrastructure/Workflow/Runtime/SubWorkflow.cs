/*
 * Holds one link in a chain of nested sub-workflows: the sub-workflow definition, an error handler
 * and a reference to the enclosing SubWorkflow. Repeatedly following OuterWorkflow walks outward
 * until HasOuterWorkflow turns false.
 */
namespace BELTARIA.Agent.Service.Infrastructure.Workflow.Runtime
{
    using BELTARIA.Agent.Service.Infrastructure.Workflow.Language;

    public class SubWorkflow
    {
        private BELTARIA.Agent.Service.Infrastructure.Workflow.Language.SubWorkflowEntity subWfEntity;        
        private BELTARIA.Agent.Service.Infrastructure.Workflow.Language.OnErrorEntity  errorHandlerFromCallStatement;
        /// <summary>
        /// Null marks the outermost entry; the constructor replaces this default with whatever it
        /// receives.
        /// </summary>
        private SubWorkflow outerWorkflow = null;

        /// <summary>
        /// Stores all three arguments unchanged, so passing null for outerWorkflow creates a
        /// top-level entry.
        /// </summary>
        public SubWorkflow(SubWorkflowEntity subWFEntity, OnErrorEntity errorHandlerFromCallStatement, SubWorkflow outerWorkflow)
        {
            subWfEntity = subWFEntity;
            this.errorHandlerFromCallStatement = errorHandlerFromCallStatement;
            this.outerWorkflow = outerWorkflow;
        }

        public SubWorkflowEntity SubWfEntity
        {
            get
            {
                return subWfEntity;
            }
            set
            {
                subWfEntity = value;
            }
        }

        public OnErrorEntity ErrorHandlerFromCallStatement
        {
            get
            {
                return  errorHandlerFromCallStatement;
            }
            set
            { 
                errorHandlerFromCallStatement = value;
            }
        }

        public SubWorkflow OuterWorkflow
        {
            get
            {
                return outerWorkflow;
            }

            set
            {
                outerWorkflow = value;
            }
        }

        /// <summary>
        /// Evaluated on each read, so it reflects any later assignment to OuterWorkflow.
        /// </summary>
        public bool HasOuterWorkflow 
        {
            get 
            {
                if (OuterWorkflow != null)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

    }
}
