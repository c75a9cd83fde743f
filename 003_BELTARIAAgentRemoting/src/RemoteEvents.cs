namespace BELTARIA.Agent.Remoting
{
	using System;

	/// <summary>
	/// A callback from the service to the console. The value returned is the console's answer.
	/// </summary>
	public delegate int RemoteEventHandler(object sender, EventArgs e);

	/// <summary>
	/// NotifyType names the console command that handles the event; NotifyParam0..3 are its values.
	/// CallerID names the console scope that the event is meant for.
	/// </summary>
	[Serializable]
	public class RemoteEventArgs : EventArgs
	{
		private string callerID;
		private string notifyType;
		private object notifyParam0;
		private object notifyParam1;
		private object notifyParam2;
		private object notifyParam3;

		public RemoteEventArgs(string callerID, string notifyType, params object[] notifyParams)
		{
			this.callerID = callerID;
			this.notifyType = notifyType;
			object[] p = new object[4];
			Array.Copy(notifyParams, p, Math.Min(notifyParams.Length, 4));
			notifyParam0 = p[0];
			notifyParam1 = p[1];
			notifyParam2 = p[2];
			notifyParam3 = p[3];
		}

		public string CallerID
		{
			get { return callerID; }
		}

		public string NotifyType
		{
			get { return notifyType; }
		}

		public object NotifyParam0
		{
			get { return notifyParam0; }
		}

		public object NotifyParam1
		{
			get { return notifyParam1; }
		}

		public object NotifyParam2
		{
			get { return notifyParam2; }
		}

		public object NotifyParam3
		{
			get { return notifyParam3; }
		}
	}

	/// <summary>
	/// Lives in the console and is handed to the service as the target of its RemoteEvent, so
	/// the service calls back into the console through it. It passes on only the events meant
	/// for its own CallerID.
	/// </summary>
	public class RemoteEventWrapper : MarshalByRefObject
	{
		private string callerID = Guid.NewGuid().ToString();

		public event RemoteEventHandler CallbackEvent;

		public string CallerID
		{
			get { return callerID; }
		}

		public int FireCallback(object sender, EventArgs e)
		{
			RemoteEventArgs args = e as RemoteEventArgs;
			RemoteEventHandler handler = CallbackEvent;
			if (args == null || args.CallerID != callerID || handler == null)
			{
				return 0;
			}
			return handler(sender, e);
		}

		public override object InitializeLifetimeService()
		{
			return null;
		}
	}

	/// <summary>
	/// Step progress reported to the console. The service's and the console's names of one event
	/// have the same value.
	/// </summary>
	public enum StepNotifyingEventType
	{
		Start,
		Finish,
		Done = Finish,
		Error,
		Fail = Error
	}

	public enum SpecialEventType
	{
		DBBackupFailed,
		BackupFail = DBBackupFailed,
		DBBackupSucceed,
		RestoreFail,
		CheckConnection,
		ConfirmResult
	}
}
