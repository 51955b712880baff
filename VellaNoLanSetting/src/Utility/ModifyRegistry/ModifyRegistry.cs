using System;
using Microsoft.Win32;
using System.Windows.Forms;

namespace Utility.ModifyRegistry
{
    /// <summary>
    /// Reads and writes named values under one subkey of a base key. Every public method catches
    /// its own exceptions and reports failure only through its return value, plus a message box
    /// when ShowError is set.
    /// </summary>
    public class ModifyRegistry
    {
        /// <summary>
        /// SubKey and BaseRegistryKey are read again on every call, so changing them affects only
        /// later calls.
        /// </summary>
        private string subKey = "SOFTWARE\\Selmeria\\VellaNo"; // base location in the registry(local machine)
        private RegistryKey baseRegistryKey = Registry.LocalMachine; // local machine is the base registry

        /// <summary>
        /// Off by default, so failures are silent unless the caller checks the return value.
        /// </summary>
        private bool showError = false;

        // write the showError property
        public bool ShowError
        {
            get
            {
                return showError;
            }
            set
            {
                showError = value;
            }
        }

        // write the subKey path property
        public string SubKey
        {
            get
            {
                return subKey;
            }
            set
            {
                subKey = value;
            }
        }

        // write the baseRegistryKey property
        public RegistryKey BaseRegistryKey
        {
            get
            {
                return baseRegistryKey;
            }
            set
            {
                baseRegistryKey = value;
            }
        }

        /// <summary>
        /// To read a registry key.
        /// input: KeyName (string)
        /// output: value or -1
        /// </summary>
        public int Read(string KeyName)
        {
            // Returns -1 for a missing subkey and for any failed read, so a stored value of -1
            // cannot be told apart from an error.
            int result;
            // Opening the registry key
            RegistryKey rk = baseRegistryKey;
            // Open a subKey as read-only
            RegistryKey sk1 = rk.OpenSubKey(subKey);
            // if the subKey doesnot exists, return -1
            if (sk1 == null)
            {
                return -1;
            }
            else
            {
                // The name is upper-cased, like in Write, so values written by Write are found
                // here. A missing value gives null and a non-DWORD value fails the cast; both land
                // in the catch and return -1.
                try
                {
                    // If the RegistryKey exists I get its value
                    result = (int)(sk1.GetValue(KeyName.ToUpper()));
                }
                catch (Exception e)
                {
                    // AAAAAAAAAAARGH, an error!
                    ShowErrorMessage(e, "Reading registry " + KeyName.ToUpper());
                    return -1;
                }
                finally
                {
                    sk1.Close();
                }
            }
            return result;
        }//end of Read function

        /// <summary>
        /// To write into a registry key.
        /// input: KeyName (string) , Value (object)
        /// output: true or false
        /// </summary>
        public bool Write(string KeyName, object Value)
        {
            // CreateSubKey opens the subkey for writing and creates the whole path if absent, so
            // the first Write also builds the key.
            try
            {
                // Opening the registry key
                RegistryKey rk = baseRegistryKey;
                // Open a subKey as read-write
                using (RegistryKey sk1 = rk.CreateSubKey(subKey))
                {
                    // Save the value
                    sk1.SetValue(KeyName.ToUpper(), Value);
                }

                return true;
            }
            catch (Exception e)
            {
                // AAAAAAAAAAARGH, an error!
                ShowErrorMessage(e, "Writing registry " + KeyName.ToUpper());
                return false;
            }
        }//end of Write function

        /// <summary>
        /// To delete a registry key.
        /// input: KeyName (string)
        /// output: true or false
        /// </summary>
        public bool DeleteKey(string KeyName)
        {
            // Removes a single value, not a key. DeleteValue throws when the value does not exist,
            // so deleting an absent value returns false.
            try
            {
                // Opening the registry key
                RegistryKey rk = baseRegistryKey;
                // Open a subKey as read-write
                using (RegistryKey sk1 = rk.OpenSubKey(subKey, true))
                {
                    // If the RegistrySubKey doesn't exists -> (true)
                    if (sk1 == null)
                    {
                        return true;
                    }
                    else
                        sk1.DeleteValue(KeyName);
                }

                return true;
            }
            catch (Exception e)
            {
                // AAAAAAAAAAARGH, an error!
                ShowErrorMessage(e, "Deleting SubKey " + subKey);
                return false;
            }
        }//end of DeleteKey function

        /// <summary>
        /// To delete a sub key and any child.
        /// input: void
        /// output: true or false
        /// </summary>
        public bool DeleteSubKeyTree()
        {
            // Removes the subkey with all its values and children. An absent subkey counts as
            // success because the existence check skips the delete.
            try
            {
                // Opening the registry key
                RegistryKey rk = baseRegistryKey;
                // If the RegistryKey exists, I delete it
                RegistryKey sk1 = rk.OpenSubKey(subKey);
                if (sk1 != null)
                {
                    sk1.Close();
                    rk.DeleteSubKeyTree(subKey);
                }

                return true;
            }
            catch (Exception e)
            {
                // AAAAAAAAAAARGH, an error!
                ShowErrorMessage(e, "Deleting SubKey " + subKey);
                return false;
            }
        }//end of DeleteSubKeyTree

        /// <summary>
        /// Retrive the count of subkeys at the current key.
        /// input: void
        /// output: number of subkeys
        /// </summary>
        public int SubKeyCount()
        {
            // Returns 0 both when the subkey is absent and when the query fails.
            try
            {
                // Opening the registry key
                RegistryKey rk = baseRegistryKey;
                // Open a subKey as read-only
                using (RegistryKey sk1 = rk.OpenSubKey(subKey))
                {
                    // If the RegistryKey exists...
                    if (sk1 != null)
                        return sk1.SubKeyCount;
                    else
                        return 0;
                }
            }
            catch (Exception e)
            {
                // AAAAAAAAAAARGH, an error!
                ShowErrorMessage(e, "Retriving subkeys of " + subKey);
                return 0;
            }
        }//end of SubKeyCount

        /// <summary>
        /// Retrive the count of keys at the current key.
        /// input: void
        /// output: number of keys
        /// </summary>
        public int ValueCount()
        {
            try
            {
                // Opening the registry key
                RegistryKey rk = baseRegistryKey;
                // Open a subKey as read-only
                using (RegistryKey sk1 = rk.OpenSubKey(subKey))
                {
                    // If the RegistryKey exists...
                    if (sk1 != null)
                        return sk1.ValueCount;
                    else
                        return 0;
                }
            }
            catch (Exception e)
            {
                // AAAAAAAAAAARGH, an error!
                ShowErrorMessage(e, "Retriving keys of " + subKey);
                return 0;
            }
        }//end of ValueCount

        /// <summary>
        /// Show the error message when ShowError is set.
        /// input: exception, title
        /// output: void
        /// </summary>
        private void ShowErrorMessage(Exception e, string Title)
        {
            // The exception message becomes the body and Title names the operation that failed.
            if (showError == true)
                MessageBox.Show(e.Message,
                                                Title,
                                                MessageBoxButtons.OK,
                                                MessageBoxIcon.Error);
        }//end ShowErrorMessage

    }//end of ModifyRegistry Class
}//end of namespace
