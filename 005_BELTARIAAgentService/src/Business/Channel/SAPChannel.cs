/*
 * Sends task results to the SAP backend. DistributeResult loads the result's task, renders an XML
 * TASKRESULT document, and uploads it through BackendProxy. It then marks the result Uploaded or
 * UploadFailed and writes an audit entry. The document holds the task's Guid, version and name, a
 * freshly generated 12-character result ID, the system number from B1ServerProxy, the result's
 * create time and its XML content as Base64. GetAgentChannel and GetTaskChannel supply this
 * channel's configuration and per-task channel entry to the Channel base class.
 */
using System;

using System.Text;
using BELTARIA.Agent.Common.Logging;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Service.Business.B1ServerProxy;
using BELTARIA.Agent.Service.Business.BackendProxy;
using BELTARIA.Agent.Service.Infrastructure;
using BELTARIA.Agent.Service.TaskManagement;

namespace BELTARIA.Agent.Service.Business.Channel
{
	internal class SAPChannel : Channel
	{
		public SAPChannel()
			: base(ChannelType.SAP)
		{
		}

		protected override AgentChannelConfig GetAgentChannel()
		{
			return ChannelService.GetAgentChannelByType(ChannelType.SAP);
		}

		protected override TaskChannelEntity GetTaskChannel(int taskID)
		{
			return TaskMgr.Instance.GetChannelseByTaskIDandType(taskID, ChannelType.SAP);
		}

		protected override DistributionResult DistributeResult(ResultEntity result, System.Collections.Generic.IList<string> destinations)
		{
			logger.Debug("Distribute task result by SAP channel");
			string EXV_MSGNO = "";
			TaskMgr mgr = TaskMgr.Instance;
			TaskEntity task = mgr.GetTaskEntityByID(result.TaskID);
			// Returning before the try means the finally block does not run, so an unknown task
			// gets no audit entry and no status change.
			if (task == null)
			{
				return new DistributionResult(ChannelType.SAP, DistributionStatus.None);
			}
			// Rendering runs outside the try, so an exception here reaches the caller with no
			// status update and no audit entry.
			string taskResult = RenderUploadContent(result);
			bool uploadResultSuccessfully = false;
			try
			{
				string taskFullName = string.Format("{0}[{1}]", task.Name, task.Guid);
				try
				{
					// A true result marks the result Uploaded. A false result and a thrown
					// exception both go to UploadFailed and give Failed.
					uploadResultSuccessfully = BackendProxy.BackendProxy.GetInstance().UploadTaskResult(taskResult, out EXV_MSGNO);
					if (uploadResultSuccessfully)
					{
						logger.Info(string.Format("Upload Result {0} of Task {1} Success.", result.ID, taskFullName));
						mgr.UpdateResultStatus(result, ResultStatus.Uploaded);
						return new DistributionResult(ChannelType.SAP, DistributionStatus.Distributed);
					}
					logger.Error(string.Format("Upload Result {0} of Task {1} failed.", result.ID, taskFullName));
					mgr.UpdateResultStatus(result, ResultStatus.UploadFailed);
					return new DistributionResult(ChannelType.SAP, DistributionStatus.Failed);
				}
				catch
				{
					// Any exception from the proxy is swallowed here and is not logged; only the
					// generic failure message is written.
					logger.Error(string.Format("Upload Result {0} of Task {1} failed.", result.ID, taskFullName));
					mgr.UpdateResultStatus(result, ResultStatus.UploadFailed);
					return new DistributionResult(ChannelType.SAP, DistributionStatus.Failed);
				}
			}
			finally
			{
				// Runs after either return above, so each upload attempt is audited, as
				// Information on success and as Error otherwise.
				string log = string.Format("{0} to distribute result {1}(Result ID= {2}, Task Guid ={3}) via SAP channel",
																	 uploadResultSuccessfully ? "Successful" : "Failed",
																	 result.Name,
																	 result.ID,
																	 task.ReferredTaskID);
				AuditLogService.Instance.LogSystemOperation(uploadResultSuccessfully ? AuditType.Information : AuditType.Error, "DistributeResult", log);
			}
		}

