using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Win32;

namespace GeneralLib.Install
{
    /// <summary>
    /// Installs, starts, stops, removes and queries a Windows service through the Service Control Manager
    /// (advapi32; ServiceBootFlag/ServiceError are its CreateService constants). Where advapi32 is missing (Mono on
    /// Linux) mono-service stands in for the SCM: the service is registered where Windows keeps it
    /// (HKLM\SYSTEM\CurrentControlSet\Services\&lt;name&gt;, ImagePath = the exe; Mono emulates the registry) and runs
    /// under mono-service, whose lock file beside the exe (&lt;name&gt;.lock) holds its pid: no key = not installed, a live
    /// pid = running, else stopped. The account (user, password) is not used there: mono-service runs as the caller.
    /// </summary>
    public static class WinServiceInstallUtil
    {
        private const int STANDARD_RIGHTS_REQUIRED = 0xF0000;
        private const int SERVICE_WIN32_OWN_PROCESS = 0x00000010;
        private const int SC_MANAGER_CONNECT = 0x0001;
        private const int SC_MANAGER_CREATE_SERVICE = 0x0002;
        private const int SERVICE_QUERY_STATUS = 0x0004;
        private const int SERVICE_START = 0x0010;
        private const int SERVICE_STOP = 0x0020;
        private const int SERVICE_ALL_ACCESS = 0xF01FF;
        private const int SERVICE_CONTROL_STOP = 0x00000001;
        private const int DELETE = 0x10000;

        private const int SERVICE_STOPPED = 1;
        private const int SERVICE_START_PENDING = 2;
        private const int SERVICE_STOP_PENDING = 3;
        private const int SERVICE_RUNNING = 4;
        private const int SERVICE_PAUSED = 7;

        private const string ServicesKey = @"SYSTEM\CurrentControlSet\Services\";
        private const int SIGTERM = 15;
        private static readonly bool NoServiceControlManager = !HasServiceControlManager();

        [StructLayout(LayoutKind.Sequential)]
        private class SERVICE_STATUS
        {
            public int dwServiceType = 0;
            public int dwCurrentState = 0;
            public int dwControlsAccepted = 0;
            public int dwWin32ExitCode = 0;
            public int dwServiceSpecificExitCode = 0;
            public int dwCheckPoint = 0;
            public int dwWaitHint = 0;
        }

