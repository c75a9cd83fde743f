/*
 * Defines the base for callback commands: the caller fills up to four positional remote parameters
 * and a dictionary of local parameters, then calls Execute for an Int32 result. Subclasses read
 * these values through GetRemoteParam and LocalParam, so the values must be set before Execute.
 * Unset remote slots read as null, and the default local dictionary is empty.
 */
using System;
using System.Collections.Generic;

namespace BELTARIA.Agent.Console
{
    /// <summary>
    /// Base class for all commands
    /// </summary>
    abstract class CallbackCommand
    {
        public abstract Int32 Execute();

        /// <summary>
        /// There are four fixed slots, so only indexes 0 to 3 are valid; any other index throws in
        /// both the setter and the getter.
        /// </summary>
        private Object[] remoteParam = new Object[4];
        public void SetRemoteParam(Int32 paramNum, object remoteParam)
        {
            if (paramNum < 0 || paramNum >= 4)
                throw new Exception("Invalid index number");

            this.remoteParam[paramNum] = remoteParam;
        }

        Dictionary<String, Object> localParam = new Dictionary<String, object>();
        public void SetLocalParam(Dictionary<String, Object> localParam)
        {
            // The caller's dictionary is stored by reference, not copied, so later changes the
            // caller makes to it are visible to the command.
            this.localParam = localParam;
        }

        protected Object GetRemoteParam(Int32 paramNum)
        {
            if (paramNum < 0 || paramNum >= 4)
                throw new Exception("Invalid index number");

            return remoteParam[paramNum];
        }

        protected Dictionary<String, Object> LocalParam
        {
            get
            {
                return localParam;
            }
        }
    }
}
