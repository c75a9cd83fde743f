/*
 * A callback command that shows remote parameter 0 as an information message and always returns 0.
 */
using System;

namespace BELTARIA.Agent.Console
{
    class MessageBoxCmd : CallbackCommand
    {
        public override Int32 Execute()
        {
            MessageHelper.ShowInformation(GetRemoteParam(0).ToString());
            return 0;
        }
    }
}
