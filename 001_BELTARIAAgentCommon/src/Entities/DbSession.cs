/*
 * Carries four text values describing a database session: program name, host name, login user name
 * and status. Each field starts as an empty string rather than null. The properties read and write
 * the fields with no checks or conversion, so a setter can store any string, including null.
 */
using System;

namespace BELTARIA.Agent.Common.Entities
{
    [Serializable]
    public class DbSession
    {
        private string programName = "";		
        private string hostName = "";		
		private string loginUserName = "";		
		private string status = "";

        public string ProgramName
        {
            get
            {
                return programName;
            }
            set
            {
                this.programName = value;
            }
        }

        public string HostName
        {
            get
            {
                return hostName;
            }
            set
            {
                this.hostName = value;
            }
        }
		
        public string LoginUserName
        {
            get
            {
                return loginUserName;
            }
            set
            {
                this.loginUserName = value;
            }
        }

        public string Status
        {
            get
            {
                return status;
            }
            set
            {
                this.status = value;
            }
        }
    }
}
