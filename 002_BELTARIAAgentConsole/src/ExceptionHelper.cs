/*
 * Turns a caught exception into an error message for the user, choosing the text by the
 * exception's type. A remote exception gets a resource message built from it, a web or socket
 * failure gets a fixed service-unavailable text, and anything else is logged as a warning and its
 * own Message is shown. Nothing happens when the exception is null.
 */
using System;
using System.Security.AccessControl;
using BELTARIA.Agent.Common.Configuration;
using BELTARIA.Agent.Remoting;
using BELTARIA.Agent.Common.Utilities;
using BELTARIA.Agent.Common.Logging;

namespace BELTARIA.Agent.Console
{
    public class ExceptionHelper
    {
        /// <summary>
        /// Protected, so a subclass that overrides Process can read the same exception.
        /// </summary>
        protected Exception exception = null;

        public ExceptionHelper(Exception ex)
        {
            this.exception = ex;
        }

        public virtual void Process()
        {
            if(null == this.exception)
            {
                return;
            }

            if(this.exception is RemoteException)
            {
                RemoteException remoteException = this.exception as RemoteException;
                MessageHelper.ShowError(ResourceHelper.Instance.GetRemotingExceptionMessage(remoteException));

                // Error code 47 also clears the shared MainConsole.Instance.DbAvailable flag,
                // after the message has been shown.
                if(remoteException.ErrorCode == 47)
                {
                    MainConsole.Instance.DbAvailable = false;
                }
            }
            else if (this.exception is System.Net.WebException || this.exception is System.Net.Sockets.SocketException)
            {
                MessageHelper.ShowError( GeneralResources.App_Error_ServiceUnavailabe);
            }
            else
            {
                LogManager.Logger.Warning("General Exception should be refined:", this.exception);
                MessageHelper.ShowError(this.exception.Message);
            }
        }
    }
}
