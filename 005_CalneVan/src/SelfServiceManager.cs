using System;
using System.ServiceProcess;
using System.ServiceModel;

using SelfServiceComman;
using System.IO;
using System.ServiceModel.Description;

namespace CalneVan
{
    class SelfServiceManager : ServiceBase
    {
        private System.ComponentModel.IContainer components = null;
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
            ServiceSetting settings = ServiceSetting.Load(Path.Combine(SSCommanVariables.GetExeDirectory, "SSP_ServiceSetting.xml"));
            StartService(settings.TcpPort.ToString());
        }
        #region stop connection
        protected override void OnStop()
        {
            CloseHosts();
        }

        private void CloseHosts()
        {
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
            foreach (AuthorizationType item in Enum.GetValues(typeof(AuthorizationType)))
            {
                AuthorizationType authorization = item;

                ServiceHost serviceHost;
                Uri uri;

                #region paraMeter
                uri = new Uri(string.Format("net.tcp://localhost:{0}/{1}/", port, authorization));
                serviceHost = new ServiceHost(typeof(SelfService), uri);

                ServiceThrottlingBehavior throttle = new ServiceThrottlingBehavior();
                throttle.MaxConcurrentCalls = int.MaxValue;
                throttle.MaxConcurrentInstances = int.MaxValue;
                throttle.MaxConcurrentSessions = int.MaxValue;

                NetTcpBinding netTcpBinding = new NetTcpBinding();
                netTcpBinding.MaxReceivedMessageSize = int.MaxValue;

                netTcpBinding.MaxBufferPoolSize = int.MaxValue;
                netTcpBinding.ReliableSession.Enabled = true;
                netTcpBinding.ReliableSession.InactivityTimeout = TimeSpan.MaxValue;
                netTcpBinding.ReceiveTimeout = TimeSpan.MaxValue;
                netTcpBinding.SendTimeout = TimeSpan.MaxValue;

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
                            typeof(ISelfService), netTcpBinding, "");                         
                        break;

                    case AuthorizationType.Admin:
                        netTcpBinding.Security.Mode = SecurityMode.None;
                        adminHost = serviceHost;
                        serviceHost.AddServiceEndpoint(
                            typeof(ISSManagerService), netTcpBinding, "");                        
                        break;
                    case AuthorizationType.Helpdesk:
                        netTcpBinding.Security.Mode = SecurityMode.None;
                        hdHost = serviceHost;
                        serviceHost.AddServiceEndpoint(
                            typeof(ISSManagerService), netTcpBinding, "");
                        break;
                    default:
                        netTcpBinding.Security.Mode = SecurityMode.None;
                        commonHost = serviceHost;
                        serviceHost.AddServiceEndpoint(
                            typeof(ISSManagerService), netTcpBinding, "");
                        break;
                }

                serviceHost.Description.Behaviors.Add(throttle);

                serviceHost.CloseTimeout = TimeSpan.FromSeconds(3);
                serviceHost.OpenTimeout = TimeSpan.FromMinutes(3);
                #endregion

                serviceHost.Open();
            }
            ServiceHelperUtil.ServiceStartupConfiguration();
        }
    }
}
