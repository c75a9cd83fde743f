/*
 * A callback command whose Execute does nothing and always returns 0.
 */
using System;
using BELTARIA.Agent.Remoting;

namespace BELTARIA.Agent.Console
{
    class SqlNotifyingCmd : CallbackCommand
    {
        public override Int32 Execute()
        {
            return 0;
        }
    }
}