		private string RenderUploadContent(ResultEntity result)
		{
			TaskEntity task = TaskMgr.Instance.GetTaskEntityByID(result.TaskID);
			// Builds the time from the create time as stored, with no time-zone conversion. Each
			// field after the year is zero-padded to two digits, so day 5 becomes 05. The date
			// part has no separators and the time part uses colons.
			string sentTime = string.Format("{0}{1}{2}T{3}:{4}:{5}Z",
				result.CreateTime.Year,
				result.CreateTime.Month.ToString().PadLeft(2, '0'),
				result.CreateTime.Day.ToString().PadLeft(2, '0'),
				result.CreateTime.Hour.ToString().PadLeft(2, '0'),
				result.CreateTime.Minute.ToString().PadLeft(2, '0'),
				result.CreateTime.Second.ToString().PadLeft(2, '0'));

			// Ticks modulo Int32.MaxValue always lies in 0 to Int32.MaxValue - 1, so the
			// conversion to Int32 cannot overflow.
			Random rnd = new Random(System.Convert.ToInt32(DateTime.Now.Ticks % System.Int32.MaxValue));
			// The "N" Guid form has 32 hex digits. A start index of 0 to 18 plus 13 digits ends at
			// index 31 at most, so the substring always fits. The 13 digits, at most 52 bits,
			// parse into an Int64, and 0 to 32766 more is added.
			System.Int64 lResult = System.Int64.Parse(System.Guid.NewGuid().ToString("N").Substring(rnd.Next(0, 19), 13), System.Globalization.NumberStyles.HexNumber) + rnd.Next(0, Int16.MaxValue);
			string newResultID = lResult.ToString("X");
			// The hex text is shorter than 12 digits when the substring has leading zeros. For
			// example, 10 digits give iLen 2, so rnd.Next(0, 19) is padded to two digits, such as
			// "07", and appended.
			if (newResultID.Length < 12)
			{
				int iLen = 12 - newResultID.Length;
				newResultID = string.Format("{0}{1}", newResultID, rnd.Next(0, iLen * 10 - 1).ToString().PadLeft(iLen, '0'));
			}
			else
			{
				// A longer value (13 or 14 hex digits) is cut to its first 12, so RESULTID is
				// always 12 characters.
				newResultID = newResultID.Substring(0, 12);
			}

			LogManager.Logger.Info(string.Format("RenderUploadContent before uploading, TaskID={0}, Version={1}, ResultID={2}, SystemNumber={3}", task.Guid, task.Version, newResultID, B1ServerProxy.B1ServerProxy.GetSysNumber()));

			// The task name and the file name made from the result name are XML-escaped before they
			// go into the document. The category is an enum name and the result data is Base64, so
			// neither holds markup characters.
			string content = string.Format(
				"<?xml version=\"1.0\" encoding=\"UTF-8\"?>\r\n" +
				  "<TASKRESULT>\r\n" +
				   "\t<TASKGUID>{0}</TASKGUID>\r\n" +
				   "\t<VERSION>{1}</VERSION>\r\n" +
				   "\t<RESULTID>{2}</RESULTID>\r\n" +
				   "\t<SYSTEMNUMBER>{3}</SYSTEMNUMBER>\r\n" +
				   "\t<NAME>{4}</NAME>\r\n" +
				   "\t<CATEGORY>{5}</CATEGORY>\r\n" +
				   "\t<STATUS>{6}</STATUS>\r\n" +
				   "\t<FILENAME>{7}</FILENAME>\r\n" +
				   "\t<FILEEXT>{8}</FILEEXT>\r\n" +
				   "\t<UPDATETIME>{9}</UPDATETIME>\r\n" +
				   "\t<RESULTDATA>{10}</RESULTDATA>\r\n" +
				"</TASKRESULT>",
					task.Guid,
					task.Version,
					newResultID,
					B1ServerProxy.B1ServerProxy.GetSysNumber(),
					System.Security.SecurityElement.Escape(task.Name),
					task.Category,
					"1",
					System.Security.SecurityElement.Escape(result.ToFileName()),
					"xml",
					sentTime,
					EncodedResultContent(result.XmlContent));
			return content;
		}

		private string EncodedResultContent(string resultContent)
		{
			// Base64 of the UTF-8 bytes keeps the result XML from being parsed as part of the
			// TASKRESULT document.
			return Convert.ToBase64String(Encoding.UTF8.GetBytes(resultContent));
		}
	}
}
