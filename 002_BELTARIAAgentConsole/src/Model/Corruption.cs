namespace BELTARIA.Agent.Console.Model
{
    /// <summary>
    /// One corruption flag of a company: the healing (update) task that repairs it.
    /// </summary>
    public class Corruption
    {
        private string healingTaskName;
        private string healingTaskGuid;

        public Corruption(string healingTaskGuid, string healingTaskName)
        {
            this.healingTaskGuid = healingTaskGuid;
            this.healingTaskName = healingTaskName;
        }

        public string HealingTaskName
        {
            get { return healingTaskName; }
        }

        public string HealingTaskGuid
        {
            get { return healingTaskGuid; }
        }
    }
}
