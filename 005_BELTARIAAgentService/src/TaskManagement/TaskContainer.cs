/*
 * Keeps an in-memory cache of Task objects backed by the database, and keeps the scheduler in step
 * with it. The Tasks property refreshes the cache when the base container reports it stale:
 * Refresh unschedules and drops every cached task, reloads the live tasks whose children load and
 * whose checksum verifies, then schedules the Active automatic ones. Lookups search the cache
 * first; on a miss they load from the database, verify the checksum and add the result to the
 * cache. Status changes update the entity, save it with an audit entry in one transaction, and add
 * or remove the scheduler entry around that change. The private tasks list is the lock object
 * around every change and scan of the cache, and database or persist failures become a
 * RemoteException carrying a ReturnCode.
 */
using System;
using System.Collections.Generic;
using BELTARIA.Agent.Remoting;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Common.DataAccessing;
using BELTARIA.Agent.Common.Persisting;
using BELTARIA.Agent.Service.Infrastructure;
using BELTARIA.Agent.Common.Logging;
using BELTARIA.Agent.Common;
using BELTARIA.Agent.Service.Business.Utilities;

namespace BELTARIA.Agent.Service.TaskManagement
{
    public class TaskContainer : CacheContainer, IDisposable
    {
        /// <summary>
        /// Shared by every instance, since it is static.
        /// </summary>
        protected static ILogger logger = LogManager.Logger;

        /// <summary>
        /// Backing list for the cache. Besides holding the tasks, it is the monitor that every
        /// method here locks before it changes or scans the cache. It must therefore never be
        /// replaced, only cleared and refilled.
        /// </summary>
        private List<Task> tasks = new List<Task>();
        public List<Task> Tasks
        {
            get
            {
                // Checking and refreshing under the lock means that when two callers see a stale
                // cache at once, only one of them reloads. The second waits and then finds
                // UpToDate set. Monitor locks are re-entrant, so the nested locks inside Refresh
                // do not deadlock.
                lock (tasks)
                {
                    if (!UpToDate)
                    {
                        Refresh();
                    }
                }

                // Returns the live list, not a copy, so a caller that enumerates it must hold
                // lock(tasks), as the methods below do.
                return tasks; 
            
            }
          
        }

        public TaskContainer()
        {
        }


        #region initialize
        /// <summary>
        /// Fills the cache from the database without scheduling anything. Refresh is the path that
        /// also schedules the loaded tasks.
        /// </summary>
        public bool Init()
        {
            logger.Info("Initializing task container...");
            

            return LoadAll();
        }
      
        #endregion

