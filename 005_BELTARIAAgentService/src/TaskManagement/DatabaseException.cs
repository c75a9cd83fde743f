/*
 * Defines a serializable exception type based on RemoteException that can be rebuilt from
 * serialized data.
 */
using System;
using System.Runtime.Serialization;

namespace BELTARIA.Agent.Service.TaskManagement
{
    [Serializable]
    public class DatabaseException:BELTARIA.Agent.Remoting.RemoteException
    {
        /// <summary>
        /// The only constructor; it passes serialized state unchanged to the base class for
        /// deserialization.
        /// </summary>
        public DatabaseException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
