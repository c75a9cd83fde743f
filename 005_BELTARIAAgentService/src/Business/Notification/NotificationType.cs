namespace BELTARIA.Agent.Service.Business.Notification
{
    /// <summary>
    /// Kinds of notification delivery: e-mail, SMS, or an alert inside the B1 system.
    /// </summary>
    public enum NotificationType
    {
        /// <summary>
        ///  Email Notification
        /// </summary>
        Email,
        /// <summary>
        /// SMS Notification
        /// </summary>
        SMS,

        /// <summary>
        /// B1 System Alert
        /// </summary>
        B1Alert
    }

    /// <summary>
    /// Notification priority, listed in ascending order from Low to High.
    /// </summary>
    public enum NotificationPriority
    {
        /// <summary>
        /// Low
        /// </summary>
        Low,

        /// <summary>
        /// Medium
        /// </summary>
        Medium,

        /// <summary>
        /// High
        /// </summary>
        High
    }
}
