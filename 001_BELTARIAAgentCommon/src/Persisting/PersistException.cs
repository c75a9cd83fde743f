/*
 * Exception type for persistence errors, deriving from CommonException; the providers throw it
 * when an entity is invalid or a status list is empty, and its parameterless constructor supplies
 * a fixed default message.
 */
using System;

namespace BELTARIA.Agent.Common.Persisting
{
    /// <summary>
    /// PersistException
    /// </summary>
    public class PersistException : BELTARIA.Agent.Common.Utilities.CommonException
    {
        public PersistException() :
            this("BELTARIA Common Persist Exception")
        {
        }

        public PersistException(string message) :
            base(message)
        {
        }

        public PersistException(string message, Exception innerException) :
            base(message, innerException)
        {
        }
    }
}
