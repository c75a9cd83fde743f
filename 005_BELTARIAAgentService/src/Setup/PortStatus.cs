using System;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;

namespace BELTARIA.Agent.Service.Setup
{
    [ComVisible(true)]
    public class PortStatus
    {
        /// <summary>
        /// Returns 0 when something accepts a TCP connection on the local loopback port, and -1
        /// when the connection fails.
        /// </summary>
        public int IsPortOccupied(int PortNumber)
        {
            int nStatus = 0;

            try
            { 
                IPEndPoint ipEndPoint = new IPEndPoint(
                    IPAddress.Parse("127.0.0.1"), PortNumber); 
                TcpClient tcpClient = new TcpClient();
                tcpClient.Connect(ipEndPoint);
            }
            catch (System.Exception)
            {
                nStatus = -1;
            }

            return nStatus;
        }
    }
}