        [DllImport("advapi32.dll", EntryPoint = "OpenSCManagerW", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern IntPtr OpenSCManager(string machineName, string databaseName, int dwDesiredAccess);

        [DllImport("advapi32.dll", EntryPoint = "OpenServiceW", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern IntPtr OpenService(IntPtr hSCManager, string lpServiceName, int dwDesiredAccess);

        [DllImport("advapi32.dll", EntryPoint = "CreateServiceW", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern IntPtr CreateService(IntPtr hSCManager, string lpServiceName, string lpDisplayName, int dwDesiredAccess, int dwServiceType, ServiceBootFlag dwStartType, ServiceError dwErrorControl, string lpBinaryPathName, string lpLoadOrderGroup, IntPtr lpdwTagId, string lpDependencies, string lp, string lpPassword);

        [DllImport("advapi32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool CloseServiceHandle(IntPtr hSCObject);

        [DllImport("advapi32.dll")]
        private static extern int QueryServiceStatus(IntPtr hService, SERVICE_STATUS lpServiceStatus);

        [DllImport("advapi32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool DeleteService(IntPtr hService);

        [DllImport("advapi32.dll")]
        private static extern int ControlService(IntPtr hService, int dwControl, SERVICE_STATUS lpServiceStatus);

        [DllImport("advapi32.dll", EntryPoint = "StartServiceW", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern int StartService(IntPtr hService, int dwNumServiceArgs, int lpServiceArgVectors);

        [DllImport("libc", SetLastError = true)]
        private static extern int kill(int pid, int sig);

        /// <summary>
        /// Installs the service (automatic start, under the given account or LocalSystem when user is null) and starts it.
        /// </summary>
        public static void InstallAndStart(string serviceName, string displayName, string fileName, string userName, string password)
        {
            if (NoServiceControlManager)
            {
                if (GetServiceStatus(serviceName) != ServiceState.Running)
                {
                    using (RegistryKey key = Registry.LocalMachine.CreateSubKey(ServicesKey + serviceName))
                    {
                        key.SetValue("DisplayName", displayName ?? serviceName);
                        key.SetValue("ImagePath", fileName);
                    }
                }
                StartService(serviceName);
                return;
            }
            IntPtr scm = OpenSCManager(SC_MANAGER_CONNECT | SC_MANAGER_CREATE_SERVICE);
            try
            {
                IntPtr service = OpenService(scm, serviceName, SERVICE_ALL_ACCESS);
                if (service == IntPtr.Zero)
                {
                    service = CreateService(scm, serviceName, displayName, SERVICE_ALL_ACCESS, SERVICE_WIN32_OWN_PROCESS, ServiceBootFlag.AutoStart, ServiceError.Normal, fileName, null, IntPtr.Zero, null, string.IsNullOrEmpty(userName) ? null : userName, string.IsNullOrEmpty(userName) ? null : password);
                }
                if (service == IntPtr.Zero)
                {
                    throw new ApplicationException(string.Format("Failed to install service {0} (error {1}).", serviceName, Marshal.GetLastWin32Error()));
                }
                try
                {
                    StartService(service);
                }
                finally
                {
                    CloseServiceHandle(service);
                }
            }
            finally
            {
                CloseServiceHandle(scm);
            }
        }

        /// <summary>
        /// Stops (when running) and removes the service.
        /// </summary>
        public static void Uninstall(string serviceName)
        {
            if (NoServiceControlManager)
            {
                if (GetImagePath(serviceName) == null)
                {
                    throw new ApplicationException(string.Format("Service {0} is not installed.", serviceName));
                }
                StopService(serviceName);
                Registry.LocalMachine.DeleteSubKeyTree(ServicesKey + serviceName);
                return;
            }
            IntPtr scm = OpenSCManager(SC_MANAGER_CONNECT);
            try
            {
                IntPtr service = OpenService(scm, serviceName, SERVICE_STOP | SERVICE_QUERY_STATUS | DELETE);
                if (service == IntPtr.Zero)
                {
                    throw new ApplicationException(string.Format("Service {0} is not installed.", serviceName));
                }
                try
                {
                    StopService(service);
                    if (!DeleteService(service))
                    {
                        throw new ApplicationException(string.Format("Could not delete service {0} (error {1}).", serviceName, Marshal.GetLastWin32Error()));
                    }
                }
                finally
                {
                    CloseServiceHandle(service);
                }
            }
            finally
            {
                CloseServiceHandle(scm);
            }
        }

        public static void StartService(string serviceName)
        {
            if (NoServiceControlManager)
            {
                string exe = OpenImagePath(serviceName);
                if (GetServiceStatus(serviceName) != ServiceState.Running)
                {
                    string dir = Path.GetDirectoryName(exe);
                    string lockFile = GetLockFile(serviceName, exe);
                    File.Delete(lockFile); // left by a process that ended without its stop (mono-service would refuse to start)
                    ProcessStartInfo info = new ProcessStartInfo("mono-service", string.Format("-l:\"{0}\" -d:\"{1}\" \"{2}\"", lockFile, dir, exe));
                    info.UseShellExecute = false;
                    info.WorkingDirectory = dir;
                    using (Process.Start(info)) { }
                    WaitForServiceStatus(() => GetServiceStatus(serviceName), ServiceState.Stopped, ServiceState.Running);
                }
                return;
            }
            WithService(serviceName, SERVICE_QUERY_STATUS | SERVICE_START, StartService);
        }

        public static void StopService(string serviceName)
        {
            if (NoServiceControlManager)
            {
                int pid = GetRunningPid(serviceName, OpenImagePath(serviceName));
                if (pid != 0)
                {
                    kill(pid, SIGTERM);
                    WaitForServiceStatus(() => GetServiceStatus(serviceName), ServiceState.Running, ServiceState.Stopped);
                }
                return;
            }
            WithService(serviceName, SERVICE_QUERY_STATUS | SERVICE_STOP, StopService);
        }

        /// <summary>
        /// Opens the named service with the given access, runs the action on its handle and closes both handles.
        /// </summary>
        private static void WithService(string serviceName, int access, Action<IntPtr> action)
        {
            IntPtr scm = OpenSCManager(SC_MANAGER_CONNECT);
            try
            {
                IntPtr service = OpenService(scm, serviceName, access);
                if (service == IntPtr.Zero)
                {
                    throw new ApplicationException(string.Format("Could not open service {0}.", serviceName));
                }
                try
                {
                    action(service);
                }
                finally
                {
                    CloseServiceHandle(service);
                }
            }
            finally
            {
                CloseServiceHandle(scm);
            }
        }

        public static ServiceState GetServiceStatus(string serviceName)
        {
            if (NoServiceControlManager)
            {
                string exe = GetImagePath(serviceName);
                if (exe == null)
                {
                    return ServiceState.NotFound;
                }
                return GetRunningPid(serviceName, exe) != 0 ? ServiceState.Running : ServiceState.Stopped;
            }
            IntPtr scm = OpenSCManager(SC_MANAGER_CONNECT);
            try
            {
                IntPtr service = OpenService(scm, serviceName, SERVICE_QUERY_STATUS);
                if (service == IntPtr.Zero)
                {
                    return ServiceState.NotFound;
                }
                try
                {
                    return GetServiceStatus(service);
                }
                finally
                {
                    CloseServiceHandle(service);
                }
            }
            finally
            {
                CloseServiceHandle(scm);
            }
        }

        private static IntPtr OpenSCManager(int rights)
        {
            IntPtr scm = OpenSCManager(null, null, rights);
            if (scm == IntPtr.Zero)
            {
                throw new ApplicationException("Could not connect to service control manager.");
            }
            return scm;
        }

        private static void StartService(IntPtr service)
        {
            StartService(service, 0, 0);
            WaitForServiceStatus(service, ServiceState.StartPending, ServiceState.Running);
        }

        private static void StopService(IntPtr service)
        {
            if (GetServiceStatus(service) == ServiceState.Stopped)
            {
                return;
            }
            ControlService(service, SERVICE_CONTROL_STOP, new SERVICE_STATUS());
            WaitForServiceStatus(service, ServiceState.StopPending, ServiceState.Stopped);
        }

        private static ServiceState GetServiceStatus(IntPtr service)
        {
            SERVICE_STATUS status = new SERVICE_STATUS();
            if (QueryServiceStatus(service, status) == 0)
            {
                return ServiceState.Unknown;
            }
            switch (status.dwCurrentState)
            {
                case SERVICE_STOPPED:
                    return ServiceState.Stopped;
                case SERVICE_START_PENDING:
                    return ServiceState.StartPending;
                case SERVICE_STOP_PENDING:
                    return ServiceState.StopPending;
                case SERVICE_RUNNING:
                    return ServiceState.Running;
                case SERVICE_PAUSED:
                    return ServiceState.Paused;
                default:
                    return ServiceState.Unknown;
            }
        }

        private static bool WaitForServiceStatus(IntPtr service, ServiceState waitStatus, ServiceState desiredStatus)
        {
            return WaitForServiceStatus(() => GetServiceStatus(service), waitStatus, desiredStatus);
        }

        private static bool WaitForServiceStatus(Func<ServiceState> getStatus, ServiceState waitStatus, ServiceState desiredStatus)
        {
            DateTime giveUp = DateTime.Now.AddSeconds(30);
            ServiceState state = getStatus();
            while (state == waitStatus && DateTime.Now < giveUp)
            {
                Thread.Sleep(250);
                state = getStatus();
            }
            return state == desiredStatus;
        }

        private static bool HasServiceControlManager()
        {
            try
            {
                CloseServiceHandle(IntPtr.Zero);
                return true;
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                return false;
            }
        }

        /// <summary>The exe registered under the service name, or null when none is (mono-service branch).</summary>
        private static string GetImagePath(string serviceName)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(ServicesKey + serviceName))
            {
                return key == null ? null : ((string)key.GetValue("ImagePath")).Trim('"');
            }
        }

        private static string OpenImagePath(string serviceName)
        {
            string exe = GetImagePath(serviceName);
            if (exe == null)
            {
                throw new ApplicationException(string.Format("Could not open service {0}.", serviceName));
            }
            return exe;
        }

        private static string GetLockFile(string serviceName, string exe)
        {
            return Path.Combine(Path.GetDirectoryName(exe), serviceName + ".lock");
        }

        /// <summary>The pid mono-service keeps in the service's lock file while it runs, else 0.</summary>
        private static int GetRunningPid(string serviceName, string exe)
        {
            string lockFile = GetLockFile(serviceName, exe);
            int pid;
            if (File.Exists(lockFile) && int.TryParse(File.ReadAllText(lockFile).Trim(), out pid) && kill(pid, 0) == 0)
            {
                return pid;
            }
            return 0;
        }
    }
}
