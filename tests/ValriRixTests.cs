using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using GeneralLib.DesktopControls;
using ValriRix;
using Xunit;

namespace Tests
{
    // ValriRix: FormBase screens and the shared controls, constructed and shown (run under xvfb-run).
    // Test classes that open forms share the collection "WinForms", so that they do not run at the same time.
    [Collection("WinForms")]
    public class ValriRixTests
    {
        private static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        private static void Pump(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!done() && DateTime.Now < end)
                Application.DoEvents();
        }

        private static ADPropertyParameters Attr(string ldap, ADPropertyType type, string value)
        {
            ADPropertyParameters attr = new ADPropertyParameters();
            attr.LdapName = ldap;
            attr.DisplayName = ldap;
            attr.PropertyType = type;
            attr.Editable = true;
            attr.Value = value;
            return attr;
        }

        [Fact]
        public void FormProgress_ShowsItsTextAndStopEndsIt()
        {
            using (FormProgress form = new FormProgress("Loading scopes", true))
            {
                form.Show();
                Application.DoEvents();

                Assert.Equal("Loading scopes", Find<Label>(form, "lblStatus").Text);
                Assert.True(Find<Button>(form, "btnStop").Visible);
                Assert.NotNull(form.Icon);

                form.SetProgressText = "Done";
                Find<Button>(form, "btnStop").PerformClick();

                Assert.Equal("Done", Find<Label>(form, "lblStatus").Text);
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
        }

        [Fact]
        public void ShowChildDialog_ReturnsTheChildsResultAndRemovesTheOverlay()
        {
            using (Form parent = new Form())
            using (FormProgress child = new FormProgress("Working", true))
            {
                parent.Show();
                int controls = parent.Controls.Count;
                child.Shown += delegate { Find<Button>(child, "btnStop").PerformClick(); };

                Assert.Equal(DialogResult.OK, FormBase.ShowChildDialog(parent, child));
                Assert.Equal(controls, parent.Controls.Count);
            }
        }

        [Fact]
        public void FormObjectPicker_FillsCategoriesAndRowsFromItsSearchDelegate()
        {
            FormBase.CurrentDomainScope = "DC=corp,DC=example";
            string[] asked = null;
            using (FormObjectPicker picker = new FormObjectPicker(new ObjectType[] { ObjectType.User, ObjectType.Group }, false))
            {
                picker.searchAdObjects = delegate (string scope, string keyWord, ObjectType type)
                {
                    asked = new string[] { scope, keyWord, type.ToString() };
                    DataTable table = new DataTable("Result");
                    table.Columns.Add("cn");
                    table.Columns.Add("objectDN");
                    table.Rows.Add("Bob", "CN=Bob,CN=Users,DC=corp,DC=example");
                    return table;
                };
                picker.SearchFromOutSide("bob");
                picker.Show();

                DataGridView grid = Find<DataGridView>(picker, "dgvData");
                Pump(() => grid.Rows.Count > 0 && Find<Button>(picker, "btnSearch").Enabled);

                ComboBox category = Find<ComboBox>(picker, "cmbCategory");
                Assert.Equal(2, category.Items.Count);
                Assert.Equal(ObjectType.Group, category.Items[1]);
                Assert.Equal(ObjectType.User, category.SelectedItem);
                Assert.Equal(new[] { "DC=corp,DC=example", "bob", "User" }, asked);

                grid.Rows[0].Selected = true;
                Assert.Equal(new[] { "CN=Bob,CN=Users,DC=corp,DC=example" }, picker.SelectedObjects);
                Find<Button>(picker, "btnOK").PerformClick();
                Assert.Equal(DialogResult.OK, picker.DialogResult);
            }
        }

        [Fact]
        public void FormADProperties_GivesBackOnlyTheEditedAttributes()
        {
            ADPropertiesTabConfig tab = new ADPropertiesTabConfig();
            tab.Name = "General";
            tab.AdPropertyParams.Add(Attr("description", ADPropertyType.Text, "old"));
            tab.AdPropertyParams.Add(Attr("groupType", ADPropertyType.GroupType, "-2147483646"));
            ADPropertiesTemplate template = new ADPropertiesTemplate();
            template.AdPropertyTabs.Add(tab);

            using (Form host = new Form())
            {
                FormADProperties props = new FormADProperties(template, PropertyWindowMode.Edit3);
                props.Dock = DockStyle.Fill;
                object okSender = null;
                props.okClicked = (OKClicked)Delegate.Combine(props.okClicked, new OKClicked(s => okSender = s));
                host.Controls.Add(props);
                host.Show();
                Application.DoEvents();

                UCText text = Find<UCText>(props, "UCText");
                Find<CheckBox>(text, "cbEdit").Checked = true;
                Find<TextBox>(text, "tbValue").Text = "new";

                Dictionary<string, object> edited = props.GetAttributesAsDic();
                Assert.Equal(new Dictionary<string, object> { { "description", "new" } }, edited);
                Assert.Equal("new", props.GetAutoCompletionControlContent()["description"]);

                Find<Button>(props, "btnOK").PerformClick();
                Assert.Same(props, okSender);
            }
        }

        [Fact]
        public void FormScopePicker_ExpandsThroughScopeExpandAndReturnsTheSelectedDn()
        {
            FormBase.CurrentDomainScope = "DC=corp,DC=example";
            using (FormScopePicker picker = new FormScopePicker())
            {
                picker.Scope_Expand = delegate (object sender, TreeViewCancelEventArgs e)
                {
                    e.Node.Nodes.Clear();
                    e.Node.Nodes.Add("OU=Sales," + e.Node.Text).Nodes.Add("");
                };
                TreeView tree = Find<TreeView>(picker, "tvScope");
                picker.Shown += delegate
                {
                    tree.Nodes[0].Expand();
                    tree.SelectedNode = tree.Nodes[0].Nodes[0];
                    Find<Button>(picker, "btnOK").PerformClick();
                };

                Assert.Equal(DialogResult.OK, picker.ShowDialog());
                Assert.Equal("OU=Sales,DC=corp,DC=example", picker.SelectedScope);   // read after the dialog closed, as its callers do
            }
        }

        [Fact]
        public void UCGroupType_ReadsAndWritesTheAdGroupTypeValues()
        {
            using (UCGroupType editor = new UCGroupType())
            {
                editor.LoadAttribute(Attr("groupType", ADPropertyType.GroupType, "-2147483646"));
                Assert.True(Find<RadioButton>(editor, "rbGlobal").Checked);
                Assert.True(Find<RadioButton>(editor, "rSecurity").Checked);

                Find<RadioButton>(editor, "rUniversal").Checked = true;
                Find<RadioButton>(editor, "rDist").Checked = true;
                Assert.Equal("8", editor.GetAttribute().Value);
            }
        }

        [Fact]
        public void UCProfileHomeFolder_KeepsDriveAndPathOfAConnectedHomeFolder()
        {
            using (UCProfileHomeFolder editor = new UCProfileHomeFolder())
            {
                editor.LoadAttribute(Attr("homeDirectory", ADPropertyType.ProfileHomeFolder, @"H:; \\srv\home\bob"));
                Find<CheckBox>(editor, "cbEdit").Checked = true;

                KeyValuePair<string, object> attr = editor.GetAttribute();
                Assert.Equal("homeDirectory", attr.Key);
                Assert.Equal(@"H:; \\srv\home\bob", attr.Value);
            }
        }

        [Fact]
        public void FormBase_ThemesItsButtonsWithTheThemeManagerSetByTheConsole()
        {
            FormBase.themeManager = new ASNThemeManager(GeneralLib.Export.ASNThemes.Red);
            try
            {
                using (FormScopePicker form = new FormScopePicker())
                {
                    form.Show();
                    Application.DoEvents();
                    Assert.Equal(FormBase.themeManager.ButtonBackColor, Find<Button>(form, "btnOK").BackColor);
                    Assert.Equal(GeneralLib.Export.ASNThemes.Red, FormBase.themeManager.theme);
                }
            }
            finally
            {
                FormBase.themeManager = new ASNThemeManager(GeneralLib.Export.ASNThemes.Blue);
            }
        }
    }
}
