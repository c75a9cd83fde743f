using System;
using System.Collections.Generic;
using System.Net;
using BELTARIA.Agent.Common.Logging;
using BELTARIA.Agent.Remoting;
using BELTARIA.Agent.Service.TaskManagement;

namespace BELTARIA.Agent.Service.Business.Session
{
    /// <summary>
    /// The sessions of the users logged on through the console. A remote call needs a session
    /// (LogOn creates it); work of the service itself (the scheduler) runs under the system session.
    /// </summary>
    public class SessionManager
    {
        private static ILogger logger = LogManager.Logger;
        private static SessionManager instance = new SessionManager();

        [ThreadStatic]
        private static Session currentSession;

        private Session systemSession = new Session(IPAddress.Loopback, "System");
        private List<Session> sessions = new List<Session>();

        public static SessionManager Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// The session of the call being served, or the system session
        /// </summary>
        public Session CurrentSession
        {
            get { return currentSession ?? systemSession; }
        }

        public void ValidateSession()
        {
            ValidateSession(false);
        }

        /// <summary>
        /// Bind the current call to the latest session; without one, only a logon may go on.
        /// </summary>
        public void ValidateSession(bool logon)
        {
            lock (sessions)
            {
                currentSession = sessions.Count > 0 ? sessions[sessions.Count - 1] : null;
            }
            if (currentSession == null && !logon)
            {
                logger.Warning("Remote call without a session refused");
                throw new RemoteException((int)ReturnCode.SessionInvalid);
            }
        }

        public Session CreateSession(string userName, string password)
        {
            Session session = new Session(IPAddress.Loopback, userName);
            lock (sessions)
            {
                sessions.RemoveAll(delegate(Session s) { return s.UserName == userName; });
                sessions.Add(session);
            }
            currentSession = session;
            logger.Info("Session created for user " + userName);
            return session;
        }

        public void ClearSession(string userName)
        {
            lock (sessions)
            {
                sessions.RemoveAll(delegate(Session s) { return s.UserName == userName; });
            }
            currentSession = null;
            logger.Info("Session cleared for user " + userName);
        }
    }
}
