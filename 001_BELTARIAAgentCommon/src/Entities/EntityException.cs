/*
 * Exception type for entity errors, deriving from CommonException; the parameterless constructor
 * supplies a fixed default message, and the other constructors pass the message and inner
 * exception on to the base.
 */
using System;

namespace BELTARIA.Agent.Common.Entities
{
    /// <summary>
    /// EntityException
    /// </summary>
    public class EntityException : BELTARIA.Agent.Common.Utilities.CommonException
    {
        public EntityException() :
            this("BELTARIA Common Entity Exception")
        {
        }

        public EntityException(string message) :
            base(message)
        {
        }

        public EntityException(string message, Exception innerException) :
            base(message, innerException)
        {
        }
    }
}
