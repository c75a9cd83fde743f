namespace BELTARIA.Agent.Service.TaskManagement
{
    /// <summary>
    /// Error codes of the task manager, sent to the console as RemoteException codes
    /// (the console shows Service_Exception_Error_{code}).
    /// </summary>
    public enum ReturnCode
    {
        LoadTasksFailed = 24,
        GetTaskFailed = 25,
        GetTaskByGuidFailed = 26,
        AddTaskFailed = 27,
        UpdateTaskFailed = 28,
        ApproveTaskFailed = 29,
        RejectTaskFailed = 30,
        ActivateTaskFailed = 31,
        DeactivateTaskFailed = 32,
        UninstallTaskFailed = 33,
        ScheduleTaskFailed = 34,
        UnscheduleTaskFailed = 35,
        AuditLogFailed = 36,
        SessionInvalid = 37,
        SystemValidationFailed = 38,
        DBBroken = 47
    }
}
