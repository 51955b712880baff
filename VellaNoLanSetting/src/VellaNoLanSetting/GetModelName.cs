/*
 * Works out a model name for the board by trying several sources in a fixed order and keeping the
 * first value found. It first reads the SystemConfiguration string under HKLM\SOFTWARE\SELMERIA.
 * If that is empty, it takes a name from the Win32_BaseBoard ConfigOptions over WMI and caches it
 * back to SystemConfiguration. It then falls back to the ModelName registry value and finally to
 * the board's Product string. The steps share the modelName field, and each step after the first
 * runs only while it is still empty. Failures are swallowed, so the result is an empty string when
 * no source yields a value.
 */
using Microsoft.Win32;
using System;
using System.Windows.Forms;

namespace VellaNoLanSetting
{
    public class GetModelName
    {
        public GetModelName()
        {

        }

        /// <summary>
        /// RegistryHelpers opens this path under the 64-bit view on a 64-bit system, so a 32-bit
        /// build still reads the native key.
        /// </summary>
        string registryKeyPath = @"SOFTWARE\SELMERIA";
        string modelName = string.Empty;

        public string GetModelNameFromRegistryOrWMI()
        {
            GetType12FromRegistry();
            GetModelNameFromWMI();

            //to avoid read failed on registry, read registry again
            NoneType12Device();

            return modelName;
        }

        /// <summary>
        /// The PCBAVersion DWORD under SOFTWARE\SELMERIA; 0 when it is absent or unreadable.
        /// </summary>
        public int GetPCBAVersion()
        {
            try
            {
                return (int)RegistryHelpers.GetRegistryValue(registryKeyPath, "PCBAVersion");
            }
            catch
            {
                return 0;
            }
        }

        private void NoneType12Device()
        {
            try
            {
                if (modelName == string.Empty)
                {
                    //to avoid read failed on registry, read registry again
                    GetModelNameFromRegistry();
                }

                if (modelName == string.Empty)
                {
                    GetDeviceName(ref modelName);
                }
            }
            catch
            {
                //Do nothing
            }
        }

        private void GetType12FromRegistry()
        {
            try
            {
                // A missing value comes back null and ToString then throws, which the catch turns
                // into leaving modelName empty.
                object regValue = RegistryHelpers.GetRegistryValue(registryKeyPath, "SystemConfiguration");
                modelName = regValue.ToString();
            }
            catch
            {
                //Do nothing
            }
        }

        private void GetModelNameFromWMI()
        {
            try
            {
                if (modelName == string.Empty)
                {
                    // deviceName is modelName itself, so a board seen before a later failing board
                    // can leave modelName set while the call returns false and nothing is cached.
                    if (GetType12Name(ref modelName))
                    {
                        // Caching here lets the first step find the name on the next run without a
                        // WMI query.
                        SetType12NameToRegistry(modelName);
                    }
                }
            }
            catch
            {
                //Do Nothing
            }
        }

        //for getting Model Name
        //get TYPE12 Name to modelName
        private bool GetType12Name(ref string deviceName)
        {
            bool TYPE12_GET_FLAG = false;
            string wql = "SELECT * FROM Win32_BaseBoard";

            try
            {
                using (System.Management.ManagementObjectSearcher searcher = new System.Management.ManagementObjectSearcher(@"root\CIMV2", wql))
                using (System.Management.ManagementObjectCollection results = searcher.Get())
                {
                    foreach (System.Management.ManagementObject info in results)
                    {
                        string[] type12;
                        type12 = (string[])info["ConfigOptions"];
                        // Uses the second ConfigOptions string only when it is shorter than 20
                        // characters and keeps at most its first 10. With several boards, the last
                        // board decides the flag.
                        if (info.Properties["ConfigOptions"].IsLocal)
                        {
                            // A ConfigOptions array with fewer than two entries throws
                            // IndexOutOfRangeException, which is not a ManagementException and
                            // reaches the catch in GetModelNameFromWMI instead.
                            if (type12[1].Length < 20)
                            {
                                // For example, a 14-character entry keeps its first 10 characters,
                                // while a 25-character entry is not used at all.
                                deviceName = type12[1].Substring(0, Math.Min(10, type12[1].Length));
                                TYPE12_GET_FLAG = true;
                            }
                            else
                            {
                                TYPE12_GET_FLAG = false;
                            }
                        }
                        else
                        {
                            TYPE12_GET_FLAG = false;
                        }
                    }
                }
            }
            catch (System.Management.ManagementException err)
            {
                Console.WriteLine("An error occurred while querying for Type12 data: " + err.Message);
            }

            return TYPE12_GET_FLAG;
        }

        private void SetType12NameToRegistry(string modelName)
        {
            try
            {
                // GetRegistryKey returns null when SOFTWARE\SELMERIA is absent, and writing under
                // HKLM needs administrator rights; either failure is swallowed, so the name is
                // simply not cached.
                RegistryHelpers.GetRegistryKey(registryKeyPath).SetValue("SystemConfiguration", modelName, RegistryValueKind.String);
            }
            catch
            {
                //Do Nothing
            }
        }

        //get Model name from registry
        private void GetModelNameFromRegistry()
        {
            try
            {
                object regValue = RegistryHelpers.GetRegistryValue(registryKeyPath, "ModelName");
                modelName = regValue.ToString();
            }
            catch
            {
                //Do nothing
            }
        }

        private void GetDeviceName(ref string deviceName)
        {
            string wql = "SELECT * FROM Win32_BaseBoard";
            try
            {
                using (System.Management.ManagementObjectSearcher searcher = new System.Management.ManagementObjectSearcher(@"root\CIMV2", wql))
                using (System.Management.ManagementObjectCollection results = searcher.Get())
                {
                    foreach (System.Management.ManagementObject info in results)
                    {
                        System.Management.PropertyDataCollection properties = info.Properties;
                        // With several boards, the last one that has Product set wins; a null
                        // Product value throws outside the ManagementException catch and is
                        // absorbed by NoneType12Device.
                        if (properties["Product"].IsLocal)
                        {
                            deviceName = properties["Product"].Value.ToString();
                        }
                    }
                }
            }
            catch (System.Management.ManagementException err)
            {
                Console.WriteLine("An error occurred while querying for CIMV2 data: " + err.Message);
            }
        }
    }
}
