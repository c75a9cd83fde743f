/*
 * Base for workflow statements: it adds the runtime type that executes a statement and an optional
 * link to an enclosing statement.
 */
using System;
using BELTARIA.Agent.Service.Infrastructure.Workflow.Runtime;

namespace BELTARIA.Agent.Service.Infrastructure.Workflow.Language
{
    public abstract class WorkflowStatementEntity : Loadable
    {
        private WorkflowStatementEntity outer;

        public abstract Type RuntimeType { get; }

        public virtual WorkflowStatementEntity Outer
        {
            get { return outer; }
            set { outer = value; }
        }
       
        public Performable RuntimeProxy()
        {
            if (RuntimeType == null)
            {
                return null;
            }

            // The runtime type needs a public constructor taking exactly this entity's concrete
            // type, for example Loop(LoopEntity), and each call builds a new instance.
            return (Performable)RuntimeType.GetConstructor(new Type[] { this.GetType() }).Invoke(new object[] { this });
        }
    }
}
