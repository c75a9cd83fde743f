namespace BELTARIA.Agent.Service.TaskManagement
{
    /// <summary>
    /// Base of the caches loaded from the repository. The cache counts as up to date while its
    /// last load succeeded; a failed load makes the next read (or TaskContainerMonitor) load again.
    /// </summary>
    public abstract class CacheContainer
    {
        private bool lastUpdateSuccess = false;

        public bool LastUpdateSuccess
        {
            get { return lastUpdateSuccess; }
            set { lastUpdateSuccess = value; }
        }

        public bool UpToDate
        {
            get { return lastUpdateSuccess; }
        }
    }
}
