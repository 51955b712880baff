/*
 * Gives BUILTIN\Administrators full control of a named object by editing its access list.
 * GetNamedSecurityInfo reads only the object's discretionary access list. SetEntriesInAcl builds a
 * new list from that one plus a single grant entry, and SetNamedSecurityInfo writes the new list
 * back. The owner, group and audit list are not touched. Win32Calls holds the native declarations;
 * its structures and enum must keep the native member order, because they are passed by value
 * layout.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace VellaNoLanSetting
{
    /// <summary>
    /// Gives BUILTIN\Administrators full control of a named object (for a registry key, the
    /// "MACHINE\..." form), so that the settings program may change a device's values.
    /// </summary>
    public class Security
    {
        /// <summary>
        /// The members take implicit values 0 to 12 in declaration order, so SE_REGISTRY_KEY is 4.
        /// Inserting or reordering a member would send the wrong object type to the native calls.
        /// </summary>
        public enum SE_OBJECT_TYPE
        {
            SE_UNKNOWN_OBJECT_TYPE = 0,
            SE_FILE_OBJECT,
            SE_SERVICE,
            SE_PRINTER,
            SE_REGISTRY_KEY,
            SE_LMSHARE,
            SE_KERNEL_OBJECT,
            SE_WINDOW_OBJECT,
            SE_DS_OBJECT,
            SE_DS_OBJECT_ALL,
            SE_PROVIDER_DEFINED_OBJECT,
            SE_WMIGUID_OBJECT,
            SE_REGISTRY_WOW64_32KEY
        }

        public class Win32Calls
        {
            /// <summary>
            /// Restricts every read and write below to the discretionary access list.
            /// </summary>
            public const uint DACL_SECURITY_INFORMATION = 0x00000004;
            public const uint GENERIC_ALL = 0x10000000;
            /// <summary>
            /// This mode merges the new rights with any rights the trustee already has, rather than
            /// replacing them.
            /// </summary>
            public const int GRANT_ACCESS = 1;
            /// <summary>
            /// Value 3 is container inherit (2) plus object inherit (1), so the grant also flows to
            /// subkeys and child objects.
            /// </summary>
            public const uint SUB_CONTAINERS_AND_OBJECTS_INHERIT = 3;
            /// <summary>
            /// With this form, ptstrName carries a pointer to a binary SID, not a name string.
            /// </summary>
            public const int TRUSTEE_IS_SID = 0;
            public const int TRUSTEE_IS_WELL_KNOWN_GROUP = 5;

            [StructLayout(LayoutKind.Sequential)]
            public struct TRUSTEE
            {
                /// <summary>
                /// Left zero in the grant below, which marks a single trustee rather than a
                /// multiple-trustee chain.
                /// </summary>
                public IntPtr pMultipleTrustee;
                public int MultipleTrusteeOperation;
                public int TrusteeForm;
                public int TrusteeType;
                public IntPtr ptstrName;
            }

            [StructLayout(LayoutKind.Sequential)]
            public struct EXPLICIT_ACCESS
            {
                public uint grfAccessPermissions;
                public int grfAccessMode;
                public uint grfInheritance;
                public TRUSTEE Trustee;
            }

            /// <summary>
            /// CharSet.Unicode marshals the strings as UTF-16 and binds the W entry points. These
            /// functions return their error code directly instead of setting the last error.
            /// </summary>
            [DllImport("advapi32.dll", CharSet = CharSet.Unicode)]
            public static extern uint GetNamedSecurityInfo(string pObjectName, SE_OBJECT_TYPE ObjectType, uint SecurityInfo, IntPtr ppsidOwner, IntPtr ppsidGroup, out IntPtr ppDacl, IntPtr ppSacl, out IntPtr ppSecurityDescriptor);

            /// <summary>
            /// Passing one struct by ref serves as a native array of length one, which matches the
            /// count of 1 used below.
            /// </summary>
            [DllImport("advapi32.dll", CharSet = CharSet.Unicode)]
            public static extern uint SetEntriesInAcl(int cCountOfExplicitEntries, ref EXPLICIT_ACCESS pListOfExplicitEntries, IntPtr OldAcl, out IntPtr NewAcl);

            [DllImport("advapi32.dll", CharSet = CharSet.Unicode)]
            public static extern uint SetNamedSecurityInfo(string pObjectName, SE_OBJECT_TYPE ObjectType, uint SecurityInfo, IntPtr psidOwner, IntPtr psidGroup, IntPtr pDacl, IntPtr pSacl);

            [DllImport("kernel32.dll")]
            public static extern IntPtr LocalFree(IntPtr hMem);
        }

        /// <summary>
        /// Adds an entry for BUILTIN\Administrators with full control to the object's access list.
        /// Throws Win32Exception when a call fails.
        /// </summary>
        public static void GrantAdministratorsAccess(string name, SE_OBJECT_TYPE type)
        {
            // A builtin SID needs no domain SID, hence the null.
            SecurityIdentifier administrators = new SecurityIdentifier(WellKnownSidType.BuiltinAdministratorsSid, null);
            byte[] sid = new byte[administrators.BinaryLength];
            administrators.GetBinaryForm(sid, 0);
            // Pinned so that the address stored in the trustee stays valid while SetEntriesInAcl
            // reads it.
            GCHandle pinnedSid = GCHandle.Alloc(sid, GCHandleType.Pinned);
            IntPtr securityDescriptor = IntPtr.Zero;
            IntPtr newDacl = IntPtr.Zero;
            try
            {
                IntPtr oldDacl;
                // oldDacl points inside securityDescriptor. It is therefore never freed on its
                // own, and it is used only while the descriptor is alive.
                uint error = Win32Calls.GetNamedSecurityInfo(name, type, Win32Calls.DACL_SECURITY_INFORMATION, IntPtr.Zero, IntPtr.Zero, out oldDacl, IntPtr.Zero, out securityDescriptor);
                if (error != 0)
                    throw new Win32Exception((int)error);

                Win32Calls.EXPLICIT_ACCESS access = new Win32Calls.EXPLICIT_ACCESS();
                access.grfAccessPermissions = Win32Calls.GENERIC_ALL;
                access.grfAccessMode = Win32Calls.GRANT_ACCESS;
                access.grfInheritance = Win32Calls.SUB_CONTAINERS_AND_OBJECTS_INHERIT;
                access.Trustee.TrusteeForm = Win32Calls.TRUSTEE_IS_SID;
                access.Trustee.TrusteeType = Win32Calls.TRUSTEE_IS_WELL_KNOWN_GROUP;
                access.Trustee.ptstrName = pinnedSid.AddrOfPinnedObject();
                // On success newDacl is a separate allocation that must be released with
                // LocalFree.
                error = Win32Calls.SetEntriesInAcl(1, ref access, oldDacl, out newDacl);
                if (error != 0)
                    throw new Win32Exception((int)error);

                error = Win32Calls.SetNamedSecurityInfo(name, type, Win32Calls.DACL_SECURITY_INFORMATION, IntPtr.Zero, IntPtr.Zero, newDacl, IntPtr.Zero);
                if (error != 0)
                    throw new Win32Exception((int)error);
            }
            finally
            {
                // LocalFree ignores a zero handle, so this cleanup also holds when an earlier step
                // threw before allocating.
                Win32Calls.LocalFree(newDacl);
                Win32Calls.LocalFree(securityDescriptor);
                pinnedSid.Free();
            }
        }
    }
}
