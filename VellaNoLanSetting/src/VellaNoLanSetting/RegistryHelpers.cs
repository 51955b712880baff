/*
 * Opens keys and reads values under HKEY_LOCAL_MACHINE; GetRegistryValue disposes the key it
 * opens, while callers of GetRegistryKey own the key they get back.
 */
using System;
using Microsoft.Win32;

namespace VellaNoLanSetting
{
    public class RegistryHelpers
    {
        public static RegistryKey GetRegistryKey()
        {
            return GetRegistryKey(null);
        }

        public static RegistryKey GetRegistryKey(string keyPath)
        {
            RegistryKey baseKey = null;

            // Picks the view that matches the OS bitness, so a 32-bit process is not redirected to
            // WOW6432Node.
            baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32);

            if (!string.IsNullOrEmpty(keyPath))
            {
                // Opens writable and returns null when the path is absent, so GetRegistryValue
                // then gives no value.
                return baseKey.OpenSubKey(keyPath, true);
            }
            return baseKey;
        }

        public static object GetRegistryValue(string keyPath, string keyName)
        {
            using (RegistryKey key = GetRegistryKey(keyPath))
            {
                return key?.GetValue(keyName);
            }
        }
    }
}
