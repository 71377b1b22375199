/*
 * Reads the machine's hardware UUID from the WMI class Win32_ComputerSystemProduct.
 */
using System.Management;

namespace QualaTo.xSyncClassroom.Common.Utility
{
    public static class DeviceHelper
    {
        public static string  GetUUID()
        {
            string uuid = "";
            // The class and its instance collection are released when the method returns.
            using ManagementClass mc = new ManagementClass();
            mc.Path = new ManagementPath("Win32_ComputerSystemProduct");
            using ManagementObjectCollection instances = mc.GetInstances();
            foreach (ManagementObject mo in instances)
            {
                // Takes the first instance only; with no instances the empty string is returned.
                uuid = mo["UUID"].ToString();
                mo.Dispose();
                break;
            }
            return uuid;
        }
    }
}
