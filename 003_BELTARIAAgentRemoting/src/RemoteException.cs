/*
 * Defines the serializable exception the service throws across remoting, which carries an integer
 * error code and string parameters, plus several enums whose values are such codes. The enum
 * constructor converts any enum to its integer, so every one of these enums feeds the same
 * ErrorCode. GetObjectData and the serialization constructor write and read ErrorCode and
 * Parameters under the same keys, so both survive the trip to the client.
 */
namespace BELTARIA.Agent.Remoting
{
	using System;
	using System.Runtime.Serialization;

	/// <summary>
	/// The error the service gives to its remoting clients. ErrorCode selects the console's
	/// message (Service_Exception_Error_{ErrorCode}); Parameters fill its placeholders.
	/// </summary>
	[Serializable]
	public class RemoteException : Exception
	{
		/// <summary>
		/// Errors of the configuration service
		/// </summary>
		public enum RemoteErrorCodes
		{
			GET_CONFIGURATION_FAILED = 4,
			SAVE_CONFIGURATION_FAILED = 5
		}

		private int errorCode;
		private string[] parameters;

		public RemoteException(int errorCode, params string[] parameters)
			: base("Remote error " + errorCode)
		{
			this.errorCode = errorCode;
			// A null array, for example an explicit (string[])null, becomes an empty array, so
			// Parameters is not null after this constructor.
			this.parameters = parameters ?? new string[0];
		}

		/// <summary>
		/// Convert.ToInt32 takes the enum's numeric value; for example,
		/// ServiceErrorCode.ExclusiveTaskRunning gives 10.
		/// </summary>
		public RemoteException(Enum errorCode, params string[] parameters)
			: this(Convert.ToInt32(errorCode), parameters)
		{
		}

		protected RemoteException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			errorCode = info.GetInt32("ErrorCode");
			parameters = (string[])info.GetValue("Parameters", typeof(string[]));
		}

		public int ErrorCode
		{
			get { return errorCode; }
		}

		public string[] Parameters
		{
			get { return parameters; }
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// The base call writes the message and the other Exception data first. The two keys
			// added here must match the ones the protected constructor reads.
			base.GetObjectData(info, context);
			info.AddValue("ErrorCode", errorCode);
			info.AddValue("Parameters", parameters, typeof(string[]));
		}
	}

	public enum ExceptionResons
	{
		WrongParameter = 6,
		UploadTaskNotFound = 7
	}

	public enum ServiceErrorCode
	{
		CanNotBeExecutedByTime = 8,
		ExclusiveTaskRunning = 10,
		InvalidSourceConnection = 11
	}

	public enum ExceptionType
	{
		Invalid_Connection = 12,
		Unable_To_Read_License_File = 13
	}

	public enum ErrorCode
	{
		XmlFileNotFound = 14,
		XmlFileOperationFailure = 15,
		RepositoryDatabaseBroken = 47
	}

	/// <summary>
	/// Errors of the SAP Business One server
	/// </summary>
	public enum SBOErrorCode
	{
		ERR_GET_B1VERSION = 16,
		ERR_GET_CMP_LIST_FAIL = 17,
		ERR_GET_CMP_VERSION_FAIL = 18,
		ERR_GET_DB_FAIL = 19,
		ERR_GET_FOLDER_FILES = 20,
		ERR_GET_FOLDER_STRUCTURE = 21,
		ERR_INST_NOTFOUND = 22,
		ERR_VALIDATE_FOLDER_EXIST = 23,
		/// <summary>
		/// Shares the value 47 with ErrorCode.RepositoryDatabaseBroken, so both produce the same
		/// ErrorCode number.
		/// </summary>
		ERR_DBCONNECTION_BROKE = 47
	}

	/// <summary>
	/// Reasons a task import fails
	/// </summary>
	public enum TASK_INFOCODE
	{
		BELTARIA_INFO_TASK_IMPORT_FAILED_FILE_PATH_INVALID = 81,
		BELTARIA_INFO_TASK_IMPORT_FAILED_FILE_NOT_EXIST = 82,
		BELTARIA_INFO_TASK_IMPORT_FAILED_XML_FORMAT_INVALID = 83,
		BELTARIA_INFO_TASK_IMPORT_FAILED_UNKNOWN_ERROR = 84,
		BELTARIA_INFO_TASK_IMPORT_FAILED_NAME_EMPTY = 85,
		BELTARIA_INFO_TASK_IMPORT_FAILED_NAME_ILLEGAL_CHARACTERS_USED = 86,
		BELTARIA_INFO_TASK_IMPORT_FAILED_NOT_APPLICABLE_FOR_IMPORT = 87,
		BELTARIA_INFO_TASK_IMPORT_FAILED_DEFAULT_TASK_NOT_APPLICABLE = 88
	}
}
