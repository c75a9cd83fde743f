/*
 * Static pass-throughs to Microsoft.Win32.Registry, where each key name is a full path starting
 * with a root key such as HKEY_CURRENT_USER; SetValue creates the key when it does not exist.
 */
using Microsoft.Win32;

namespace BELTARIA.Agent.Common.Utilities
{
    /// <summary>
    /// RegistryInvoker
    /// </summary>
    public static class RegistryInvoker
    {
        public static object GetValue(string keyName, string valueName, object defaultValue)
        {
            return Registry.GetValue(keyName, valueName, defaultValue);
        }

        public static void SetValue(string keyName, string valueName, object value)
        {
            Registry.SetValue(keyName, valueName, value);
        }

        public static void SetValue(string keyName, string valueName, object value, RegistryValueKind valueKind)
        {
            Registry.SetValue(keyName, valueName, value, valueKind);
        }
    }
}
