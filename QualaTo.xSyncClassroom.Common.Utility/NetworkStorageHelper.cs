/*
 * Connects the process to a UNC network location through the Windows WNetAddConnection2 function
 * in mpr.dll, with no local drive letter and no explicit credentials. NetAddConnect checks the
 * path form, builds the remote name and stores the API result in a static field, which
 * GetNetAddConnectLastError returns; each NetAddConnect call resets and overwrites that field.
 */
using System;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace QualaTo.xSyncClassroom.Common.Utility
{
    public static class NetworkStorageHelper
    {
        private const int ERROR_SUCCESS = 0;
        private const int ERROR_CANCELLED = 1223;
        private const int ERROR_LOGON_FAILURE = 1326;
        private const int ERROR_INVALID_PASSWORD = 86;
        private const int ERROR_SESSION_CREDENTIAL_CONFLICT = 1219;
        private const int ERROR_DIRECTORY = 267;
        /// <summary>
        /// Passed as dwFlags so the system may prompt the user for credentials if the current ones
        /// are not accepted.
        /// </summary>
        private const int CONNECT_INTERACTIVE = 8;

        /// <summary>
        /// Zero after a non-UNC path or a successful connection, otherwise the WNetAddConnection2
        /// error code.
        /// </summary>
        private static int _NetAddConnectLastError;

        public enum RESOURCE_SCOPE
        {
            NONE = 0,
            CONNECTED = 1,
            GLOBALNET = 2,
            REMEMBERED = 3,
            RECENT = 4,
            CONTEXT = 5
        }

        public enum RESOURCE_TYPE
        {
            ANY = 0,
            DISK = 1,
            PRINT = 2,
            RESERVED = 3
        }

        public enum RESOURCE_DISPLAY_TYPE
        {
            GENERIC = 0,
            DOMAIN = 1,
            SERVER = 2,
            SHARE = 3,
            FILE = 4,
            GROUP = 5,
            NETWORK = 6,
            ROOT = 7,
            SHAREADMIN = 8,
            DIRECTORY = 9,
            TREE = 10,
            NDSCONTAINER = 11
        }

        public enum RESOURCE_USAGE
        {
            NONE = 0,
            CONNECTABLE = 1,
            CONTAINER = 2,
            NOLOCALDEVICE = 4,
            SIBLING = 8,
            ATTACHED = 16,
            ALL = (CONNECTABLE | CONTAINER | ATTACHED),
        }

        /// <summary>
        /// Field order follows the native NETRESOURCE layout that WNetAddConnection2 reads, so
        /// reordering fields breaks marshalling.
        /// </summary>
        private struct NETRESOURCE
        {
            public RESOURCE_SCOPE dwScope;
            public RESOURCE_TYPE dwType;
            public RESOURCE_DISPLAY_TYPE dwDisplayType;
            public RESOURCE_USAGE dwUsage;
            public string lpLocalName;
            public string lpRemoteName;
            public string lpComment;
            public string lpProvider;
        }

        [DllImport("mpr.dll")]
        private static extern int WNetAddConnection2(ref NETRESOURCE lpNetResource, string lpPassword, string lpUsername, int dwFlags);

        public static int GetNetAddConnectLastError()
        {
            return _NetAddConnectLastError;
        }

        public static bool NetAddConnect(string path)
        {
            bool ret = false;
            _NetAddConnectLastError = ERROR_SUCCESS;

            string drive = null;
            string network = null;

            // Only a leading "\\" or "//" is checked; the second pattern also needs a later slash,
            // so "\\server\share" takes the first branch and "\\server" the second.
            if (Regex.IsMatch(path, "^(\\\\\\\\|//).*?"))
            {
                if (Regex.IsMatch(path, "^(\\\\\\\\|//).*?(\\\\|/).*?"))
                {
                    network = path;
                    // Only trailing backslashes are removed, so a trailing "/" stays.
                    network = network.TrimEnd(new char[] { '\\' });
                }
                else
                {
                    // A bare server such as "\\server" becomes "\\server\IPC$", the server's
                    // interprocess share.
                    network = path + "\\IPC$";
                }

                NETRESOURCE nr = new NETRESOURCE();
                nr.dwType = RESOURCE_TYPE.DISK;
                nr.lpLocalName = drive;
                nr.lpRemoteName = network;
                nr.lpProvider = null;

                // Try without username and password (for windows-based share)
                int nError = WNetAddConnection2(ref nr, null, null, CONNECT_INTERACTIVE);
                if (nError == ERROR_SUCCESS)
                {
                    ret = true;
                }

                _NetAddConnectLastError = nError;
            }

            // Non-UNC paths return false without calling the API.
            return ret;
        }
    }
}
