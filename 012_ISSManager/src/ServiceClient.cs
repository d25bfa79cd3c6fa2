/*
 * Builds WCF net.tcp client channels to a service whose endpoint URI is formatted from the host,
 * the port and an authorization-type name. A common channel is created on first need and cached.
 * User, HD and admin channels are built only after that common channel's CheckUserStatus accepts
 * the given credentials. Every channel comes from GetInterface, which opens it with a ten-second
 * timeout and records the outcome in state read by IsServiceRunning and ServiceErrorMessage.
 * Dispose closes only the cached common channel.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using SelfServiceComman;

namespace ISSManager
{
    public class ServiceClient : IDisposable
    {
        /// <summary>
        /// Set only when a channel fails to open in GetInterface, and not cleared by a later
        /// success.
        /// </summary>
        private string serviceErrorMessage;
        private string hostName;
        private string port;
        private ICommonClient ssCommonClient;
        /// <summary>
        /// Starts as Closed and is overwritten by every GetInterface call, so it reflects the most
        /// recently opened channel of any kind.
        /// </summary>
        private CommunicationState serviceState;

        public string ServiceErrorMessage
        {
            get
            {
                return this.serviceErrorMessage;
            }
        }

        public ServiceClient(string hostname, string port)
        {
            this.serviceErrorMessage = string.Empty;
            this.hostName = hostname;
            this.port = port;
            this.serviceState = CommunicationState.Closed;
        }

        /// <summary>
        /// A channel whose Open failed is still cached and returned here; that failure shows only
        /// through IsServiceRunning and ServiceErrorMessage, not through message.
        /// </summary>
        public ICommonClient GetCommonClient(out string message)
        {
            try
            {
                message = string.Empty;

                if (this.ssCommonClient == null)
                {
                    // The third format argument is the enum member's name, here "Common". The
                    // empty domain, user and password arguments are not used by GetInterface.
                    this.ssCommonClient = this.GetInterface<ICommonClient>(string.Empty, string.Empty, string.Empty, new Uri(string.Format(SelfServiceComman.Resources.SERVICE_END_POINT, this.hostName, port, AuthorizationType.Common.ToString())));
                }
            }
            catch (Exception ex)
            {
                message = ex.Message;
            }
            return this.ssCommonClient;
        }

        public IUserClient GetUserClient(string userName, string password, string scopeDn, out string message)
        {
            IUserClient userClient = null;
            try
            {
                message = string.Empty;
                if (this.ssCommonClient == null)
                {
                    // Any message from this call is replaced on the next line. If the common
                    // client is still null, the next line throws, and the catch puts that
                    // exception's text in message.
                    this.GetCommonClient(out message);
                }
                // When the check returns false, null is returned with the message the service set.
                if (this.ssCommonClient.CheckUserStatus(userName, password, scopeDn, out message))
                {
                    userClient = this.GetInterface<IUserClient>(string.Empty, string.Empty, string.Empty, new Uri(string.Format(SelfServiceComman.Resources.SERVICE_END_POINT, this.hostName, port, AuthorizationType.User.ToString())));
                }
            }
            catch (Exception ex)
            {
                message = ex.Message;
            }
            return userClient;
        }

        /// <summary>
        /// Follows the same steps as GetUserClient, but targets the endpoint named after
        /// AuthorizationType.HD.
        /// </summary>
        public IHDClient GetHDClient(string userName, string password, string scopeDn, out string message)
        {
            IHDClient hdClient = null;
            try
            {
                message = string.Empty;
                if (this.ssCommonClient == null)
                {
                    this.GetCommonClient(out message);
                }
                if (this.ssCommonClient.CheckUserStatus(userName, password, scopeDn, out message))
                {
                    hdClient = this.GetInterface<IHDClient>(string.Empty, string.Empty, string.Empty, new Uri(string.Format(SelfServiceComman.Resources.SERVICE_END_POINT, this.hostName, port, AuthorizationType.HD.ToString())));
                }
            }
            catch (Exception ex)
            {
                message = ex.Message;
            }
            return hdClient;
        }

        /// <summary>
        /// Follows the same steps as GetUserClient. The endpoint segment is
        /// AuthorizationType.SuperAdmin, not a member named Admin.
        /// </summary>
        public IAdminClient GetAdminClient(string userName, string password, string scopeDn, out string message)
        {
            IAdminClient adminClient = null;
            try
            {
                message = string.Empty;
                if (this.ssCommonClient == null)
                {
                    this.GetCommonClient(out message);
                }
                if (this.ssCommonClient.CheckUserStatus(userName, password, scopeDn, out message))
                {
                    adminClient = this.GetInterface<IAdminClient>(string.Empty, string.Empty, string.Empty, new Uri(string.Format(SelfServiceComman.Resources.SERVICE_END_POINT, this.hostName, port, AuthorizationType.SuperAdmin.ToString())));
                }
            }
            catch (Exception ex)
            {
                message = ex.Message;
            }
            return adminClient;
        }

        public void Dispose()
        {
            // Only the cached common channel is closed. Channels returned by the user, HD and
            // admin getters are not tracked here, so callers must close them.
            this.Clean();
            GC.SuppressFinalize(this);
        }

        void Clean()
        {
            try
            {
                // Exceptions from Close are swallowed. If Close throws, the field is not reset to
                // null.
                if (this.ssCommonClient != null)
                {
                    ((IClientChannel)ssCommonClient).Close();
                    this.ssCommonClient = null;
                }
            }
            catch
            {
            }
        }

        public bool IsServiceRunning
        {
            get
            {
                // True only if the last GetInterface call opened its channel.
                return this.serviceState == CommunicationState.Opened;
            }
        }

        public T GetInterface<T>(string domainName, string userName, string password, Uri uri)
        {
            T channel;
            NetTcpBinding netTcpBinding = new NetTcpBinding();
            // Size and quota limits are raised to Int32.MaxValue so large replies are not rejected
            // by the default limits.
            netTcpBinding.MaxReceivedMessageSize = Int32.MaxValue;
            netTcpBinding.MaxBufferPoolSize = Int32.MaxValue;
            if (netTcpBinding.ReliableSession != null) // null on Mono: the service's binding skips it too
            {
                netTcpBinding.ReliableSession.Enabled = true;
                netTcpBinding.ReliableSession.InactivityTimeout = TimeSpan.MaxValue;
            }
            // no limit, as long as a socket takes: Mono sets these as int milliseconds, and TimeSpan.MaxValue overflows to a negative value on x86-64
            netTcpBinding.ReceiveTimeout = TimeSpan.FromMilliseconds(Int32.MaxValue);
            netTcpBinding.SendTimeout = TimeSpan.FromMilliseconds(Int32.MaxValue);
            netTcpBinding.ReaderQuotas.MaxDepth = 100;
            netTcpBinding.ReaderQuotas.MaxStringContentLength = Int32.MaxValue;
            netTcpBinding.ReaderQuotas.MaxArrayLength = Int32.MaxValue;
            netTcpBinding.ReaderQuotas.MaxBytesPerRead = Int32.MaxValue;
            // Transport security is off, so the credential parameters of this method play no part
            // in the connection.
            netTcpBinding.Security.Mode = SecurityMode.None;
            netTcpBinding.Security.Transport.ClientCredentialType = TcpClientCredentialType.None;

            EndpointAddress endpointAdd = new EndpointAddress(uri, new AddressHeader[] { });
            ChannelFactory<T> factory = new ChannelFactory<T>(netTcpBinding, endpointAdd);
            // Stops WCF from prompting interactively for credentials.
            factory.Credentials.SupportInteractive = false;
            channel = factory.CreateChannel();
            try
            {
                ((ICommunicationObject)channel).Open(new TimeSpan(0, 0, 0, 10));
                this.serviceState = CommunicationState.Opened;
            }
            catch (Exception ex)
            {
                this.serviceState = CommunicationState.Faulted;
                this.serviceErrorMessage = ex.Message;
            }
            ((IContextChannel)channel).OperationTimeout = TimeSpan.FromMilliseconds(Int32.MaxValue);
            return channel;
        }
    }
}
