/*
 * Keeps the log folder within a size limit. LoggerThreshodlerProxy.Trigger wires a
 * ThresholdTriggerAgent with LoggerValve as the measure, a subtraction algorithm and
 * LoggerThreshodler as the listener, then notifies it. LoggerValve reports the configured limit in
 * bytes and the current total size of the folder's files. LoggerThreshodler.Action deletes files
 * until the freed bytes reach the amount it is given.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Common.Logging;
using BELTARIA.Agent.Common.Persisting;
using BELTARIA.Agent.Service.Business.Config.Channel;

namespace BELTARIA.Agent.Common.Utilities.Threshold
{
	public class LoggerThreshodlerProxy : IThresholderProxy
	{
		public void Trigger()
		{
			ThresholdTriggerAgent thresholdTriggerAgent = new ThresholdTriggerAgent(new LoggerValve(), new SubtractValveAlgorithm());
			thresholdTriggerAgent.Attach(new LoggerThreshodler());
			thresholdTriggerAgent.Notify();
		}
	}

	public class LoggerThreshodler : IThresholdListener
	{
		public void Action(long source)
		{
			if (source <= 0L)
			{
				return;
			}
			DirectoryInfo directoryInfo = new DirectoryInfo(Utility.LogFolder);
			FileInfo[] files = directoryInfo.GetFiles();
			List<FileInfo> list = new List<FileInfo>(files);
			list.Sort(new FileCompByCreatingTime());
			long num = 0L;
			// Deletes files in FileCompByCreatingTime order and checks after each file, so the
			// file that crosses the amount is deleted too. For example, source 30 MB with files of
			// 10, 15 and 20 MB deletes all three: the running totals are 10, 25, then 45. A file
			// whose deletion throws IOException is not counted.
			foreach (FileInfo fileInfo in list)
			{
				long length = fileInfo.Length;
				num += length;
				string name = fileInfo.Name;
				if (fileInfo.Exists)
				{
					try
					{
						fileInfo.Delete();
						LogManager.Logger.Info("Delete Log file: " + name);
					}
					catch (IOException)
					{
						num -= length;
					}
				}
				if (source <= num)
				{
					break;
				}
			}
		}
	}

	public class LoggerValve : IThresholdCapture
	{
		public ThresholdValue TargetThreshold
		{
			get
			{
				int num = LoggerValve.SumLogfileLimitedMaxSizeDefault;
				try
				{
					GeneralConfig config = new ConfigProvider<GeneralConfig>().GetConfig();
					num = config.SumLogfileLimitedMaxSize;
				}
				catch (Exception ex)
				{
					LogManager.Logger.Warning("Get log file limited maximum size failed", ex);
				}
				// The setting is in megabytes, and values below 20 fall back to 100. So 50 gives
				// 52,428,800 bytes and 10 gives 104,857,600.
				this.threshold.Value = (long)num;
				if (this.threshold.Value < 20L)
				{
					this.threshold.Value = (long)LoggerValve.SumLogfileLimitedMaxSizeDefault;
				}
				this.threshold.Value = this.threshold.Value * 1024L * 1024L;
				return this.threshold;
			}
		}

		public long Source
		{
			get
			{
				DirectoryInfo directoryInfo = new DirectoryInfo(Utility.LogFolder);
				FileInfo[] files = directoryInfo.GetFiles();
				long num = 0L;
				foreach (FileInfo fileInfo in files)
				{
					num += fileInfo.Length;
				}
				return num;
			}
		}

		private const int SumLogfileLimitedMaxSizeDefault = 100;

		private ThresholdValue threshold = new ThresholdValue();
	}
}
