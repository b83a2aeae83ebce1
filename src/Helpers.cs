/*
 * IconHelper produces an Icon at a requested size by saving the source icon to a memory stream and
 * reloading it with that size. Impersonator makes the current thread act under another Windows
 * account's credentials until it is disposed. To do this it reverts to the process identity, logs
 * on through advapi32 with a new-credentials logon, duplicates the token, impersonates through
 * WindowsIdentity, and keeps the resulting context so that Dispose can undo it.
 */
using System;
using System.Linq;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Principal;
using Microsoft.Win32.SafeHandles;
using AutoMate.Resources.Triggers;

namespace AutoMate.Triggers.Stock
{
    public static class IconHelper
    {
        /// <summary>
        /// Get a copy of the icon of the specified size
        /// </summary>
        public static Icon GetSize(this Icon icon, int width, int height)
        {
            return GetSize(icon, new Size(width, height));
        }

        /// <summary>
        /// Get 16x16
        /// </summary>
        public static Icon GetSize16(this Icon icon)
        {
            return GetSize(icon, new Size(16, 16));
        }

        /// <summary>
        /// Get 24x24
        /// </summary>
        public static Icon GetSize24(this Icon icon)
        {
            return GetSize(icon, new Size(24, 24));
        }

        /// <summary>
        /// Get 32x32
        /// </summary>
        public static Icon GetSize32(this Icon icon)
        {
            return GetSize(icon, new Size(32, 32));
        }

        /// <summary>
        /// Get 48x48
        /// </summary>
        public static Icon GetSize48(this Icon icon)
        {
            return GetSize(icon, new Size(48, 48));
        }

        /// <summary>
        /// Get 64x64
        /// </summary>
        public static Icon GetSize64(this Icon icon)
        {
            return GetSize(icon, new Size(64, 64));
        }

        /// <summary>
        /// All the fixed-size helpers funnel into this overload. The Icon(Stream, Size) constructor
        /// chooses among the images in the saved data by the requested size, and every call returns
        /// a new Icon owned by the caller.
        /// </summary>
        public static Icon GetSize(this Icon icon, Size size)
        {
            using (var memory = new MemoryStream())
            {
                // Save the ico to memory
                icon.Save(memory);
                // Save leaves the stream positioned at its end; without the rewind, the
                // constructor would read no icon data.
                memory.Position = 0;

                return new Icon(memory, size);
            }
        }
    }

    public class Impersonator : IDisposable
    {

        /// <summary>
        /// These values are passed to LogonUserA as ints; only the new-credentials type and the
        /// default provider are used here.
        /// </summary>
        public enum LogonType
        {
            LOGON32_LOGON_INTERACTIVE = 2,
            LOGON32_LOGON_NETWORK = 3,
            LOGON32_LOGON_BATCH = 4,
            LOGON32_LOGON_SERVICE = 5,
            LOGON32_LOGON_UNLOCK = 7,
            LOGON32_LOGON_NETWORK_CLEARTEXT = 8,
            LOGON32_LOGON_NEW_CREDENTIALS = 9
        }
        public enum LogonProvider
        {
            LOGON32_PROVIDER_DEFAULT = 0,
            LOGON32_PROVIDER_WINNT35 = 1,
            LOGON32_PROVIDER_WINNT40 = 2,
            LOGON32_PROVIDER_WINNT50 = 3
        }

        [DllImport("advapi32.dll")]
        private static extern int LogonUserA(String lpszUserName, String lpszDomain, String
lpszPassword, int dwLogonType, int dwLogonProvider, ref IntPtr phToken);

        [DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern int DuplicateToken(IntPtr hToken, int impersonationLevel, ref
IntPtr hNewToken);

        [DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool RevertToSelf();

        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        private static extern bool CloseHandle(IntPtr handle);

        /// <summary>
        /// This is set only inside ImpersonateValidUser. A non-null value means an impersonation is
        /// active and Dispose must undo it.
        /// </summary>
        private WindowsImpersonationContext impersonationContext = null;

        /// <summary>
        /// Unlike the two-argument overload, this one does not check the result, so a failed logon
        /// leaves a constructed object with no active impersonation and no exception.
        /// </summary>
        public Impersonator(string userName, string domainName, string password)
        {
            ImpersonateValidUser(userName, domainName, password);
        }

        public Impersonator(string user, string password)
        {
            if (user.Contains(@"\"))
            {
                var userSplit = user.Split('\\');
                var domain = userSplit[0];
                var userName = userSplit[1];
                if (!ImpersonateValidUser(userName, domain, password))
                    throw new Exception(string.Format(R.ImpersonatorFailed, user));
            }
            else if (user.Contains("@"))
            {
                var userSplit = user.Split('@');
                var domain = userSplit[1];
                var userName = userSplit[0];
                if (!ImpersonateValidUser(userName, domain, password))
                    throw new Exception(string.Format(R.ImpersonatorFailed, user));
            }
            else
            {
                throw new Exception(string.Format(R.ImpersonatorFailed, user));
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the disposing path does work. It undoes the impersonation before disposing the
        /// context and then clears the field, so a second Dispose finds null and does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (impersonationContext != null)
                {
                    UndoImpersonation();
                    impersonationContext.Dispose();
                    impersonationContext = null;
                }
            }
        }

        private bool ImpersonateValidUser(String userName, String domain, String password)
        {
            WindowsIdentity tempWindowsIdentity = null;
            IntPtr token = IntPtr.Zero;
            IntPtr tokenDuplicate = IntPtr.Zero;

            // RevertToSelf first drops any impersonation already on the thread, so the logon runs
            // as the process identity; if it fails, no logon is attempted.
            if (RevertToSelf())
            {
                // A nonzero result means success. A new-credentials logon keeps the local identity
                // and applies the supplied credentials to outbound network access.
                if (LogonUserA(userName, domain, password, (int)LogonType.LOGON32_LOGON_NEW_CREDENTIALS,
                (int)LogonProvider.LOGON32_PROVIDER_DEFAULT, ref token) != 0)
                {
                    // The duplicate, not the logon token, is wrapped in the WindowsIdentity that
                    // performs the impersonation.
                    if (DuplicateToken(token, 2, ref tokenDuplicate) != 0)
                    {
                        tempWindowsIdentity = new WindowsIdentity(tokenDuplicate);
                        impersonationContext = tempWindowsIdentity.Impersonate();
                        if (impersonationContext != null)
                        {
                            CloseHandle(token);
                            CloseHandle(tokenDuplicate);
                            return true;
                        }
                    }
                }
            }
            // On any failed step, whichever handles were opened are closed and false is returned,
            // with no context left to undo.
            if (token != IntPtr.Zero)
            {
                CloseHandle(token);
            }
            if (tokenDuplicate != IntPtr.Zero)
            {
                CloseHandle(tokenDuplicate);
            }
            return false;
        }

        private void UndoImpersonation()
        {
            if (impersonationContext != null)
            {
                impersonationContext.Undo();
            }
        }
    }
}
