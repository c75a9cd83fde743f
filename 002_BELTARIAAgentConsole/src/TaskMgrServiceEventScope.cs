/*
 * Connects a task manager service's remote events to locally created command objects for as long
 * as the scope is alive. The constructor chains the service's RemoteEvent into a
 * RemoteEventWrapper, and the wrapper's CallbackEvent into CallbackEvent. CallbackEvent builds a
 * command from the notification type name, passes it the four remote parameters and any local
 * parameters, and runs it. Dispose removes both subscriptions, so a using block limits the
 * callbacks to its body.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using System.Runtime.Remoting;
using BELTARIA.Agent.Remoting;
using BELTARIA.Agent.Common.Logging;
using BELTARIA.Agent.Console.Utilities;

namespace BELTARIA.Agent.Console
{
    class TaskMgrServiceEventScope : IDisposable
    {
        private RemoteEventWrapper eventWrapper;
        private TaskMgrService taskMgrService;
        private RemoteEventHandler handler;
        private Dictionary<string, object> localParam;

        public string CallerID
        {
            get
            {
                return this.eventWrapper.CallerID;
            }
        }

        public TaskMgrServiceEventScope()
        {
            this.eventWrapper = new RemoteEventWrapper();
            this.taskMgrService = new TaskMgrService();
            this.handler = new RemoteEventHandler(this.CallbackEvent);
            this.eventWrapper.CallbackEvent += handler;
            this.taskMgrService.RemoteEvent += new RemoteEventHandler(this.eventWrapper.FireCallback);
        }

        public TaskMgrServiceEventScope(Dictionary<string, object> localParam)
            : this()
        {
            this.localParam = localParam;
        }

        private int CallbackEvent(object sender, EventArgs e)
        {
            try
            {
                RemoteEventArgs args = e as RemoteEventArgs;

                // NotifyType must be a class name inside the BELTARIA.Agent.Console namespace of
                // this assembly, because the full type name is built by adding it to that prefix.
                ObjectHandle handle = Activator.CreateInstance(
                    Assembly.GetExecutingAssembly().GetName().Name,
                    "BELTARIA.Agent.Console." + args.NotifyType);

                // The created type must derive from CallbackCommand, or this cast throws and the
                // callback ends in the catch block.
                CallbackCommand commandObj = (CallbackCommand)(handle.Unwrap());
                commandObj.SetRemoteParam(0, args.NotifyParam0);
                commandObj.SetRemoteParam(1, args.NotifyParam1);
                commandObj.SetRemoteParam(2, args.NotifyParam2);
                commandObj.SetRemoteParam(3, args.NotifyParam3);
                if (this.localParam!=null)
                {
                    commandObj.SetLocalParam(this.localParam);
                }
                return commandObj.Execute();
            }
            catch (Exception ex)
            {
                // to ensure that dll will not be crash.
                LogManager.Logger.Error("Callback failed: " + ex.Message);
            }
            // Any failure, including an argument that is not a RemoteEventArgs, is logged and
            // returns 0 instead of being passed back to the caller.
            return 0;
        }

        #region IDisposable 成员

        public void Dispose()
        {
            // Removing a newly built delegate works because delegates with the same target and
            // method compare equal.
            this.taskMgrService.RemoteEvent -= new RemoteEventHandler(this.eventWrapper.FireCallback);
            this.eventWrapper.CallbackEvent -= handler;
        }

        #endregion
    }
}
