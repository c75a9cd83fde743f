/*
 * Exception type for console controls, derived from CommonException; the parameterless constructor
 * supplies a default message and the message-only constructor passes a null inner exception, both
 * chaining down to the two-argument constructor.
 */
using System;
using BELTARIA.Agent.Common.Utilities;

namespace BELTARIA.Agent.Console.Controls
{
    public class BELTARIAControlException : CommonException
    {
        #region Constructor(s)

        public BELTARIAControlException()
            : this("Control exception")
        {
        }

        public BELTARIAControlException(string message)
            : this(message, null)
        {                
        }

        public BELTARIAControlException(string message, Exception innerException)                
            : base(message, innerException)
        {            
        }
        #endregion
    }
}
