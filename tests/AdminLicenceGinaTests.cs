using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AdminConsole;
using SelfServiceComman;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The admin console's Registration (licences) and Logon Client (GINA) pages, driven through their own
    /// handlers against the running service (ServiceFixture, trial install) and the Samba domain. Run under xvfb-run.
    /// </summary>
    [Collection(SambaDC.Collection)]
    public class AdminLicenceGinaTests : IClassFixture<ServiceFixture>
    {
        const string Admin = @"SSP\Administrator";
        /// <summary>Dialogs the pages open and never dispose (ShowDialog without using): disposed at the end of the test.</summary>
        readonly System.Collections.Generic.List<IDisposable> opened = new System.Collections.Generic.List<IDisposable>();

        public AdminLicenceGinaTests(ServiceFixture service)
        {
            AdminConsoleTests.Connect(service);
            AdminConsoleTests.Login();
        }

        static T Field<T>(object owner, string name)
        {
            Type type = owner.GetType();
            while (type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic) == null)
            {
                type = type.BaseType;
            }
            return (T)type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        static void Call(object owner, string method, params object[] args)
        {
            owner.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, args);
        }

        /// <summary>Runs the answer on the next visible form that matches, from a WinForms timer (inside the modal loop).</summary>
        static void When(Func<Form, bool> which, Action<Form> answer)
        {
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && which(f));
                if (form != null)
                {
                    timer.Stop();
                    timer.Dispose();
                    answer(form);
                }
            };
            timer.Start();
        }

        /// <summary>Chooses the file in Mono's open-file dialog (CommonDialog.DialogForm of the OpenFileDialog) and clicks Open.</summary>
        void ChooseFile(string path)
        {
            When(f => f.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm", f =>
            {
                object dialog = f.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f);
                opened.Add((IDisposable)dialog);
                Field<Control>(dialog, "fileNameComboBox").Text = path;
                Field<Button>(dialog, "openSaveButton").PerformClick();
            });
        }

        [Fact]
        public void Licences_ListRefreshedShowsTheTrial_RequestOpens_BadLicenceFileIsRefused()
        {
            string badFile = Path.Combine(AdminConsoleTests.FileDialogFolder(), "ssp-not-a-licence.lic");
            File.WriteAllText(badFile, "<Lic><LicKey>not-a-licence-key</LicKey></Lic>");
            bool hadLicences = File.Exists(SSCommanVariables.GetLicenseFilePath);
            try
            {
                using (var page = new FormRegisteredLicenses())
                {
                    IntPtr handle = page.Handle;
                    Call(page, "FormRegisteredLicenses_Load", page, EventArgs.Empty);
                    var grid = Field<DataGridView>(page, "dgvLics");
                    DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().Single(r => SambaDC.Scope.Equals(r.Cells["colDomain"].Value));
                    Assert.Equal(SSCommanVariables.licProduct, row.Cells["colFrom"].Value);

                    Call(page, "dgvLics_CellClick", null, new DataGridViewCellEventArgs(grid.Columns["Refresh"].Index, row.Index));
                    Assert.Equal(LicStatus.Trial.ToString(), row.Cells["Status"].Value);

                    string requestFor = null;
                    When(f => f is FormLicenseRequest, f =>
                    {
                        opened.Add(f);
                        requestFor = Field<TextBox>(f, "tbDomain").Text;
                        f.DialogResult = DialogResult.Cancel;
                    });
                    Call(page, "dgvLics_CellClick", null, new DataGridViewCellEventArgs(grid.Columns["Request"].Index, row.Index));
                    Assert.Equal(SambaDC.Scope, requestFor);

                    string result = null;
                    bool registerEnabled = true;
                    When(f => f is FormLicense, f =>
                    {
                        opened.Add(f);
                        ChooseFile(badFile);
                        Call(f, "btnBrowse_Click", null, EventArgs.Empty);
                        When(g => g == f && Field<Label>(f, "lblResult").Text != "Validating the license . . .", g =>
                        {
                            result = Field<Label>(f, "lblResult").Text;
                            registerEnabled = Field<Button>(f, "btnRegister").Enabled;
                            f.DialogResult = DialogResult.Cancel;
                        });
                    });
                    Call(page, "btnNew_Click", null, EventArgs.Empty);

                    Assert.Equal("The licence has expired.", result);
                    Assert.False(registerEnabled);
                }
                Assert.Equal(hadLicences, File.Exists(SSCommanVariables.GetLicenseFilePath));
                Assert.Equal(LicStatus.Trial, FormMain.adminClient.IsValidTrialorLicensedVersion(SambaDC.Scope, out string message));
            }
            finally
            {
                opened.ForEach(d => d.Dispose());
                File.Delete(badFile);
            }
        }

        [Fact]
        public void GinaPage_ListsTheDomainsComputers_InstallRunsToTheRemoteCallAndIsRecorded()
        {
            try
            {
                using (var page = new UCGINAMgmt())
                {
                    var grid = Field<DataGridView>(page, "dgvComputers");
                    Assert.Contains("PC01", grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[DBVariables.ComputerName].Value));

                    Assert.False(page.InstallClient("PC01", true));
                    Assert.Equal("Enter the link of the self-service portal.", page.Message);

                    Field<TextBox>(page, "tbLink").Text = "127.0.0.1:8080/SelfService";
                    Assert.False(page.InstallClient("PC01", true));
                    DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().Single(r => "PC01".Equals(r.Cells[DBVariables.ComputerName].Value));
                    Assert.Equal("Install", row.Cells[DBVariables.Action].Value);
                    Assert.Equal(SSStatus.Failed.ToString(), row.Cells[DBVariables.Status].Value);
                    Assert.Equal(Admin, row.Cells[DBVariables.InstalledBy].Value);

                    var client = FormMain.adminClient; // no connection: the page shows the error, the click handlers go on
                    FormMain.adminClient = null;
                    try
                    {
                        Assert.False(page.InstallClient("PC01", true));
                        Assert.StartsWith("PC01: ", page.Message);
                        Assert.Null(page.CheckStatus("PC01"));
                    }
                    finally { FormMain.adminClient = client; }
                }
            }
            finally
            {
                StorageUtil.DMUtil.DeleteFileSystemRows(DBVariables.ginaDataTable, r => (string)r.Element(DBVariables.ComputerName) == "PC01");
            }
        }
    }
}
