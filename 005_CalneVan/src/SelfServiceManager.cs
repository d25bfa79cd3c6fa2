/*
 * Runs as a Windows service that, on start, reads a TCP port from a settings file and opens one
 * WCF host for ASNSSManager on that port. StartService walks each distinct AuthorizationType value
 * and adds one endpoint per value under a path named after it. Each endpoint is bound to the
 * contract that value selects, and all of them share one NetTcpBinding and one throttling
 * behavior. The host is stored in the per-role fields, which OnStop closes; it is opened only
 * after every endpoint is added.
 */
using System;
using System.ServiceProcess;
using System.ServiceModel;

using SelfServiceComman;
using System.IO;
using System.ServiceModel.Description;
using System.Linq;
using ISSManager;

namespace CalneVan
{
    class SelfServiceManager : ServiceBase
    {
        /// <summary>
        /// Designer container, disposed in Dispose only when disposing is true and
        /// InitializeComponent has created it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// These fields can all refer to the single host built in StartService; a field stays null
        /// if no enum value reached its case.
        /// </summary>
        private ServiceHost userHost;
        private ServiceHost adminHost;
        private ServiceHost hdHost;
        private ServiceHost commonHost;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.ServiceName = "SelfServiceManager";
        }

        public SelfServiceManager()
        {
            this.InitializeComponent();
        }
        protected override void OnStart(string[] args)
        {
            // If the installer's file yields null, the fixed-name file in the same directory is
            // tried; if that is null too, reading TcpPort throws and the service does not start.
            ServiceSetting settings = ServiceSetting.Load(SSCommanVariables.GetExeDirectory + SSCommanVariables.ServiceSettingsName)   // the installer's file
                ?? ServiceSetting.Load(Path.Combine(SSCommanVariables.GetExeDirectory, "SSP_ServiceSetting.xml"));
            StartService(settings.TcpPort.ToString());
        }
        #region stop connection
        protected override void OnStop()
        {
            CloseHosts();
        }

        private void CloseHosts()
        {
            // Because the fields may share one host, Close can be reached on the same host more
            // than once; the null checks cover roles that never got an endpoint.
            if (userHost != null)
                userHost.Close();
            if (hdHost != null)
                hdHost.Close();
            if (adminHost != null)
                adminHost.Close();
            if (commonHost != null)
                commonHost.Close();
        }
        #endregion
        /// <summary>
        /// Main method start service, 
        /// </summary>
        public void StartService(string port)
        {
            ServiceHost serviceHost = null;       // Mono: one host (one listener per port) with one endpoint per contract, sharing one binding
            NetTcpBinding netTcpBinding = new NetTcpBinding();
            // Distinct keeps one entry per underlying value, so enum aliases give one endpoint
            // rather than two at the same address.
            foreach (AuthorizationType item in Enum.GetValues(typeof(AuthorizationType)).Cast<AuthorizationType>().Distinct())
            {
                AuthorizationType authorization = item;

                Uri uri;

                #region paraMeter
                uri = new Uri(string.Format("net.tcp://localhost:{0}/{1}/", port, authorization));
                // The host is built on the first pass only, and later passes add endpoints to it.
                if (serviceHost == null)
                    serviceHost = new ServiceHost(typeof(ASNSSManager), new Uri(string.Format("net.tcp://localhost:{0}/", port)));

                // A new throttle is built on each pass, but the Find check below attaches only the
                // first one.
                ServiceThrottlingBehavior throttle = new ServiceThrottlingBehavior();
                throttle.MaxConcurrentCalls = int.MaxValue;
                throttle.MaxConcurrentInstances = int.MaxValue;
                throttle.MaxConcurrentSessions = int.MaxValue;

                // One binding object is referenced by every endpoint, so these settings, rewritten
                // on each pass, apply to all endpoints alike.
                netTcpBinding.MaxReceivedMessageSize = int.MaxValue;

                netTcpBinding.MaxBufferPoolSize = int.MaxValue;
                if (netTcpBinding.ReliableSession != null) // null on Mono
                {
                    netTcpBinding.ReliableSession.Enabled = true;
                    netTcpBinding.ReliableSession.InactivityTimeout = TimeSpan.MaxValue;
                }
                netTcpBinding.ReceiveTimeout = TimeSpan.MaxValue;
                // no limit, as long as a socket takes: Mono sets it as int milliseconds, and TimeSpan.MaxValue overflows to a negative value on x86-64
                netTcpBinding.SendTimeout = TimeSpan.FromMilliseconds(int.MaxValue);

                netTcpBinding.ReaderQuotas.MaxDepth = 100;
                netTcpBinding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
                netTcpBinding.ReaderQuotas.MaxArrayLength = int.MaxValue;
                netTcpBinding.ReaderQuotas.MaxBytesPerRead = int.MaxValue;

                netTcpBinding.Security.Transport.ClientCredentialType =
                    System.ServiceModel.TcpClientCredentialType.None;

                switch (authorization)
                {
                    case AuthorizationType.Normal:
                        netTcpBinding.Security.Mode = SecurityMode.None;
                        userHost = serviceHost;
                         
                        serviceHost.AddServiceEndpoint(
                            typeof(IUserClient), netTcpBinding, uri);                         
                        break;

                    case AuthorizationType.Admin:
                        netTcpBinding.Security.Mode = SecurityMode.None;
                        adminHost = serviceHost;
                        serviceHost.AddServiceEndpoint(
                            typeof(IAdminClient), netTcpBinding, uri);                        
                        break;
                    case AuthorizationType.Helpdesk:
                        netTcpBinding.Security.Mode = SecurityMode.None;
                        hdHost = serviceHost;
                        serviceHost.AddServiceEndpoint(
                            typeof(IHDClient), netTcpBinding, uri);
                        break;
                    // Every value other than Normal, Admin and Helpdesk lands here, each getting
                    // its own ICommonClient endpoint and overwriting commonHost.
                    default:
                        netTcpBinding.Security.Mode = SecurityMode.None;
                        commonHost = serviceHost;
                        serviceHost.AddServiceEndpoint(
                            typeof(ICommonClient), netTcpBinding, uri);
                        break;
                }

                if (serviceHost.Description.Behaviors.Find<ServiceThrottlingBehavior>() == null)
                    serviceHost.Description.Behaviors.Add(throttle);

                serviceHost.CloseTimeout = TimeSpan.FromSeconds(3);
                serviceHost.OpenTimeout = TimeSpan.FromMinutes(3);
                #endregion
            }
            // Opened once, after the loop, so that all endpoints are in place; startup
            // configuration runs only if Open returns without throwing.
            serviceHost.Open();
            ServiceHelperUtil.ServiceStartupConfiguration();
        }
    }
}
