/*
 * A plain holder for a remoting host and port; it does no validation, so the host may be null and
 * the port may be any Int32.
 */
using System;

namespace BELTARIA.Agent.Console
{
    class RemotingConfig
    {
        private String host;
        public String Host
        {
            get { return host; }
            set { host = value; }
        }
        private Int32 port;
        public Int32 Port
        {
            get { return port; }
            set { port = value; }
        }
    }
}
