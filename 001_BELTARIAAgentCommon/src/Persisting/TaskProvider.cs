/*
 * Finds task rows by building WHERE clauses for the inherited GetEntities and GetEntityCount. It
 * also loads, saves and deletes a task's children: schedule, steps with their parameters, task
 * parameters, channels and validity. Child operations need a task whose ID is positive, link each
 * child through its TaskID, and work through a fresh EntityProvider or a DELETE script on the same
 * DataAccesser. Calls with several parts combine their results with &=, so one false makes the
 * call return false without skipping the remaining steps. SaveAllChildren by default deletes the
 * stored children and zeroes their in-memory IDs before saving them again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Common.DataAccessing;
using BELTARIA.Agent.Common.Logging;
using BELTARIA.Agent.Common.Utilities;

namespace BELTARIA.Agent.Common.Persisting
{
	public class TaskProvider : EntityProvider<TaskEntity>
	{
		public TaskProvider(DataAccesser dataAccesser)
			: base(dataAccesser)
		{ 

		}

		public TaskEntity GetByName(string name)
		{
			if (String.IsNullOrEmpty(name))
			{
				throw new PersistException("NULL/Empty Task name");
			}
			// Single quotes in the name are doubled before it goes into the literal, so a'b
			// becomes [Name]='a''b'. When several rows match, only the first returned is used, and
			// no match gives null.
			List<TaskEntity> tasks = GetEntities("WHERE [Name]='" + name.Replace("'", "''") + "'");
			if (tasks == null || tasks.Count <= 0)
			{ 
				return null; 
			}
			return tasks[0];
		}

		public TaskEntity GetByGuid(string guid)
		{
			if (String.IsNullOrEmpty(guid))
			{
				throw new PersistException("NULL/Empty Task GUID");
			}
			List<TaskEntity> tasks = GetEntities("WHERE GUID='" + guid.Replace("'", "''") + "'");
			if (tasks == null || tasks.Count <= 0)
			{
				return null;
			}
			return tasks[0];
		}

		public TaskEntity GetByReferredID(string referredID)
		{
			if (String.IsNullOrEmpty(referredID))
			{
				throw new PersistException("NULL/Empty Task Referred ID");
			}
			List<TaskEntity> tasks = GetEntities("WHERE ReferredTaskID='" + referredID.Replace("'", "''") + "'");
			if (tasks == null || tasks.Count <= 0)
			{
				return null;
			}
			return tasks[0];
		}

		/// <summary>
		/// The enum is written as its integer value, so the column is compared against the numeric
		/// code, not the name.
		/// </summary>
		public List<TaskEntity> GetByCategory(TaskCategory category)
		{
			return GetEntities("WHERE Category=" + (int)category);
		}

		public int GetTaskCountByCategory(TaskCategory category)
		{
			return GetEntityCount("WHERE Category=" + (int)category);
		}

		public int GetTaskCountByStatus(TaskStatus status)
		{
			return GetEntityCount("WHERE Status=" + (int)status);
		}

		public List<TaskEntity> GetLiveTasks()
		{
			// Live means any of these four statuses; every other status is left out.
			return GetByStatus(TaskStatus.New, TaskStatus.Active, TaskStatus.Inactive, TaskStatus.Rejected);
		}
		public List<TaskEntity> GetByStatus(params TaskStatus[] statusList)
		{
			// An empty or null list throws after logging a warning, since no usable clause can be
			// built from it.
			if (statusList == null || statusList.Length < 1)
			{
				logger.Warning("No status specified.");
				throw new PersistException("No status specified");
			}
			// Statuses are joined with OR, each after a line break. For two statuses the clause
			// reads WHERE Status = a, then a newline, then OR Status = b, where a and b are the
			// enum integers. Duplicates are kept as repeated terms.
			StringBuilder builder = new StringBuilder("WHERE Status = ");
			builder.Append((int)statusList[0]);
			for (int i = 1; i < statusList.Length; i++)
			{
				builder.AppendLine();
				builder.Append(" OR Status = ").Append((int)statusList[i]);
			}
			return GetEntities(builder.ToString());
		}

		public List<TaskEntity> GetByPriority(TaskPriority priority)
		{
			return GetEntities("WHERE Priority=" + (int)priority);
		}

		public List<TaskEntity> GetByTechType(TechType techType)
		{
			return GetEntities("WHERE TechType=" + (int)techType);
		}

		#region Loading/Saving task relationships
		public bool SaveSchedule(TaskEntity task)
		{
			// Unlike the list savers, a missing schedule throws instead of returning true. The
			// schedule's TaskID is overwritten with the task's ID before saving.
			if (task == null || task.ID <= 0 || task.Schedule == null)
			{
				throw new PersistException("Invalid Task/Schedule object");
			}
			EntityProvider<ScheduleEntity> provider = new EntityProvider<ScheduleEntity>(DataAccesser);
			task.Schedule.TaskID = task.ID;
			return provider.Save(task.Schedule);
		}

		public bool LoadSchedule(TaskEntity task)
		{
			if (task == null || task.ID <= 0)
			{
				throw new PersistException("Invalid Task object");
			}
			EntityProvider<ScheduleEntity> provider = new EntityProvider<ScheduleEntity>(DataAccesser);
			List<ScheduleEntity> schedules = provider.GetEntities("WHERE TaskID = " + task.ID);
			// Only the first schedule row is kept; no row at all returns false and leaves
			// task.Schedule unchanged.
			if (schedules == null || schedules.Count <= 0)
			{
				return false;
			}
			task.Schedule = schedules[0];
			return true;
		}

		public bool SaveSteps(TaskEntity task)
		{
			if (task == null || task.ID <= 0)
			{
				throw new PersistException("Invalid Task object");
			}
			List<StepEntity> steps = task.Steps;
			if (steps == null || steps.Count <= 0)
			{
				return true;
			}
			EntityProvider<StepEntity> stepProvider = new EntityProvider<StepEntity>(DataAccesser);
			EntityProvider<StepParameterEntity> paramProvider = new EntityProvider<StepParameterEntity>(DataAccesser);
			bool ret = true;
			// Each step is saved before its parameters, and every parameter takes step.ID as read
			// after that save. A failed save sets ret to false, but the loop still continues.
			foreach (StepEntity step in steps)
			{
				step.TaskID = task.ID;
				ret &= stepProvider.Save(step);
				if (step.Parameters != null && 0 < step.Parameters.Count)
				{
					foreach (StepParameterEntity param in step.Parameters)
					{
						param.StepID = step.ID;
						ret &= paramProvider.Save(param);
					}
				}
			}
			return ret;
		}

		public bool LoadSteps(TaskEntity task)
		{
			if (task == null || task.ID <= 0)
			{
				throw new PersistException("Invalid Task object");
			}
			EntityProvider<StepEntity> provider = new EntityProvider<StepEntity>(DataAccesser);
			List<StepEntity> steps = provider.GetEntities("WHERE TaskID = " + task.ID);
			// Step parameters are fetched with one query per step and attached to it, before the
			// steps replace task.Steps.
			if (steps != null)
			{
				EntityProvider<StepParameterEntity> paramProvider = new EntityProvider<StepParameterEntity>(DataAccesser);
				foreach (StepEntity step in steps)
				{
					List<StepParameterEntity> parameters = paramProvider.GetEntities("WHERE StepID = " + step.ID);
					step.Parameters = parameters;
				}
			}
			// Only a null result counts as failure; an empty list still replaces task.Steps and
			// returns true.
			if (steps == null)
			{
				return false;
			}
			task.Steps = steps;
			return true;
		}

		public bool SaveParameters(TaskEntity task)
		{
			if (task == null || task.ID <= 0)
			{
				throw new PersistException("Invalid Task object");
			}
			List<ParameterEntity> parameters = task.Parameters;
			if (parameters == null || parameters.Count <= 0)
			{
				return true;
			}
			EntityProvider<ParameterEntity> provider = new EntityProvider<ParameterEntity>(DataAccesser);
			bool ret = true;
			foreach (ParameterEntity param in parameters)
			{
				param.TaskID = task.ID;
				ret &= provider.Save(param);
			}
			return ret;
		}

		public bool LoadParameters(TaskEntity task)
		{
			if (task == null || task.ID <= 0)
			{
				throw new PersistException("Invalid Task object");
			}
			EntityProvider<ParameterEntity> provider = new EntityProvider<ParameterEntity>(DataAccesser);
			List<ParameterEntity> parameters = provider.GetEntities("WHERE TaskID = " + task.ID);
			// As with steps, an empty list is a success and clears the task's parameters; only
			// null returns false.
			if (parameters == null)
			{
				return false;
			}
			task.Parameters = parameters;
			return true;
		}

		public bool SaveChannels(TaskEntity task)
		{
			if (task == null || task.ID <= 0)
			{
				throw new PersistException("Invalid Task object");
			}
			List<TaskChannelEntity> channels = task.Channels;
			if (channels == null || channels.Count <= 0)
			{
				return true;
			}
			EntityProvider<TaskChannelEntity> provider = new EntityProvider<TaskChannelEntity>(DataAccesser);
			bool ret = true;
			foreach (TaskChannelEntity channel in channels)
			{
				channel.TaskID = task.ID;
				ret &= provider.Save(channel);
			}
			return ret;
		}

		public bool LoadChannels(TaskEntity task)
		{
			if (task == null || task.ID <= 0)
			{
				throw new PersistException("Invalid Task object");
			}
			EntityProvider<TaskChannelEntity> provider = new EntityProvider<TaskChannelEntity>(DataAccesser);
			List<TaskChannelEntity> channels = provider.GetEntities("WHERE TaskID = " + task.ID);
			// Null is the only failure; an empty result replaces task.Channels with an empty list.
			if (channels == null)
			{
				return false;
			}
			task.Channels = channels;
			return true;
		}

		public bool SaveValidity(TaskEntity task)
		{
			// Validity is required here, so a task without one throws rather than returning false.
			if (task == null || task.ID <= 0 || task.Validity == null)
			{
				throw new PersistException("Invalid Task/Validity object");
			}
			EntityProvider<ValidityEntity> provider = new EntityProvider<ValidityEntity>(DataAccesser);
			task.Validity.TaskID = task.ID;

			return provider.Save(task.Validity);
		}

		public bool LoadValidity(TaskEntity task)
		{
			if (task == null || task.ID <= 0)
			{
				throw new PersistException("Invalid Task object");
			}
			EntityProvider<ValidityEntity> provider = new EntityProvider<ValidityEntity>(DataAccesser);
			List<ValidityEntity> validities = provider.GetEntities("WHERE TaskID = " + task.ID);
			// A missing validity row returns false; when several rows exist, only the first is
			// attached.
			if (validities == null || validities.Count <= 0)
			{
				return false;
			}
			task.Validity = validities[0];
			return true;
		}

		/// <summary>
		/// All five loads run even if an earlier one returns false. For example, a task with no
		/// schedule still gets its steps loaded, but the call reports false. An invalid task throws
		/// from the first load.
		/// </summary>
		public bool LoadAllChildren(TaskEntity task)
		{
			bool ret = true;
			ret &= LoadSchedule(task);
			ret &= LoadSteps(task);
			ret &= LoadParameters(task);
			ret &= LoadChannels(task);
			ret &= LoadValidity(task);
			return ret;
		}

		public bool SaveAllChildren(TaskEntity task)
		{
			return SaveAllChildren(task, true);
		}

		/// <summary>
		/// With overwritten true, the stored children are deleted first. With false, the current
		/// child objects are saved as they are, IDs included.
		/// </summary>
		public bool SaveAllChildren(TaskEntity task, bool overwritten)
		{
			bool ret = true;
			if (overwritten)
			{
				DeleteAllChildren(task);
			}
			ret &= SaveSchedule(task);
			ret &= SaveSteps(task);
			ret &= SaveParameters(task);
			ret &= SaveChannels(task);
			ret &= SaveValidity(task);
			return ret;
		}

		/// <summary>
		/// Schedule, Validity and the three child lists are dereferenced after the deletes, so all
		/// must be non-null. An invalid task throws from DeleteSchedule before any row is touched.
		/// </summary>
		public bool DeleteAllChildren(TaskEntity task)
		{
			bool ret = true;
			ret &= DeleteSchedule(task);
			// Zeroing the IDs stops the in-memory children from keeping the identifiers of rows
			// that were just deleted.
			task.Schedule.ID = 0;
			ret &= DeleteSteps(task);
			foreach (StepEntity e in task.Steps)
			{
				e.ID = 0;
			}
			ret &= DeleteParameters(task);
			foreach (ParameterEntity e in task.Parameters)
			{
				e.ID = 0;
			}
			ret &= DeleteChannels(task);
			foreach (TaskChannelEntity e in task.Channels)
			{
				e.ID = 0;
			}
			ret &= DeleteValidity(task);
			task.Validity.ID = 0;
			return ret;
		}

		public bool DeleteSchedule(TaskEntity task)
		{
			if (task == null || task.ID <= 0)
			{
				throw new PersistException("Invalid Task object");
			}
			// T-SQL allows DELETE without FROM. The task ID is an int, so it needs no quoting, and
			// the result's Success flag is returned.
			string script = "DELETE Schedule WHERE TaskID = " + task.ID;
			return DataAccesser.ExecuteNonQueryScript(script).Success;
		}

		public bool DeleteSteps(TaskEntity task)
		{
			if (task == null || task.ID <= 0)
			{
				throw new PersistException("Invalid Task object");
			}
			string script = "DELETE Step WHERE TaskID = " + task.ID;
			return DataAccesser.ExecuteNonQueryScript(script).Success;
		}

		public bool DeleteParameters(TaskEntity task)
		{
			if (task == null || task.ID <= 0)
			{
				throw new PersistException("Invalid Task object");
			}
			string script = "DELETE Parameter WHERE TaskID = " + task.ID;
			return DataAccesser.ExecuteNonQueryScript(script).Success;
		}

		public bool DeleteChannels(TaskEntity task)
		{
			if (task == null || task.ID <= 0)
			{
				throw new PersistException("Invalid Task object");
			}
			string script = "DELETE Channel WHERE TaskID = " + task.ID;
			return DataAccesser.ExecuteNonQueryScript(script).Success;
		}

		public bool DeleteValidity(TaskEntity task)
		{
			if (task == null || task.ID <= 0)
			{
				throw new PersistException("Invalid Task object");
			}
			string script = "DELETE Validity WHERE TaskID = " + task.ID;
			return DataAccesser.ExecuteNonQueryScript(script).Success;
		}
		#endregion
	}
}
