/*
 * Exception type for the data-access layer, carrying a message and optionally the underlying
 * exception; EntityProvider wraps it into PersistException.
 */
using System;

namespace BELTARIA.Agent.Common.DataAccessing
{
    /// <summary>
    /// DataAccessException
    /// </summary>
    public class DataAccessException : BELTARIA.Agent.Common.Utilities.CommonException
    {
        public DataAccessException(string message) :
            base(message)
        {
        }

        public DataAccessException(string message, Exception innerException) :
            base(message, innerException)
        {
        }
    }
}