        #region Refresh Tasks
        public bool Refresh()
        {
            logger.Info("Refreshing task container...");
   
            // Clearing first unschedules the currently cached tasks while they can still be
            // reached. Loading on top of the old list would leave duplicates and stale scheduler
            // entries.
            Clear();

            logger.Debug("Synchronizing task container with database...");
            // LoadAll either returns true or throws a RemoteException, so a load failure reaches
            // the caller as an exception and ScheduleAll is skipped.
            if (LoadAll())
            {
                logger.Debug("Schedule all automatic tasks in container...");
                ScheduleAll();
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Each load opens its own SqlDataAccesser, and the using block disposes it when the load
        /// ends.
        /// </summary>
        private bool LoadAll()
        {
            try
            {
                using (DataAccesser dbA = new SqlDataAccesser())
                {
                    TaskProvider provider = new TaskProvider(dbA);
                    List<TaskEntity> rawTasks = provider.GetLiveTasks();
                    List<TaskEntity> finalTasks = new List<TaskEntity>();
                    for (int i = 0; i < rawTasks.Count; i++)
                    {
                        TaskEntity task = rawTasks[i];
                        // A task whose children fail to load is left out with a warning. A task
                        // that fails checksum verification is also left out, and
                        // ValidateNewLoadedTask logs it as an error. Example: five live tasks, one
                        // with a failed child load and one with a bad checksum, give three cached
                        // tasks.
                        if (!provider.LoadAllChildren(task))
                        {
                            logger.Warning(string.Format("Task entity load failed, Name={0}, Guid={1}",task.Name, task.Guid));
                        }
                        else if (ValidateNewLoadedTask(task))
                        {
                            finalTasks.Add(task);
                        }
                    }

                    AddTasks(finalTasks);

                    logger.Info(tasks.Count + " tasks have been loaded from DB");
                    AuditLogService.Instance.LogSystemOperation(AuditType.Information, "Load tasks",
                        tasks.Count + " tasks have been loaded from DB");
                    // LastUpdateSuccess is set on the base container here, and it is set to false
                    // in both catch blocks.
                    LastUpdateSuccess = true;
                    return true;
                }
            }
            catch (InvalidConnectionException ex)
            {
                LastUpdateSuccess = false;
                logger.Error("DB connection for [" + ex.DbName + "] is broken", ex);
                // The database name travels with the DBBroken code so the remote caller can tell
                // which connection failed. Any other exception type is not caught and passes
                // through unchanged.
                throw new RemoteException((int)ReturnCode.DBBroken, ex.DbName);
            }
            catch (PersistException e)
            {
                LastUpdateSuccess = false;
                logger.Error("Loading tasks failed ", e);
                throw new RemoteException((int)ReturnCode.LoadTasksFailed);
            }
        }

        private void Clear()
        {
            logger.Info("Clearing task container...");

            // Unscheduling has to come before tasks.Clear(). Once the list is empty, the Task
            // objects can no longer be found here to be passed to Scheduler.removeScheduleTask.
            UnscheduleAll();

            lock (tasks)
            {
                tasks.Clear();
            }
        }
        #endregion

        #region Schedule Tasks

        public void UnscheduleAll()
        {
            logger.Info("Unscheduling all tasks...");
            TaskEntity task;

            lock (tasks)
            {
                // Uses the same Active plus AutoManual filter that UnscheduleTask applies itself,
                // so only tasks that ScheduleAll would have scheduled are touched. A
                // RemoteException from UnscheduleTask ends the loop and propagates.
                foreach (Task t in tasks)
                {
                    task = t.Entity;
                    if (task.Status == TaskStatus.Active
                        && task.ExecutionMode == ExecutionModeType.AutoManual)
                    {
                        UnscheduleTask(t); 
                    }
                }
            }
        }

        /// <summary>
        /// Schedules only tasks that are Active and in AutoManual mode. Refresh calls it after a
        /// successful load.
        /// </summary>
        public void ScheduleAll()
        {
            logger.Info("Schedule the tasks with execution mode = automatic, status=Active");
            TaskEntity task;

            lock (tasks)
            {
                foreach (Task t in tasks)
                {
                    task = t.Entity;
                    if (task.Status == TaskStatus.Active
                        && task.ExecutionMode == ExecutionModeType.AutoManual)
                    {
                        logger.Debug("Schedule task [" + t.Name + "]");
                        // ScheduleTask throws a RemoteException if the scheduler rejects a task,
                        // and that exception propagates out of this loop.
                        ScheduleTask(t);
                    }
                }
            }
        }
        #endregion

        #region Get Tasks

        #region 1
        /// <summary>
        /// Inserts a new task or replaces a cached one with the same Guid. The out parameter exist
        /// reports which of the two happened. A null task returns false with exist false, and
        /// nothing is logged or saved.
        /// </summary>
        public bool Add(Task task, out bool exist)
        {
            if (task == null)
            {
                exist = false;
                return false;
            }
            else
                logger.Info(String.Format("Adding task [{0}]...", task.Name));

            // The match is by Guid through the Tasks getter, so this call can itself trigger a
            // Refresh when the cache is stale.
            Task t = Find(task.Guid);
            exist = (t != null);
            bool result = false;

            if (exist)
            {
                // RemoveTask takes the old object out of the list and unschedules it if it is
                // Active. If it is no longer in the list, the add stops here and the new task is
                // neither saved nor cached.
                if (!RemoveTask(t))
                {
                    logger.Error(string.Format("Remove the old task [{0}] from container failed.", t.Name));
                    return false;
                }
                // Copying the old database ID makes UpdateTask save over the existing row.
                // Example: a cached task with ID 7 and the same Guid is replaced, the new entity
                // gets ID 7, it is saved as "Update task", and exist is true.
                task.Entity.ID = t.Entity.ID;
                // The checksum is regenerated after the ID is set and before the save. A later
                // reload through ValidateNewLoadedTask then verifies this stored checksum.
                task.Entity.Checksum = TaskValidator.Current.GenerateChecksum(task.Entity);
                result = UpdateTask(task);
            }
            else
            {
                // A new task gets its checksum before its first save for the same reason: every
                // load verifies the stored checksum.
                task.Entity.Checksum = TaskValidator.Current.GenerateChecksum(task.Entity);
                result = AddTask(task);
            }

            

            lock (tasks)
            {
                // The task is appended whichever branch ran, and whatever the save returned. A
                // save that fails by exception never reaches this line. Neither branch schedules
                // the added task.
                Tasks.Add(task);
            }

            return result;
        }
        #endregion

        #region 2
        /// <summary>
        /// Returns the cached task with this ID, or loads it from the database and caches it. It
        /// returns null when the ID is zero or negative, or when no row exists.
        /// </summary>
        public Task GetByID(int taskID)
        {
            logger.Debug(String.Format("Getting a task (ID={0}) by ID...", taskID));
            // IDs of zero or below are rejected before any cache scan or database query.
            if (taskID <= 0)
            {
                logger.Warning("Invalid task ID:" + taskID);
                return null;
            }

            Task task = Find(taskID);
            if (task != null)
            {
                logger.Debug(String.Format("Task (Name={0}) is found in container.", task.Name));
                return task;
            }
            logger.Debug(String.Format("The target task(ID={0}) is not found in container. Load it from database", taskID));

            // On a hit, LoadFromDb adds the loaded task to the cache, so the next call with the
            // same ID finds it without a query.
            return LoadFromDb(taskID);
        }
        #endregion

        #region 3
        /// <summary>
        /// Behaves like GetByID but matches on Guid. There is no guard on the argument, so any
        /// string goes to the cache scan and then to the database.
        /// </summary>
        public Task GetByGuid(string taskGuid)
        {
            logger.Debug(String.Format("Getting a task (GUID={0}) by GUID...", taskGuid));

            Task task = Find(taskGuid);
            if (task != null)
            {
                logger.Debug(String.Format("Task (Name={0}) is found in container.", task.Name));
                return task;
            }

            logger.Debug(String.Format("The target task(GUID={0}) is not found in container. Load it from database", taskGuid));
            return LoadFromDb(taskGuid);
        }
        #endregion

        #region 4
        /// <summary>
        /// Behaves like GetByGuid but matches on the referred task ID, wrapped in ReferredID to
        /// pick the matching overloads.
        /// </summary>
        public Task GetByReferredID(string referredID)
        {
            logger.Debug(String.Format("Getting a task (ReferredTaskID={0}) by Referred Task ID...", referredID));

            Task task = Find(new ReferredID(referredID));
            if (task != null)
            {
                logger.Debug(String.Format("Task (Name={0}) is found in container.", task.Name));
                return task;
            }

            logger.Debug(String.Format("The target task(GUID={0}) is not found in container. Load it from database", referredID));
            return LoadFromDb(new ReferredID(referredID));
        }

        /// <summary>
        /// Both a GUID and a referred ID are strings. Wrapping the referred ID in its own type lets
        /// Find and LoadFromDb have separate overloads for the two lookups.
        /// </summary>
        private class ReferredID
        {
            string id = string.Empty;
            public ReferredID(string id)
            {
                this.id = id;
            }

            public string ID
            {
                get { return id; }
            }
        }
        #endregion

        #region 5
        /// <summary>
        /// Returns a new list of the cached tasks whose status matches.
        /// </summary>
        public List<Task> GetByStatus(TaskStatus status)
        {
            logger.Debug(String.Format("Getting a task (Status={0}) by status...", status));

            // This local list hides the tasks field for the rest of the method. The lock inside
            // Find still uses the field.
            List<Task> tasks=Find(status);
            // Only Uninstalled has a database fallback, and only while the cache holds none. After
            // the load the cache is searched again. Example: no cached Uninstalled tasks and four
            // in the database give four, and later calls find them in the cache with no query.
            if (tasks.Count < 1 && status == TaskStatus.Uninstalled)
            {
                LoadFromDb(TaskStatus.Uninstalled);
                tasks = Find(status);
            }
            return tasks;
        }

        /// <summary>
        /// Wraps each entity through TaskFactory.CreateTask and appends it. A null or empty list
        /// only logs a warning.
        /// </summary>
        private void AddTasks(List<TaskEntity> taskEntities)
        {
            if (taskEntities == null || taskEntities.Count == 0)
            {
                logger.Warning("Empty task list.");
                return;
            }

            foreach (TaskEntity entity in taskEntities)
            {
                // The lock is taken per entity, so other threads can get the lock between two
                // appends. A caller may see the list part way through a batch.
                lock (tasks)
                {
                    tasks.Add(TaskFactory.CreateTask(entity));
                }
            }
        }


        #endregion

        #region 6
        /// <summary>
        /// Scans under lock and copies matches into a new list. Changes the caller makes to the
        /// returned list do not affect the cache.
        /// </summary>
        public List<Task> GetByCategory(TaskCategory category)
        {
            logger.Debug(String.Format("Getting tasks by category (Category = {0})...", category));

            List<Task> result = new List<Task>();
            lock (tasks)
            {
                foreach (Task task in Tasks)
                {
                    if (task.Category.Equals(category))
                    {
                        result.Add(task);
                    }
                }
            }

            logger.Debug("Finish getting the tasks by category.");

            return result;
        }
        #endregion

        #region 7
        /// <summary>
        /// Returns the entities, not the Task wrappers, of every cached task whose IsRunning flag
        /// is set.
        /// </summary>
        public List<TaskEntity> GetRunningTaskEntities()
        {
            logger.Debug("Getting running task entities");
            List<TaskEntity> runningTasks = new List<TaskEntity>();

            lock (tasks)
            {
                foreach (Task task in Tasks)
                {
                    if (task.IsRunning)
                    {
                        runningTasks.Add(task.Entity);
                    }
                }
            }

            return runningTasks;
        }

        /// <summary>
        /// Same scan as GetRunningTaskEntities, but it skips running tasks whose Exclusive mode is
        /// Share.
        /// </summary>
        public List<TaskEntity> GetNonShareRunningTaskEntities()
        {
            logger.Debug("Getting running task entities which are non sharing tasks...");
            List<TaskEntity> runningTasks = new List<TaskEntity>();

            lock (tasks)
            {
                foreach (Task task in Tasks)
                {
                    if (task.IsRunning && task.Entity.Exclusive != ExclusiveMode.Share)
                    {
                        runningTasks.Add(task.Entity);
                    }
                }
            }

            return runningTasks;
        }
        #endregion

        #region 8
        public long GetCountByStatus(TaskStatus status)
        {
            return GetCountByStatus(status, false);
        }

        /// <summary>
        /// Invisible tasks are counted only when invisibleIncluded is true. Example: three Active
        /// tasks, one of them Invisible, count 2 by default and 3 with invisibleIncluded. The int
        /// count widens to the long return type.
        /// </summary>
        public long GetCountByStatus(TaskStatus status, bool invisibleIncluded)
        {
            logger.Debug(String.Format("Getting task count by status (Status = {0}, InvisibleIncluded = {1})...", status, invisibleIncluded));

            // Reading Tasks here can start a Refresh if the cache is stale.
            if (Tasks == null)
            {
                logger.Warning("Task cache is not initialized.");
                return 0;
            }

            int count = 0;

            lock (tasks)
            {
                foreach (Task task in Tasks)
                {
                    if (invisibleIncluded || !task.Entity.Invisible)
                    {
                        if (task.Status == status)
                        {
                            count++;
                        }
                    }
                }
            }

            return count;
        }

        public long GetCountByCategory(TaskCategory category)
        {
            return GetCountByCategory(category, false);
        }

        /// <summary>
        /// Same counting rule as GetCountByStatus, applied to category with ==.
        /// </summary>
        public long GetCountByCategory(TaskCategory category, bool invisibleIncluded)
        {
            logger.Debug(String.Format("Getting task count by category (Category = {0}, InvisibleIncluded = {1})...", category, invisibleIncluded));

            if (Tasks == null)
            {
                logger.Warning("Task cache is not initialized.");
                return 0;
            }
            
            int count = 0;

            lock(tasks)
            {
                foreach (Task task in Tasks)
                {
                    if (invisibleIncluded || !task.Entity.Invisible)
                    {
                        if (task.Category == category)
                        {
                            count++;
                        }
                    }
                }
            }

            return count;
        }
        #endregion

        #endregion

        #region Add/Update/Remove/Scheduel Tasks
        #region Find
        /// <summary>
        /// Each Find overload is a linear scan that returns the first match. Each goes through the
        /// Tasks getter, so a stale cache is refreshed before it is searched.
        /// </summary>
        private Task Find(int taskID)
        {
            lock (tasks)
            {
                foreach (Task task in Tasks)
                {
                    if (task.ID == taskID)
                        return task;
                }
            }

            return null;
        }


        private Task Find(string taskGuid)
        {
            lock (tasks)
            {
                foreach (Task task in Tasks)
                {
                    if (task.Guid.Equals(taskGuid))
                        return task;
                }
            }

            return null;
        }

        private Task Find(ReferredID referredTaskID)
        {
            lock (tasks)
            {
                foreach (Task task in Tasks)
                {
                    // Uses string == for the comparison, which is ordinal and case-sensitive, so
                    // IDs that differ only in letter case do not match.
                    if (task.ReferredTaskID == referredTaskID.ID)
                        return task;
                }
            }

            return null;
        }

        /// <summary>
        /// Collects every match rather than the first, and returns an empty list when there are
        /// none.
        /// </summary>
        private List<Task> Find(TaskStatus status)
        {
            List<Task> matchedTasks = new List<Task>();
            lock (tasks)
            {
                foreach (Task task in Tasks)
                {
                    if (task.Status == status)
                        matchedTasks.Add(task);
                }
            }

            return matchedTasks;
        }
        #endregion

        #region LoadFromDb
        /// <summary>
        /// A missing row returns null before anything is cached. A loaded row is verified and then
        /// appended through AddTaskToCache after the connection is disposed.
        /// </summary>
        private Task LoadFromDb(int taskID)
        {
            logger.Debug(String.Format("Loading task (ID = {0}) from database...", taskID));
            TaskEntity task = null;
            try
            {
                using (DataAccesser dbA = new SqlDataAccesser())
                {
                    TaskProvider provider = new TaskProvider(dbA);
                    task = provider.GetEntity(taskID);
                    if (task == null)
                    {
                        logger.Debug(String.Format("Task (ID = {0}) doesn't exist in database.", taskID));
                        return null;
                    }
                    // Here a failed child load only logs a warning and the task is still used.
                    // LoadAll, by contrast, leaves such a task out.
                    if (!provider.LoadAllChildren(task))
                    {
                        logger.Warning(string.Format("Task entity load failed, Name={0}, Guid={1}",task.Name, task.Guid));
                    }
                    // A checksum mismatch throws GetTaskFailed, so a task that fails verification
                    // never enters the cache through this path.
                    if (!ValidateNewLoadedTask(task))
                    {
                        logger.Warning(String.Format("Validate task (Name = {0}) from database failed", task.Name));
                        throw new RemoteException((int)ReturnCode.GetTaskFailed);
                    }
                }
            }
            catch (InvalidConnectionException e)
            {
                logger.Error("DB connection for [" + e.DbName + "] is broken", e);
                throw new RemoteException((int)ReturnCode.DBBroken,e.DbName);
            }
            catch (PersistException e)
            {
                logger.Error("Get task entity failed", e);
                throw new RemoteException((int)ReturnCode.GetTaskFailed);
            }

            return AddTaskToCache(task);
            
        }


        /// <summary>
        /// Same flow as LoadFromDb(int), looked up by GUID. A persist failure maps to
        /// GetTaskByGuidFailed.
        /// </summary>
        private Task LoadFromDb(string taskGuid)
        {
            logger.Debug(String.Format("Loading task (GUID = {0}) from database...", taskGuid));
            TaskEntity task = null;
            try
            {
                using (DataAccesser dbA = new SqlDataAccesser())
                {
                    TaskProvider provider = new TaskProvider(dbA);
                    task = provider.GetByGuid(taskGuid);
                    if (task == null)
                    {
                        logger.Debug(String.Format("Task (GUID = {0}) doesn't exist in database.", taskGuid));
                        return null;
                    }
                    if (!provider.LoadAllChildren(task))
                    {
                        logger.Warning(string.Format("Task entity load failed, Name={0}, Guid={1}",task.Name, task.Guid));
                    }
                    if (!ValidateNewLoadedTask(task))
                    {
                        logger.Warning(String.Format("Validate task (Name = {0}) from database failed", task.Name));
                        throw new RemoteException((int)ReturnCode.GetTaskFailed);
                    }
                }
            }
            catch (InvalidConnectionException e)
            {
                logger.Error("DB connection for [" + e.DbName + "] is broken", e);
                throw new RemoteException((int)ReturnCode.DBBroken, e.DbName);
            }
            catch (PersistException e)
            {
                logger.Error("Get task by GUID failed", e);
                throw new RemoteException((int)ReturnCode.GetTaskByGuidFailed);
            }

            return AddTaskToCache(task);
        }

        /// <summary>
        /// Same flow again, looked up by referred task ID. It uses the same failure codes as the
        /// GUID overload.
        /// </summary>
        private Task LoadFromDb(ReferredID referredTaskID)
        {
            logger.Debug(String.Format("Loading task (ReferredTaskID = {0}) from database...", referredTaskID.ID));
            TaskEntity task = null;
            try
            {
                using (DataAccesser dbA = new SqlDataAccesser())
                {
                    TaskProvider provider = new TaskProvider(dbA);
                    task = provider.GetByReferredID(referredTaskID.ID);
                    if (task == null)
                    {
                        logger.Debug(String.Format("Task (ReferredTaskID = {0}) doesn't exist in database.", referredTaskID.ID));
                        return null;
                    }
                    if (!provider.LoadAllChildren(task))
                    {
                        logger.Warning(string.Format("Task entity load failed, Name={0}, Guid={1}",task.Name, task.Guid));
                    }
                    if (!ValidateNewLoadedTask(task))
                    {
                        logger.Warning(String.Format("Validate task (Name = {0}) from database failed", task.Name));
                        throw new RemoteException((int)ReturnCode.GetTaskFailed);
                    }
                }
            }
            catch (InvalidConnectionException e)
            {
                logger.Error("DB connection for [" + e.DbName + "] is broken", e);
                throw new RemoteException((int)ReturnCode.DBBroken, e.DbName);
            }
            catch (PersistException e)
            {
                logger.Error("Get task by GUID failed", e);
                throw new RemoteException((int)ReturnCode.GetTaskByGuidFailed);
            }

            return AddTaskToCache(task);
        }
        
        

        /// <summary>
        /// Loads every task with the given status and appends them through AddTasks. It returns
        /// nothing, so GetByStatus has to search the cache again afterwards.
        /// </summary>
        private void LoadFromDb(TaskStatus status)
        {
            logger.Debug(String.Format("Loading tasks (Status = {0}) from database...", status));
            try
            {
                using (DataAccesser dbA = new SqlDataAccesser())
                {
                    TaskProvider provider = new TaskProvider(dbA);
                    // This local list hides the tasks field, so the log line below reads the cache
                    // through the Tasks property instead.
                    List<TaskEntity> tasks = provider.GetByStatus(status);
                    foreach (TaskEntity task in tasks)
                    {
                        if (!provider.LoadAllChildren(task))
                        {
                            logger.Warning(string.Format("Task entity load failed, Name={0}, Guid={1}",task.Name, task.Guid));
                        }
                        // Here failed child loads and checksum mismatches are only logged; neither
                        // stops the loop.
                        if (!ValidateNewLoadedTask(task))
                        {
                            logger.Warning(String.Format("Validate task (Name = {0}) from database failed", task.Name));
                        }
                    }

                    AddTasks(tasks);
                    logger.Info(String.Format("{0} tasks have been loaded from DB", Tasks.Count));
                }
            }
            catch (InvalidConnectionException e)
            {
                logger.Error("DB connection for [" + e.DbName + "] is broken", e);
                throw new RemoteException((int)ReturnCode.DBBroken, e.DbName);
            }
            catch (PersistException e)
            {
                logger.Error("Load tasks failed ", e);
                throw new RemoteException((int)ReturnCode.LoadTasksFailed);
            }
        }

        #endregion

        #region AddTasktoCache
        /// <summary>
        /// Builds the Task wrapper with TaskFactory and appends it to the cache. A RemoteException
        /// from the factory is rethrown unchanged so its ReturnCode is kept. Any other exception is
        /// logged and becomes AddTaskFailed.
        /// </summary>
        private Task AddTaskToCache(TaskEntity taskEntity)
        {
            Task task = null;

            try
            {
                task = TaskFactory.CreateTask(taskEntity);
            }
            catch (RemoteException)
            {
                throw;
            }
            catch (Exception e)
            {
                logger.Error(String.Format("Add task (Name = {0}) to container failed", taskEntity.Name), e);
                throw new RemoteException((int)ReturnCode.AddTaskFailed);
            }

            lock (tasks)
            {
                // The entity is appended without a check for an existing entry. The callers reach
                // this only after their Find in the cache has missed.
                Tasks.Add(task);
            }

            logger.Debug(String.Format("Task (Name = {0}) added to container.", taskEntity.Name));

            return task;
        }
        #endregion


        /// <summary>
        /// A null task passes. Every saved task carries a checksum, so a missing or cleared one
        /// fails like one that does not match.
        /// </summary>
        private bool ValidateNewLoadedTask(TaskEntity task)
        {
            if (task == null)
                return true;

            if (!TaskValidator.Current.VerifyChecksum(task, task.Checksum))
            {
                logger.Error(string.Format(
                    "Verify task (Name = {0}, GUID = {1}) failed, it may be modified in DB ",                 
                    task.Name, task.Guid
                ));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Writes the audit entry, the task row and, if requested, its children inside one
        /// transaction on one connection. The audit record and the task data therefore commit or
        /// roll back together.
        /// </summary>
        private bool SaveTask(Task task, string action, bool saveAllChildren)
        {
            logger.Debug(String.Format("Saving the task (Name = {0}), action = {1}", task.Name, action));
            using (DataAccesser dbA = new SqlDataAccesser())
            {
                try
                {
                    dbA.StartTransaction();
                    AuditLogService.Instance.LogTaskOperation(AuditType.Information, dbA, task.Entity, action);

                    
                    TaskProvider provider = new TaskProvider(dbA);
                    bool r=provider.Save(task.Entity);
                    if (saveAllChildren)
                        r&=provider.SaveAllChildren(task.Entity);
                    dbA.CommitTransaction();
                    return r;
                }
                catch (PersistException e)
                {
                    // A PersistException rolls back both the audit entry and the task row, and is
                    // reported as AuditLogFailed.
                    dbA.RollbackTransaction();
                    logger.Error("Save task and audit log failed, task: "+task.Name, e);
                    throw new RemoteException((int)ReturnCode.AuditLogFailed);
                }
                
            }
        }

        /// <summary>
        /// Saves only the task row and the audit entry, without children. The status-change methods
        /// below use this overload.
        /// </summary>
        private bool SaveTask(Task task, string action)
        {
            return SaveTask(task, action, false);
        }

        /// <summary>
        /// Saves a new task with all its children. A null Entity returns false and nothing is
        /// saved. InvalidConnectionException maps to DBBroken, and any other exception to
        /// AddTaskFailed. A RemoteException that SaveTask already threw is wrapped again here.
        /// </summary>
        public bool AddTask(Task task)
        {
            logger.Debug("Adding task (Name = " + task.Name + ") to database...");
            if (task.Entity == null)
            {
                logger.Warning("taskEntity is null");
                return false;
            }

            try
            {
                bool r = SaveTask(task, "Add task", true);
                logger.Info(String.Format("[{0}] Task added.", task.Name));
                return r;
            }
            catch (InvalidConnectionException e)
            {
                logger.Error("DB connection for [" + e.DbName + "] is broken", e);
                throw new RemoteException((int)ReturnCode.DBBroken, e.DbName);
            }
            catch (Exception e)
            {
                logger.Error("Update the task " + task.Name + " failed", e);
                throw new RemoteException((int)ReturnCode.AddTaskFailed);
            }
        }

        /// <summary>
        /// Same as AddTask but audited as "Update task", and failures map to UpdateTaskFailed. Add
        /// calls it after copying the old ID onto the new entity.
        /// </summary>
        public bool UpdateTask(Task task)
        {
            logger.Debug("Updating task (Name = " + task.Name + ")...");
            if (task.Entity == null)
            {
                logger.Warning("taskEntity is null");
                return false;
            }

            try
            {
                bool r = SaveTask(task, "Update task",true);
                logger.Info(String.Format("[{0}] Task updated.", task.Name));
                return r;
            }
            catch (InvalidConnectionException e)
            {
                logger.Error("DB connection for [" + e.DbName + "] is broken", e);
                throw new RemoteException((int)ReturnCode.DBBroken, e.DbName);
            }
            catch (Exception e)
            {
                logger.Error("Update the task " + task.Name + " failed", e);
                throw new RemoteException((int)ReturnCode.UpdateTaskFailed);
            }
        }

        /// <summary>
        /// Only New (waiting for approval), Inactive or Rejected tasks can be approved. The status is set in memory before
        /// saving, so a failed save leaves the cached task marked Active. Scheduling follows only a
        /// successful save.
        /// </summary>
        public bool ApproveTask(Task task)
        {
            if (task.Status != TaskStatus.New
                && task.Status != TaskStatus.Inactive
                && task.Status != TaskStatus.Rejected)
            {
                logger.Warning("Invalid task status, cannot be approved, status: " + task.Status);
                return false;
            }
            logger.Info(String.Format("Approving task (Name = {0})...", task.Name));
            bool r = true;
            try
            {
                // ScheduleTask below checks for Active, so setting this status is what allows the
                // approved task to be scheduled.
                task.Status = TaskStatus.Active;
                r = SaveTask(task, "Approve task");
            }
            catch (InvalidConnectionException e)
            {
                logger.Error("DB connection for [" + e.DbName + "] is broken", e);
                throw new RemoteException((int)ReturnCode.DBBroken, e.DbName);
            }
            catch (Exception e)
            {
                logger.Error("Approve task failed:" + task.Name, e);
                throw new RemoteException((int)ReturnCode.ApproveTaskFailed,task.Name);
            }

            if (r)
            {
                logger.Info(String.Format("[{0}] Task approved.", task.Name));
                ScheduleTask(task);
            }
            return r;
        }

        /// <summary>
        /// Accepts New, Inactive or Active tasks. The status is changed in memory before the save,
        /// so a failed save leaves the cached task marked Rejected.
        /// </summary>
        public bool RejectTask(Task task)
        {
            if (task.Status != TaskStatus.New
                && task.Status != TaskStatus.Inactive
                && task.Status != TaskStatus.Active)
            {
                logger.Warning("Invalid task status, cannot be rejected, status: " + task.Status);
                return false;
            }
            logger.Info(String.Format("Rejecting task (Name = {0})...", task.Name));
            bool r = true;
            // UnscheduleTask does nothing unless the status is Active. The task must therefore be
            // unscheduled before its status changes to Rejected, or its scheduler entry would stay
            // in place.
            if (TaskStatus.Active==task.Status)
                UnscheduleTask(task);

            try
            {
                task.Entity.Status = TaskStatus.Rejected;
                r &= SaveTask(task, "Reject task");
            }
            catch (InvalidConnectionException e)
            {
                logger.Error("DB connection for [" + e.DbName + "] is broken", e);
                throw new RemoteException((int)ReturnCode.DBBroken, e.DbName);
            }
            catch (Exception e)
            {
                logger.Error("Reject task failed:" + task.Name, e);
                throw new RemoteException((int)ReturnCode.RejectTaskFailed, task.Name);
            }

            logger.Info(String.Format("[{0}] Task rejected.", task.Name));

            return r;
        }

        /// <summary>
        /// Only Inactive tasks can be activated. The task is rescheduled only after a successful
        /// save, and ScheduleTask then sees the new Active status.
        /// </summary>
        public bool ActivateTask(Task task)
        {
            if (task.Status != TaskStatus.Inactive)
            {
                logger.Warning("Invalid task status, cannot be activated, status: " + task.Status);
                return false;
            }
            logger.Info(String.Format("Activating task (Name = {0})...", task.Name));
            bool r = true;
            try
            {
                task.Entity.Status = TaskStatus.Active;
                r = SaveTask(task, "Activate task");
            }
            catch (InvalidConnectionException e)
            {
                logger.Error("DB connection for [" + e.DbName + "] is broken", e);
                throw new RemoteException((int)ReturnCode.DBBroken, e.DbName);
            }
            catch (Exception e)
            {
                logger.Error("Activate task failed:" + task.Name, e);
                throw new RemoteException((int)ReturnCode.ActivateTaskFailed,task.Name);
            }

            if (r)
            {
                ScheduleTask(task);
            }

            logger.Info(String.Format("[{0}] Task activated.", task.Name));
            return r;
        }

        /// <summary>
        /// Only Active tasks can be deactivated. The scheduler entry is removed before the status
        /// moves to Inactive, because UnscheduleTask skips any task that is not Active.
        /// </summary>
        public bool DeactivateTask(Task task)
        {
            if (task.Status != TaskStatus.Active)
            {
                logger.Warning("Invalid task status, cannot be deactivated, status: " + task.Status);
                return false;
            }
            logger.Info(String.Format("Deactivating task (Name = {0})...", task.Name));
            bool r = true;
            UnscheduleTask(task);
            try
            {
                task.Entity.Status = TaskStatus.Inactive;
                r &= SaveTask(task, "Deactivate task");
            }
            catch (InvalidConnectionException e)
            {
                logger.Error("DB connection for [" + e.DbName + "] is broken", e);
                throw new RemoteException((int)ReturnCode.DBBroken, e.DbName);
            }
            catch (Exception e)
            {
                logger.Error("Deactivate task failed:" + task.Name, e);
                throw new RemoteException((int)ReturnCode.DeactivateTaskFailed,task.Name);
            }

            logger.Info(String.Format("[{0}] Task deactivated.", task.Name));

            return r;
        }

        /// <summary>
        /// Works whatever the status is. It unschedules while the current status still applies,
        /// sets the recurrence type to None and saves with children. The task is not scheduled
        /// again afterwards.
        /// </summary>
        public bool DisableTaskSchedule(Task task)
        {
            logger.Info(String.Format("Disabling task (Name = {0}) schedule...", task.Name));
            bool r = true;
            UnscheduleTask(task);
            try
            {
                task.Entity.Schedule.RecurrenceType = RecurrenceType.None;
                r &= SaveTask(task, "disable task schedule",true);
            }
            catch (InvalidConnectionException e)
            {
                logger.Error("DB connection for [" + e.DbName + "] is broken", e);
                throw new RemoteException((int)ReturnCode.DBBroken, e.DbName);
            }
            catch (Exception e)
            {
                logger.Error("Deactivate task failed:" + task.Name, e);
                throw new RemoteException((int)ReturnCode.DeactivateTaskFailed, task.Name);
            }

            logger.Info(String.Format("[{0}] Task schedule disabled.", task.Name));

            return r;
        }
        

        /// <summary>
        /// Adds the task to the scheduler only when it is in AutoManual mode and Active. Otherwise
        /// it logs and returns. Successes and failures are both audited, and a scheduler exception
        /// becomes ScheduleTaskFailed.
        /// </summary>
        public void ScheduleTask(Task task)
        {
            if (task.Entity.ExecutionMode != ExecutionModeType.AutoManual)
            {
                logger.Info(String.Format("Task is not automatic, cannot be scheduled. Task name = {0}", task.Name));
                return;
            }

            if (task.Status != TaskStatus.Active)
            {
                logger.Info(String.Format("Task is not active, cannot be scheduled. Task name = {0}", task.Name));
                return;
            }

            logger.Debug(String.Format("Scheduling task (Name = {0})...", task.Name));
            try
            {
                Scheduler.addScheduleTask(task);
                logger.Info(String.Format("[{0}] Task scheduled.", task.Name));
                AuditLogService.Instance.LogTaskOperation(AuditType.Information, "Schedule Task",
    String.Format("Successful to Schedule task {0} (GUID={1})", task.Name, task.ReferredTaskID));
            }
            catch (Exception e)
            {
                AuditLogService.Instance.LogTaskOperation(AuditType.Error, "Unschedule Task",
    String.Format("Failed to schedule task {0} (GUID={1})", task.Name, task.ReferredTaskID));

                logger.Error("Schedule task failed:" + task.Name, e);
                throw new RemoteException((int)ReturnCode.ScheduleTaskFailed, task.Name);
            }
        }

        /// <summary>
        /// Mirrors ScheduleTask with the same two guards. Callers that change the status therefore
        /// have to call this while the task is still Active.
        /// </summary>
        public void UnscheduleTask(Task task)
        {
            if (task.Entity.ExecutionMode != ExecutionModeType.AutoManual)
            {
                logger.Info(String.Format("Task is not automatic, cannot be unscheduled. Task name = {0}", task.Name));
                return;
            }

            if (task.Status != TaskStatus.Active)
            {
                logger.Info(String.Format("Task is not active, cannot be unscheduled. Task name = {0}", task.Name));
                return;
            }

            logger.Debug(String.Format("Unscheduling task (Name = {0})...", task.Name));
            try
            {
                Scheduler.removeScheduleTask(task);
                logger.Info(String.Format("[{0}] Task unscheduled.", task.Name));
                AuditLogService.Instance.LogTaskOperation(AuditType.Information, "Unschedule Task",
    String.Format("Successful to unschedule task {0} (GUID={1})", task.Name, task.ReferredTaskID));
            }
            catch (Exception e)
            {
                AuditLogService.Instance.LogTaskOperation(AuditType.Error, "Unschedule Task",
    String.Format("Failed to unschedule task {0} (GUID={1})", task.Name, task.ReferredTaskID));

                logger.Error("Unschedule task failed:" + task.Name, e);
                throw new RemoteException((int)ReturnCode.UnscheduleTaskFailed,task.Name);
            }
        }

        /// <summary>
        /// Takes the exact object out of the cache by reference. It returns false, and unschedules
        /// nothing, when that object is not in the list.
        /// </summary>
        public bool RemoveTask(Task task)
        {
            logger.Info(String.Format("Removing task (Name = {0})...", task.Name));
            bool r = false;

            lock (tasks)
            {
                r = Tasks.Remove(task);
            }
            
            if (r)
            {
                // Unscheduling happens only after a successful removal, and only for an Active
                // task, which is the only case UnscheduleTask acts on.
                if (task.Entity.Status == TaskStatus.Active)
                    UnscheduleTask(task);
                logger.Info(String.Format("[{0}] Task removed.", task.Name));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Clears the running flag and unschedules the task before its status becomes Uninstalled.
        /// The task stays in the cache, where GetByStatus(Uninstalled) can find it. Audit entries
        /// record both failure and success.
        /// </summary>
        public bool UninstallTask(Task task)
        {
            logger.Info(String.Format("Uninstalling task (Name = {0})...", task.Name));
            bool r = true;
            task.IsRunning = false;
            UnscheduleTask(task);
            try
            {
                task.Entity.Status = TaskStatus.Uninstalled;
                r = SaveTask(task, "Uninstall task");
            }
            catch (InvalidConnectionException e)
            {
                logger.Error("DB connection for [" + e.DbName + "] is broken", e);
          AuditLogService.Instance.LogTaskOperation(AuditType.Error, "Uninstall Task",
                String.Format("Failed to uninstall task {0} (GUID={1})", task.Name, task.ReferredTaskID));
                throw new RemoteException((int)ReturnCode.DBBroken, e.DbName);
            }
            catch (Exception e)
            {
                logger.Error("Uninstall task failed:" + task.Name, e);
          AuditLogService.Instance.LogTaskOperation(AuditType.Error, "Uninstall Task",
                String.Format("Failed to uninstall task {0} (GUID={1})", task.Name, task.ReferredTaskID));
                throw new RemoteException((int)ReturnCode.UninstallTaskFailed,task.Name);
            }

            logger.Info(String.Format("[{0}] Task uninstalled.", task.Name));
            AuditLogService.Instance.LogTaskOperation(AuditType.Information, "Uninstall Task",
                String.Format("Successful to uninstall task {0} (GUID={1})", task.Name, task.ReferredTaskID));

            return r;
        }
        #endregion

        
        #region IDisposable Members

        /// <summary>
        /// Disposing unschedules the Active automatic tasks and empties the cache through Clear. It
        /// does not touch the database.
        /// </summary>
        public void Dispose()
        {
            Clear();
        }

        #endregion
    }
}
