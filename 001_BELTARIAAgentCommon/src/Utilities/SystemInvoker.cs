/*
 * Static helpers for querying the host: physical memory through the kernel32 GlobalMemoryStatus
 * call, the OS version string, and running a command line to capture its standard output.
 * ExecuteCommand splits the line with ParseArguments into program and arguments before starting
 * the process.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace BELTARIA.Agent.Common.Utilities
{
    public static class SystemInvoker
    {
        [DllImport("kernel32.dll")]
        private static extern void GlobalMemoryStatus(out MemoryStatus stat);

        public static int GetAvailablePysicalMemory()
        {
            MemoryStatus stat;
            GlobalMemoryStatus(out stat);
            return (int)stat.AvailablePhysical;
        }

        public static int GetTotalPysicalMemory()
        {
            MemoryStatus stat;
            GlobalMemoryStatus(out stat);
            return (int)stat.TotalPhysical;
        }

        public static string GetOSVersion()
        {
            return System.Environment.OSVersion.VersionString;
        }

        public static string GetHardwareInformation()
        {
            throw new Exception("Unsupported operation");
        }

        public static string GetDiskInforamtion(string diskDriverName)
        {
            throw new Exception("Unsupported operation");
        }

        /// <summary>
        /// Reads standard output line by line until the stream ends, appending "\n" after each
        /// line; standard error is not redirected. If starting or reading fails, the exception text
        /// is returned as the output instead of being thrown.
        /// </summary>
        public static string ExecuteCommand(string command)
        {
            string arguments = null;
            command = ParseArguments(command, out arguments);
            ProcessStartInfo start = new ProcessStartInfo(command);
            start.Arguments = arguments;
            start.RedirectStandardOutput = true;
            start.RedirectStandardInput = true;
            // UseShellExecute must be false for stream redirection to work.
            start.UseShellExecute = false;
            start.CreateNoWindow = true;
            string output = "";

            try
            {
                Process proc = Process.Start(start);
                while (!proc.StandardOutput.EndOfStream)
                {
                    output = output + proc.StandardOutput.ReadLine() + "\n";
                }
            }
            catch (Exception error)
            {
                output = error.ToString();
            }

            return output;
        }

        /// <summary>
        /// Trims the command, then splits it at the first space outside double quotes, keeping the
        /// quotes in both returned parts. Example: "my tool.exe" -v b gives the program "my
        /// tool.exe", quotes included, and the arguments -v b. A null or empty command comes back
        /// unchanged with empty arguments.
        /// </summary>
        private static string ParseArguments(string command, out string arguments)
        {
            if (string.IsNullOrEmpty(command))
            {
                arguments = "";
                return command;
            }

            command = command.Trim();
            int spaceIndex = -1;
            bool isInQuote = false;
            for (int index = 0; index < command.Length; index++)
            {
                if (command[index] == '"')
                {
                    isInQuote = !isInQuote;
                }
                else if (!isInQuote && command[index] == ' ')
                {
                    spaceIndex = index;
                    break;
                }
            }

            if (spaceIndex >= 0)
            {
                arguments = command.Substring(spaceIndex).Trim();
                return command.Substring(0, spaceIndex);
            }
            else
            {
                arguments = "";
                return command;
            }
        }

        /// <summary>
        /// Field order and widths follow the native MEMORYSTATUS layout that GlobalMemoryStatus
        /// fills, so they must not be reordered.
        /// </summary>
        private struct MemoryStatus
        {
            public uint Length;
            public uint MemoryLoad;
            public uint TotalPhysical;
            public uint AvailablePhysical;
            public uint TotalPageFile;
            public uint AvailablePageFile;
            public uint TotalVirtual;
            public uint AvailableVirtual;
        }
    }
}
