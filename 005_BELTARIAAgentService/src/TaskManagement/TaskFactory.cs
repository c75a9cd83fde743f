/*
 * Creates the concrete task object for a task entity, with every task sharing the container held
 * by the TaskMgr singleton.
 */
using System;
using BELTARIA.Agent.Common.Entities;

namespace BELTARIA.Agent.Service.TaskManagement
{
    public static class TaskFactory
    {
        public static Task CreateTask(TaskEntity entity)
        {
            if (entity == null)
            {
                throw new ApplicationException("NULL task entity when try to create the task");
            }

            TaskContainer container = TaskMgr.Instance.TaskContainer;

            // A match on one of these GUIDs decides the task class first, whatever the entity's
            // category.
            switch (entity.Guid)
            {
                case "0001290086":
                    return new EwaTask(container, entity);
                case "0001290087":
                    return new RetrievalTask(container, entity);
                case "0001290093":
                    return new UploadTask(container, entity);
                default:
                    break;
            }
            // Other entities are chosen by category: these three categories share DatabaseTask,
            // and any unlisted category throws with the name, GUID and category.
            switch (entity.Category)
            {
                case TaskCategory.DataCollection:
                case TaskCategory.DBMaintenance:
                case TaskCategory.Healing:
                    return new DatabaseTask(container, entity);
                case TaskCategory.System:
                    return new SystemTask(container, entity);
                default:
                    throw new ApplicationException(String.Format("Unsupported task, Name = {0}, GUID = {1}, category = {2}",
                        entity.Name, entity.Guid, entity.Category));
            }
        }
    }
}
