/*
 * Runs an external setup process with no window, waits for it to finish, then checks the web
 * server version again and, when one is found, unlocks the next step of the form. The handler
 * keeps a reference to the form and changes its controls directly. Any exception is shown in a
 * message box.
 */
using System;
using System.Windows.Forms;
using SelfServiceComman;
using System.Diagnostics;
using GeneralLib.WebServerUtil;

namespace Setup
{
    public partial class FormServiceConfig : ValriRix.FormBase
    {
        private sealed partial class ConditionHelpers
        {
            internal static bool AlwaysTrue()
            {
                return true;
            }

            internal static bool AlwaysFalse()
            {
                return false;
            }

            /// <summary>
            /// Casts both arguments to string, so a non-string argument throws
            /// InvalidCastException, and two nulls compare equal.
            /// </summary>
            internal static bool AreStringsEqual(object first, object second)
            {
                return (string)first == (string)second;
            }
        }

        private sealed class IisInstallHandler
        {
            public string message;
            public FormServiceConfig Form;

            public void RunInstallSteps(object sender, EventArgs e)
            {
				// When this string-table flag is false, the handler does nothing.
				if (StringTable.StringTable.GetBoolean(188)) {
					try
					{
						Process deploy = new Process();

						deploy.StartInfo.FileName = StringTable.StringTable.GetString(46408);
						deploy.StartInfo.WorkingDirectory = Environment.SystemDirectory;
						deploy.StartInfo.Arguments = StringTable.StringTable.GetString(46426);
						Form.lblIISstatus.Text = StringTable.StringTable.GetString(48178);
						// CreateNoWindow only takes effect when UseShellExecute is false.
						deploy.StartInfo.UseShellExecute = false;
						deploy.StartInfo.CreateNoWindow = true;
						deploy.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
						deploy.Start();
						Form.llblIISInst.Enabled = false;
						// WaitForExit blocks the calling thread until the process ends.
						deploy.WaitForExit();
						Form.formprogress.Close();
						Form.iisversion = IISUtil.GetVersionOfIIS(out message);
						// A version of zero or less leaves the panels unchanged and the install
						// link disabled.
						if (Form.iisversion > 0)
						{
							MessageBox.Show(StringTable.StringTable.GetString(48260), SSCommanVariables.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
							Form.llblIISInst.Visible = false;
							Form.panel1.Visible = false;
							Form.panel2.Enabled = true;
							Form.btnNext.Enabled = true;
						}
					}
					catch (Exception ex){
						MessageBox.Show(ex.Message, SSCommanVariables.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
				}
            }
        }
    }
}
