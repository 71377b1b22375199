using System.Management;

namespace QualaTo.xSyncClassroom.Common.Utility
{
    public static class DeviceHelper
    {
        /// <summary>
        /// Returns the first Win32_ComputerSystemProduct UUID, or an empty string when WMI reports
        /// no instance.
        /// </summary>
        public static string  GetUUID()
        {
            string uuid = "";
            ManagementClass mc = new ManagementClass();
            mc.Path = new ManagementPath("Win32_ComputerSystemProduct");
            foreach (ManagementObject mo in mc.GetInstances())
            {
                uuid = mo["UUID"].ToString();
                mo.Dispose();
                break;
            }
            return uuid;
        }
    }
}
