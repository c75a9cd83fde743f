using System.Resources;
using BELTARIA.Agent.Common.Utilities;
using BELTARIA.Agent.Remoting;

namespace BELTARIA.Agent.Console
{
    /// <summary>
    /// Reads the console's texts (GeneralResources).
    /// </summary>
    public class ResourceHelper : AbstractResourceHelper
    {
        private const string RemotingExceptionPrefix = "Service_Exception_Error_";

        private static ResourceHelper instance = new ResourceHelper();

        public static ResourceHelper Instance
        {
            get { return instance; }
        }

        protected override ResourceManager InnerResourceManager
        {
            get { return GeneralResources.ResourceManager; }
        }

        /// <summary>
        /// The message of the service error: the text "Service_Exception_Error_" + code, filled with
        /// the exception's parameters. A code without a text gives the unknown-error text.
        /// </summary>
        public string GetRemotingExceptionMessage(RemoteException exception)
        {
            string message = GetString(RemotingExceptionPrefix + exception.ErrorCode);
            if (message == null)
            {
                return FormatResourceString(GeneralResources.General_Error_UnknownError);
            }
            if (exception.Parameters != null && exception.Parameters.Length > 0)
            {
                message = GetString(RemotingExceptionPrefix + exception.ErrorCode, (object[])exception.Parameters);
            }
            return FormatResourceString(message);
        }
    }
}
