using System;
using System.Runtime.Remoting.Messaging;
using BELTARIA.Agent.Common.Logging;
using BELTARIA.Agent.Remoting;

namespace BELTARIA.Agent.Service.TaskManagement
{
    /// <summary>
    /// Raises TaskMgrService.RemoteEvent for the console that started the running task
    /// (TaskMgrServiceImpl.ExecuteTask puts the service and the caller's ID into the CallContext).
    /// Off remoting threads (scheduled runs) there is no caller and nothing is raised.
    /// </summary>
    public static class CallbackHelper
    {
        private static ILogger logger = LogManager.Logger;

        public static int FireStepNotifyingEvent(string stepName, StepNotifyingEventType eventType)
        {
            return Fire("StepNotifyingCmd", stepName, eventType);
        }

        public static int FireSpecialEvent(SpecialEventType eventType)
        {
            return Fire("SpecialEventCmd", eventType);
        }

        private static int Fire(string notifyType, params object[] parameters)
        {
            TaskMgrService service = CallContext.GetData("TaskMgrService") as TaskMgrService;
            string callerID = CallContext.GetData("CallerID") as string;
            if (service == null || string.IsNullOrEmpty(callerID))
            {
                return 0;
            }
            try
            {
                return service.FireRemoteEvent(new RemoteEventArgs(callerID, notifyType, parameters));
            }
            catch (Exception ex)
            {
                logger.Warning("Remote callback failed: " + notifyType, ex);
                return 0;
            }
        }
    }
}
