using System.Collections.Generic;

namespace BELTARIA.Agent.Service.Infrastructure.Workflow.Runtime
{
    /// <summary>
    /// The sub-workflows being performed, innermost on top; a sub already on the stack may not be
    /// called again (endless circle).
    /// </summary>
    public class WorkflowStack<T> where T : SubWorkflow
    {
        private Stack<T> stack = new Stack<T>();

        public int Count
        {
            get { return stack.Count; }
        }

        public void Push(T item)
        {
            stack.Push(item);
        }

        public T Pop()
        {
            return stack.Pop();
        }

        /// <summary>
        /// True when a sub of this name is on the stack.
        /// </summary>
        public bool CheckCircle(string name)
        {
            foreach (T item in stack)
            {
                if (item.SubWfEntity.Name == name)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Names from the top of the stack down to the sub of this name, e.g. for Main, A, B on the
        /// stack and name A: B, A.
        /// </summary>
        public List<string> GetCircle(string name)
        {
            List<string> circle = new List<string>();
            foreach (T item in stack)
            {
                circle.Add(item.SubWfEntity.Name);
                if (item.SubWfEntity.Name == name)
                {
                    break;
                }
            }
            return circle;
        }
    }
}
