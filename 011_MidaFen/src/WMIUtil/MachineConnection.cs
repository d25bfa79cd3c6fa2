/*
 * Opens a WMI connection scope to the local machine or to a named machine and keeps it in the
 * public connectionScope field. Each constructor builds the shared connection options with
 * ProcessConnectionOptions, optionally adds credentials, then calls ConnectionScope, which builds
 * the path and connects. Connection failures do not throw: the exception text comes back through
 * the out message, which is empty on success.
 */
namespace GeneralLib.WMIUtil
{
   using System;
   using System.Management;
   using System.Windows.Forms;

   public class MachineConnection
   {
      private string userName;
      private string password;
      private string domain;
      private string machineName;
      public ManagementScope connectionScope;
      private ConnectionOptions options;

      /// <summary>
      /// Connects to Environment.MachineName under the current user's credentials, since no
      /// username or password is set.
      /// </summary>
      public MachineConnection(string wmiNamespace, out string message)
      {
         #region Connect to local machine:

         options = ProcessConnectionOptions();
         connectionScope = ConnectionScope(
                                          wmiNamespace,
                                          Environment.MachineName,
                                          options,
                                          out message);

         #endregion
      }

      public MachineConnection(string wmiNamespace, 
                               string userName, 
                               string password, 
                               string domain, 
                               string machineName, 
                               out string message)
      {
         #region Connect to remote machine:

         message = string.Empty;

         this.userName = userName;
         this.password = password;
         this.domain = domain;
         this.machineName = machineName;
         this.options = ProcessConnectionOptions();

         // Credentials are set if either domain or userName is non-null. A null domain
         // concatenates as empty, so userName "admin" with no domain gives Username "\admin".
         if (this.domain != null || userName != null) 
         {
            options.Username = this.domain + "\\" + userName;
            options.Password = password;
         }

         connectionScope = ConnectionScope(
                                          wmiNamespace, 
                                          machineName, 
                                          options, 
                                          out message);

         #endregion
      }

      /// <summary>
      /// Uses the current user's credentials on the named machine, and does not store machineName
      /// in the field.
      /// </summary>
      public MachineConnection(string wmiNamespace, string machineName, out string message)
      {
         #region Connect to remote machine:

         this.options = ProcessConnectionOptions();
         
         connectionScope = ConnectionScope(
                                          wmiNamespace,
                                          machineName, 
                                          options, 
                                          out message);

         #endregion
      }

       public static ConnectionOptions ProcessConnectionOptions()
        {
           // Customize the ConnectionOptions object:

           ConnectionOptions connectionOptions = new ConnectionOptions();
           connectionOptions.Impersonation = ImpersonationLevel.Impersonate;
           connectionOptions.Authentication = AuthenticationLevel.Default;

           // Enable privileges that the operating system disables by default:
           connectionOptions.EnablePrivileges = true;
           return connectionOptions;
        }

        public static ManagementScope ConnectionScope(string wmiNamespace, 
                                                      string machineName, 
                                                      ConnectionOptions options, 
                                                      out string message)
        {
           message = string.Empty;
      
           ManagementScope connectScope = new ManagementScope();
           connectScope.Options = options;
           // The namespace is appended directly after the machine name, so it must start with a
           // backslash. For example, "PC1" and "\root\cimv2" give "\\PC1\root\cimv2".
           connectScope.Path = new ManagementPath(@"\\" + machineName + wmiNamespace);

           try
           {
              connectScope.Connect();
           }
           catch (Exception e)
           {
              // The scope is still returned after a failure, so callers must check that message is
              // empty before using it.
              message = e.Message.ToString();
           }

           return connectScope;
        }
   }
}
