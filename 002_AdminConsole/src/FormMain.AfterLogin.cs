/*
 * Manages the main form after sign-in and when the user switches scope. It fills the scope combo
 * box from the configured domains and keeps it pointed at the connected scope. It drops the cached
 * page controls and rechecks the license. ScopeChanges shows a login dialog for the chosen scope.
 * If the dialog is cancelled, the combo goes back to the scope still connected; if it succeeds,
 * the pages are reset and the license is checked again. `_fromuser` is set to false before each
 * place here that changes the combo's selected index in code. SetGlobalVariables copies a
 * ScopeManagement's credentials and scope into the static state shared with FormBase.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.ServiceModel.Security;
using System.Windows.Forms;
using ValriRix;
using GeneralLib;
using ISSManager;
using SelfServiceComman;

using System.Net.Security;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using System.Security.Cryptography;

namespace AdminConsole
{
    public partial class FormMain : FormBase
    {

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UIRefresh()
        {
            // Nulling the cached pages and clearing the panel leaves nothing from the previous
            // scope attached to the container.
            ucScopeManagement = null;
            ucMainConfig = null;
            ucReports = null;
            ucginaMgmt = null;
            formAccountManagement = null;
            ucAllLanguageSetings = null;
            ucHome = null;
            pnlContainer.Controls.Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadScopes()
        {
            asnCmbScope.Items.Clear();
            // TempScope stays 0 when no key matches ConnectedScope, so the first configured domain
            // is selected.
            int TempScope = default(int);
            int l = 0;
            foreach (KeyValuePair<string, string> d in commonClient.LoadConfiguredDomainsXml())
            {
                asnCmbScope.Items.Add(new GeneralLib.FormUtil.ListItemExtender(d.Value, d.Key));

                // This match is case-sensitive, unlike the other lookups here. Example: keys A, B,
                // C with B connected gives TempScope 1. With duplicate keys, the last match wins.
                if (d.Key.Equals(SelfServiceComman.GlobalVariables.ConnectedScope))
                {
                    TempScope = l;
                }
                ++l;
            }

            _fromuser = false;
            asnCmbScope.SelectedIndex = TempScope;
            // The chained assignment shows the label and combo, and sets HasManyScopes, only when
            // there are two or more scopes.
            lblScopeText.Visible = asnCmbScope.Visible = SelfServiceComman.GlobalVariables.HasManyScopes = asnCmbScope.Items.Count > 1;
        }

        /// <summary>
        /// Hides rather than removes, so the child controls stay in the panel with their state.
        /// </summary>
        void ClearPanels()
        {
            foreach (Control c in pnlContainer.Controls)
            {
                c.Visible = false;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void ShowControls(Control contrl)
        {
            contrl.Dock = System.Windows.Forms.DockStyle.Fill;
            pnlContainer.Controls.Add(contrl);
            contrl.Visible = true;
            ResumeLayout();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ScopeChanges(object obj)
        {
            FormLogin login = new FormLogin();
            login.Owner = this;
            // The dialog gets the selected item's string form, and its connectivity check is
            // turned off.
            login.SetValue = obj.ToString();
            login.CheckConnectivity = false;

            if (login.ShowDialog(this) != System.Windows.Forms.DialogResult.OK)
            {
                // On cancel, the combo is moved back to the connected scope with a
                // case-insensitive match, so it shows the scope still in use.
                foreach (GeneralLib.FormUtil.ListItemExtender li in asnCmbScope.Items)
                {
                    if (li.Value.ToString().Equals(SelfServiceComman.GlobalVariables.ConnectedScope, StringComparison.InvariantCultureIgnoreCase))
                    {
                        if (asnCmbScope.SelectedIndex != asnCmbScope.Items.IndexOf(li))
                        {
                            _fromuser = false;
                            asnCmbScope.SelectedIndex = asnCmbScope.Items.IndexOf(li);
                        }
                        break;
                    }
                }

                return;
            }

            // Checking another radio button first makes setting rbHome a real state change, so its
            // CheckedChanged fires even if it was already checked before UIRefresh.
            rbRegistration.Checked = true;
            UIRefresh();
            rbHome.Checked = true;
            CheckLicense();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AfterLogin(bool login)
        {
            // formLogin is closed and set to null at the end, so any later call does nothing.
            if (formLogin != null)
            {
                LoadScopes();

                // LoadScopes matched case-sensitively; this loop reselects the connected scope
                // ignoring case.
                foreach (GeneralLib.FormUtil.ListItemExtender li in asnCmbScope.Items)
                {
                    if (li.Value.ToString().Equals(SelfServiceComman.GlobalVariables.ConnectedScope, StringComparison.InvariantCultureIgnoreCase))
                    {
                        if (asnCmbScope.SelectedIndex != asnCmbScope.Items.IndexOf(li))
                        {
                            _fromuser = false;
                            asnCmbScope.SelectedIndex = asnCmbScope.Items.IndexOf(li);
                        }
                        break;
                    }
                }

                lblLoginUser.Text = SelfServiceComman.GlobalVariables.UserName;
                asncmbTheme.Text = StringTable.StringTable.GetString(83172);
                tlpMain.RowStyles[0].Height = 120f;
                formLogin.Close();
                formLogin = null;

                rbHome.Checked = true;

                if (commonClient != null)
                {
                    lblGlobalInfo.Visible = true;
                    lblGlobalInfo.Text = StringTable.StringTable.GetString(83182);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CheckLicense()
        {
            // Without adminClient, only the status label is set; IsTrialVersion and IsLicensed
            // keep their earlier values.
            if (adminClient != null)
            {
                licStatus = adminClient.IsValidTrialorLicensedVersion(SelfServiceComman.GlobalVariables.ConnectedScope, out licMessage);
            }
            else
            {
                lblLicStatus.Text = StringTable.StringTable.GetString(83450);
                return;
            }
            ValriRix.FormBase.IsTrialVersion = licStatus == SelfServiceComman.LicStatus.TrialVersion;

            // A trial counts as licensed. TrialVersion gives both flags true, Licensed gives only
            // IsLicensed true, and any other status gives both false.
            ValriRix.FormBase.IsLicensed = licStatus == SelfServiceComman.LicStatus.TrialVersion || licStatus == SelfServiceComman.LicStatus.Licensed;
            // Control.Invoke runs ck on the form's UI thread and waits for it to finish.
            Invoke(new EventHandler(ck));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetGlobalVariables(ScopeManagement scopeManagement)
        {
            SelfServiceComman.GlobalVariables.UserName = scopeManagement.Username;
            SelfServiceComman.GlobalVariables.Password = scopeManagement.Password;

            ValriRix.FormBase.CurrentDomainScope = SelfServiceComman.GlobalVariables.ConnectedScope = scopeManagement.Scope;
            ValriRix.FormBase.CurrentDomainName = SelfServiceComman.GlobalVariables.ConnectedDomain = scopeManagement.DomainName;

            SelfServiceComman.GlobalVariables.ConnectedScopeName = scopeManagement.ScopeName;
            // A null or empty scope skips the call to adminClient and stores an empty server name.
            // The out message from GetConnectedDC is discarded.
            string l = !string.IsNullOrEmpty(scopeManagement.Scope) ? adminClient.GetConnectedDC(scopeManagement.Scope, out string tt) : "";

            SelfServiceComman.GlobalVariables.ConnectedServer = l;
            ValriRix.FormBase.CurrentDomainController = l;
        }
        public string SetConnectedDomain
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Selects the first item whose value matches ignoring case. With no match, the
                // selection is left as it is.
                foreach (GeneralLib.FormUtil.ListItemExtender li in asnCmbScope.Items)
                {
                    if (li.Value.ToString().Equals(value, StringComparison.InvariantCultureIgnoreCase))
                    {
                        if (asnCmbScope.SelectedIndex != asnCmbScope.Items.IndexOf(li))
                        {
                            _fromuser = false;
                            asnCmbScope.SelectedIndex = asnCmbScope.Items.IndexOf(li);
                        }
                        break;
                    }
                }
            }
        }
        public string SetLoginError
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The text is set only when the label exists; otherwise the value is dropped.
                if (lblinfo != null)
                    lblinfo.Text = value;
            }
        }
    }
}
