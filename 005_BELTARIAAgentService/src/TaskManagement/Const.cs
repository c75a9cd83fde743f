namespace BELTARIA.Agent.Service.TaskManagement
{
    public static class Const
    {
        /// <summary>
        /// The task schema version (the root's schema-version, integer part) this agent reads
        /// </summary>
        public const int TASK_VERSION_SUPPORTED_2 = 2;

        /// <summary>
        /// The version of this agent, as task validities name it
        /// </summary>
        public const string AGENT_VERSION = "210000";
    }
}
