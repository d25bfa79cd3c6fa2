/*
 * Lets a help desk operator pick a directory user, load that user's editable property template,
 * and write the changed attributes back. Clicking Next starts bgwNext, which loads the template
 * XML for the name in tbUser, builds an editable FormADProperties in Edit3 mode, and swaps pnlProp
 * in for pnlUser inside pnlContent. That form's OK and Cancel callbacks start bgwUpdate or return
 * to the user panel. The handlers share formProp, formProgress and tbUser.Text. A progress dialog
 * must exist before either worker starts, because each worker's completion handler closes it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

using GeneralLib.DesktopControls;

using ValriRix;

using ISSManager;

using System.DirectoryServices;

using System.Collections.Generic;
using HelpDeskClient.Properties;


namespace HelpDeskClient
{

    /// <summary>
    /// UC dealing with user edit
    /// </summary>
    public class UcUpdateProfile : UcHelpDeskBase
    {

        private FormProgress formProgress; //This Form shows the progress of operations over a long time
        /// <summary>
        /// Set to null whenever the control returns to the user panel, and bgwUpdate_DoWork stops
        /// early when it finds null.
        /// </summary>
        private ValriRix.FormADProperties formProp; //Form to get Active Directory Properties

        private System.ComponentModel.IContainer components;

        #region UI Controls

        private System.Windows.Forms.TableLayoutPanel tlpContainer;
        private System.Windows.Forms.Panel pnlContent;
        private System.Windows.Forms.Panel pnlUser;
        private System.Windows.Forms.TextBox tbUser;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnSelectUser;
        private System.Windows.Forms.Panel pnlProp;
        private System.Windows.Forms.Label lblInfo;
        private System.ComponentModel.BackgroundWorker bgwNext;
        private System.ComponentModel.BackgroundWorker bgwUpdate;

        #endregion

        public UcUpdateProfile()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Event Handler when Next Button is clicked
        /// </summary>
        /// <param name="sender">Sender Object</param>
        /// <param name="e">Event Arguments</param>
        void btnNext_Click(object sender, EventArgs e)
        {
            //Show Progress
            formProgress = new FormProgress(Resources.MSG_PleaseWait, false);
            // Gives formProp a view-mode instance before loading, so it is never null while the
            // load runs; bgwNext_DoWork replaces it only when a template is returned.
            formProp = new FormADProperties(new ADPropertiesTemplate(), PropertyWindowMode.View);
            bgwNext.RunWorkerAsync();
            // ShowDialog runs a modal message loop. That loop executes the worker's Invoke'd
            // delegate and the completion handler that closes this dialog.
            formProgress.ShowDialog();
        }

        /// <summary>
        /// Event Handler when Cancel Button is clicked
        /// </summary>
        /// <param name="sender">Sender Object</param>
        /// <param name="e">Event Arguments</param>
        void btnCancel_Click(object sender, EventArgs e)
        {
            tbUser.Text = "";
            lblInfo.Text = "";
            // Dropping formProp makes a later bgwUpdate run return without updating anything.
            formProp = null;
        }

        /// <summary>
        /// Event Handler for Paint Event of Reset Form
        /// </summary>
        /// <param name="sender">Sender Object</param>
        /// <param name="e">Event Arguments</param>
        void pnlReset_Paint(object sender, PaintEventArgs e)
        {
            // The same painter serves pnlUser, which is wired to it in InitializeComponent; it
            // draws through the shared FormBase helper on the panel being painted.
            FormBase.PaintTextBoxes(sender as Control, e);
        }

        /// <summary>
        /// Event Handler for Click Event of Select User Button
        /// </summary>
        /// <param name="sender">Sender Object</param>
        /// <param name="e">Event Arguments</param>
        void btnSelectUser_Click(object sender, EventArgs e)
        {
            FormObjectPicker frm = null;
            ObjectType[] oType;
            oType = new ObjectType[1];
            // The picker gets a single-element type array, so its search is limited to users.
            oType[0] = ObjectType.User;
            frm = new FormObjectPicker(oType, false);
            frm.Size = new System.Drawing.Size(700, 600);
            frm.searchAdObjects = new SearchADObjects(SearchClick);
            // ParentForm is dereferenced here, so the control must be hosted on a form before the
            // picker opens.
            frm.Icon = this.ParentForm.Icon;
            frm.Scope_Expand = new ExpandEventHandler(ScopeExpand);
            if (!String.IsNullOrEmpty(tbUser.Text))
            {
                // Whatever is already typed is passed to the picker's search so its results open
                // pre-filtered.
                frm.SearchFromOutSide(tbUser.Text);
            }
            if (DialogResult.OK == frm.ShowDialog())
            {
                string logonName;
                // Only the first selected object is used, and the text box takes the value that
                // GetUserLogonName returns for it.
                tbUser.Text = FormHDClient.hdClient.GetUserLogonName(frm.SelectedObjects[0], FormBase.CurrentDomainScope, out logonName);
            }
        }

        /// <summary>
        /// Event Handler for OK clicked Event of Property From
        /// </summary>
        /// <param name="sender">Sender Object</param>
        private void formProp_OK_Click(Object sender)
        {
            //Show Progress
            formProgress = new FormProgress(Resources.MSG_PleaseWait, false);
            bgwUpdate.RunWorkerAsync();
            formProgress.ShowDialog();
        }

        /// <summary>
        /// Event Handler for Cancel clicked Event of Property From
        /// </summary>
        /// <param name="sender">Sender Object</param>
        private void formProp_Cancel_Click(Object sender)
        {
            bool returnToUser = true;
            // A non-empty attribute dictionary means edits are pending. In that case the user must
            // answer Yes before the edits are discarded; answering No keeps the property form
            // open.
            if (formProp.GetAttributesAsDic().Count > 0)
            {
                returnToUser = false;
                if (DialogResult.Yes == MessageBox.Show(Resources.MSG_CancelModifications, SelfServiceComman.SSCommanVariables.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk))
                {
                    returnToUser = true;
                }
                //Otherwise Do Nothing
            }
            if (returnToUser)
            {
                tbUser.Text = "";
                pnlProp.Visible = false;
                pnlContent.Controls.Clear();
                pnlContent.Controls.Add(pnlUser);
                pnlUser.Dock = DockStyle.Fill;
                pnlUser.Visible = true;
                lblInfo.Text = "";
                ((FormHDClient)this.ParentForm).SetHeader(Resources.HEAD_UpdateUserProfile);
                // The attribute dictionary is emptied before the form is dropped, so no pending
                // edits remain in it.
                formProp.GetAttributesAsDic().Clear();
                formProp = null;
            }
        }

        /// <summary>
        /// Do the Updation Job
        /// </summary>
        /// <param name="sender">Sender Object</param>
        /// <param name="e">Event Arguments</param>
        void bgwUpdate_DoWork(object sender, DoWorkEventArgs e)
        {
            //Try To Update
            Invoke(new EventHandler(delegate
            {
                // Reached after Cancel or a successful update has nulled formProp; nothing is sent
                // in that case.
                if (formProp == null)
                    return;

                string strResult = string.Empty;
                string updateResult;
                Dictionary<string, object> dic;

                //Get Attribute Values
                dic = formProp.GetAttributesAsDic();

                if (dic.Count > 0)
                {
                    //Use System DA To Update
                    updateResult = FormHDClient.hdClient.HDUpdateObject(FormHDClient.LoggedInHelpDesk, tbUser.Text, dic, GeneralLib.ADUtil.AttributeUpdationMode.Write.ToString(), FormBase.CurrentDomainScope, System.Environment.MachineName, SelfServiceComman.ClientInterface.None, out strResult);

                    // Success is accepted either when the result equals the full success message
                    // or when it contains the success key. For example, a result that wraps the
                    // key in extra service text still counts as success.
                    if (updateResult == Resources.MSG_UpdateSucceeded || updateResult.Contains(Resources.MSG_UpdateSuccessKey))
                    {
                        //remembers
                        SelfServiceComman.AutoCompletionContent.SaveContent(SelfServiceComman.AutoContentApllication.HelpDesk.ToString(), this.Name, formProp.GetAutoCompletionControlContent(), out strResult);
                        tbUser.Text = "";
                        formProp = null;
                        pnlProp.Visible = false;
                        pnlContent.Controls.Clear();
                        pnlContent.Controls.Add(pnlUser);
                        pnlUser.Dock = DockStyle.Fill;
                        pnlUser.Visible = true;
                        lblInfo.Text = ServiceText(updateResult);
                        ((FormHDClient)this.ParentForm).SetHeader(Resources.HEAD_UpdateUserProfile);
                        ((FormHDClient)this.ParentForm).ClearUsers();
                    }
                    else
                    {
                        // On failure the service's out text is shown, not the returned result.
                        lblInfo.Text = strResult;
                    }
                }
                else
                {
                    lblInfo.Text = Resources.MSG_NoChangesToUpdate;
                }
            }));
        }

        /// <summary>
        /// Event Handler for RunWorkCompleted Event
        /// </summary>
        /// <param name="sender">Sender Object</param>
        /// <param name="e">Event Arguments</param>
        void bgwUpdate_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            formProgress.Close();
            // Control.Invoke rethrows an exception from the delegate on the worker thread, so a
            // failure inside DoWork arrives here as e.Error.
            if (e.Error != null)
                lblInfo.Text = e.Error.Message;
        }

        /// <summary>
        /// Do the Next Job
        /// </summary>
        /// <param name="sender">Sender Object</param>
        /// <param name="e">Event Arguments</param>
        void bgwNext_DoWork(object sender, DoWorkEventArgs e)
        {
            //Try To Load
            Invoke(new EventHandler(delegate
            {
                string strResult = "", strFileContent;
                ADPropertiesTemplate adTemplate;

                if (!String.IsNullOrEmpty(tbUser.Text))
                {
                    strResult = string.Empty;

                    strFileContent = FormHDClient.hdClient.HDLoadTemplateWithValues(FormHDClient.LoggedInHelpDesk, tbUser.Text, FormBase.CurrentDomainScope, out strResult);
                    // An empty template means the load failed, and the message comes from the out
                    // result.
                    if (String.IsNullOrEmpty(strFileContent))
                        lblInfo.Text = ServiceText(strResult);
                    else
                    {
                        lblInfo.Text = "";

                        //remembers
                        try 
                        {
                            SelfServiceComman.AutoCompletionContent.SaveContent(SelfServiceComman.AutoContentApllication.HelpDesk.ToString(), this.Name, GetAutoCompletionControlContent(), out strResult);
                            SetAutoCompletion();
                        }
                        catch 
                        {
                        }

                        pnlProp.Visible = true;
                        pnlUser.Visible = false;
                        pnlProp.Controls.Clear();
                        // Records the user being processed in a static on FormHDClient, where
                        // other code of the client can read it.
                        FormHDClient.processuser = tbUser.Text;

                        //Deserialize From XML
                        var xElm = System.Xml.Linq.XElement.Parse(strFileContent) ;
                        adTemplate = ADPropertiesTemplate.GetInstanceFromXml(xElm);

                        formProp = new FormADProperties(adTemplate, PropertyWindowMode.Edit3);
                        formProp.Dock = DockStyle.Fill;

                        //Show Header
                        formProp.HideHeader = false;
                        formProp.controlsWithContent = SelfServiceComman.AutoCompletionContent.GetControlContent(SelfServiceComman.AutoContentApllication.HelpDesk.ToString(), this.Name);

                        //Attach Event Handlers                          
                        formProp.okClicked = (OKClicked)Delegate.Combine(formProp.okClicked, new OKClicked(formProp_OK_Click));
                        formProp.cancelClicked = (OKClicked)Delegate.Combine(formProp.cancelClicked, new OKClicked(formProp_Cancel_Click));

                        pnlProp.Controls.Add(formProp);
                        // Clearing pnlContent removes pnlUser, leaving pnlProp as its only child.
                        pnlContent.Controls.Clear();
                        pnlProp.Dock = DockStyle.Fill;
                        pnlContent.Controls.Add(pnlProp);
                        ((FormHDClient)this.ParentForm).SetHeader(string.Format(Resources.HEAD_UpdateUserProfileFor, tbUser.Text));
                    }
                }
                else
                {
                    lblInfo.Text = Resources.MSG_EnterValidUserName;
                }
            }));
        }

        /// <summary>
        /// Event Handler for RunWorkCompleted Event of Worker
        /// </summary>
        /// <param name="sender">Sender Object</param>
        /// <param name="e">Event Arguments</param>
        void bgwNext_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            formProgress.Close();
            if (e.Error != null)
                lblInfo.Text = e.Error.Message;
        }

        /// <summary>
        /// Set Auto Completion
        /// </summary>
        private void SetAutoCompletion()
        {
            List<Control> listControls;
            Dictionary<string, List<string>> contents;
            listControls = new List<Control>();
            listControls.Add(tbUser);
            // Reads the stored suggestions for this control's name; only tbUser is checked. For
            // example, stored content {"tbUser": ["a", "b"]} makes tbUser suggest and append "a"
            // and "b".
            contents = SelfServiceComman.AutoCompletionContent.GetControlContent(SelfServiceComman.AutoContentApllication.HelpDesk.ToString(), this.Name);
            AutoCompleteStringCollection autoCompleteSource;
            TextBox txt;
            foreach (Control cont in listControls)
            {
                if (contents.ContainsKey(cont.Name))
                {
                    // The list holds only tbUser, so this cast always yields a TextBox.
                    txt = cont as TextBox;
                    txt.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
                    txt.AutoCompleteSource = AutoCompleteSource.CustomSource;
                    autoCompleteSource = new AutoCompleteStringCollection();
                    autoCompleteSource.AddRange(contents[txt.Name].ToArray());
                    txt.AutoCompleteCustomSource = autoCompleteSource;
                }
            }
        }

        /// <summary>
        /// Get the Contents of the Auto Completion Controls
        /// </summary>
        /// <returns>Contents by Control Name</returns>
        private Dictionary<string, string> GetAutoCompletionControlContent()
        {
            // Keys are control names and values their current text; an empty control adds no
            // entry.
            Dictionary<string, string> contents = new Dictionary<string, string>();
            List<Control> listControls;
            listControls = new List<Control>();
            listControls.Add(tbUser);
            foreach (Control cont in listControls)
            {
                if (cont.Text != "")
                {
                    // The indexer overwrites, so two controls with the same name would keep the
                    // last text.
                    contents[cont.Name] = cont.Text;
                }
            }
            return contents;
        }


        /// <summary>
        /// EventHandler For Get SearchFunction 
        /// </summary>
        /// <param name="scope"></param>
        /// <param name="keyWord"></param>
        /// <param name="objType"></param>
        /// <returns></returns>
        private DataTable SearchClick(string scope, string keyWord, ObjectType objType)
        {
            // With no service client there is nothing to query, so an empty table named
            // "InvalidCall" is returned instead of null.
            if (FormHDClient.hdClient != null)
            {

                return FormHDClient.hdClient.GetADobjProperties(scope, objType, keyWord, FormBase.CurrentDomainScope);
            }
            else
            {
                return new DataTable("InvalidCall");
            }
        }


        /// <summary>
        /// EventHandler For TreeView Scape Expade
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ScopeExpand(object sender, TreeViewCancelEventArgs e)
        {
            if (FormHDClient.hdClient == null)
                return;
            // The node's children are rebuilt on every expand, using the node text as the name to
            // look up.
            e.Node.Nodes.Clear();
            foreach (string c in FormHDClient.hdClient.GetOUAndContainerObjPropertiesFromDN
                    ((string)e.Node.Text, FormBase.CurrentDomainScope))
                e.Node.Nodes.Add(c).Nodes.Add("");
        }

        /// <summary>
        /// Dispose the Controls
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only when disposing and non-null; base.Dispose then releases
            // the child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// The layout centres a fixed 706-pixel column and splits leftover width 15:85. At the
        /// default 787×370 that leaves 81 pixels, about 12 on the left, which is pnlContent's X.
        /// Rows take 30 and 20 pixels fixed, and the remaining 320 split 10:90 into 32 and 288.
        /// That places lblInfo at Y 32 and gives pnlContent its 288 height. pnlProp and pnlUser
        /// both fill pnlContent, with pnlProp hidden until a template loads.
        /// </summary>
        void InitializeComponent()
        {

            //----
            // Create the Controls
            //----
            this.tlpContainer = new System.Windows.Forms.TableLayoutPanel();
            this.pnlContent = new System.Windows.Forms.Panel();
            this.pnlProp = new System.Windows.Forms.Panel();
            this.pnlUser = new System.Windows.Forms.Panel();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnSelectUser = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tbUser = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.lblInfo = new System.Windows.Forms.Label();

            this.bgwNext = new System.ComponentModel.BackgroundWorker();
            this.bgwUpdate = new System.ComponentModel.BackgroundWorker();

            this.tlpContainer.SuspendLayout();
            this.pnlContent.SuspendLayout();
            this.pnlProp.SuspendLayout();
            this.pnlUser.SuspendLayout();
            this.SuspendLayout();

            //----
            // TabelLayoutPanel: Container
            //----
            this.tlpContainer.ColumnCount = 3;
            this.tlpContainer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 15F));
            this.tlpContainer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 706F));
            this.tlpContainer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 85F));
            this.tlpContainer.Controls.Add(this.pnlContent, 1, 2);
            this.tlpContainer.Controls.Add(this.lblInfo, 1, 1);
            this.tlpContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpContainer.Location = new System.Drawing.Point(0, 0);
            this.tlpContainer.Margin = new System.Windows.Forms.Padding(4);
            this.tlpContainer.Name = "tlpContainer";
            this.tlpContainer.RowCount = 4;
            this.tlpContainer.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tlpContainer.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpContainer.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 90F));
            this.tlpContainer.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpContainer.Size = new System.Drawing.Size(787, 370);
            this.tlpContainer.TabIndex = 1;

            //----
            //pnlContent: Panel
            //----
            this.pnlContent.AutoScroll = true;
            this.pnlContent.Controls.Add(this.pnlProp);
            this.pnlContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlContent.Location = new System.Drawing.Point(12, 62);
            this.pnlContent.Margin = new System.Windows.Forms.Padding(0);
            this.pnlContent.Name = "pnlContent";
            this.pnlContent.Size = new System.Drawing.Size(706, 288);
            this.pnlContent.TabIndex = 0;

            //----
            //panel for ADProperties
            //----
            this.pnlContent.Controls.Add(this.pnlUser);
            this.pnlProp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlProp.Location = new System.Drawing.Point(0, 0);
            this.pnlProp.Margin = new System.Windows.Forms.Padding(0);
            this.pnlProp.Name = "pnlProp";
            this.pnlProp.Size = new System.Drawing.Size(706, 288);
            this.pnlProp.TabIndex = 1;
            this.pnlProp.Visible = false;

            //----
            // pnlUser
            //----
            this.pnlUser.Controls.Add(btnNext);
            this.pnlUser.Controls.Add(btnSelectUser);
            this.pnlUser.Controls.Add(btnCancel);
            this.pnlUser.Controls.Add(tbUser);
            this.pnlUser.Controls.Add(label2);
            this.pnlUser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlUser.Location = new System.Drawing.Point(0, 0);
            this.pnlUser.Name = "pnlUser";
            this.pnlUser.Size = new System.Drawing.Size(706, 288);
            this.pnlUser.TabIndex = 0;
            this.pnlUser.Paint += new PaintEventHandler(pnlReset_Paint);

            //
            //btnNext
            //
            this.btnNext.Location = new System.Drawing.Point(305, 84);
            this.btnNext.Margin = new System.Windows.Forms.Padding(4);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(82, 30);
            this.btnNext.TabIndex = 12;
            this.btnNext.Text = Resources.LBL_Next;
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new EventHandler(this.btnNext_Click);

            //
            //btnSelectUser
            //
            this.btnSelectUser.Location = new System.Drawing.Point(484, 38);
            this.btnSelectUser.Margin = new System.Windows.Forms.Padding(4);
            this.btnSelectUser.Name = "btnSelectUser";
            this.btnSelectUser.Size = new System.Drawing.Size(36, 30);
            this.btnSelectUser.TabIndex = 16;
            this.btnSelectUser.Text = "...";
            this.btnSelectUser.UseVisualStyleBackColor = true;
            this.btnSelectUser.Click += new EventHandler(btnSelectUser_Click);

            //
            //btnCancel
            //
            this.btnCancel.Location = new System.Drawing.Point(395, 84);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(4);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(82, 30);
            this.btnCancel.TabIndex = 15;
            this.btnCancel.Text = Resources.LBL_Cancel;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);

            //
            //tbUser
            //
            this.tbUser.Location = new System.Drawing.Point(193, 42);
            this.tbUser.Name = "tbUser";
            this.tbUser.Size = new System.Drawing.Size(284, 25);
            this.tbUser.TabIndex = 13;

            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(87, 45);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(75, 19);
            this.label2.TabIndex = 11;
            this.label2.Text = Resources.LBL_User;

            // 
            // lblInfo
            // 
            this.lblInfo.AutoSize = true;
            this.lblInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblInfo.ForeColor = System.Drawing.Color.Red;
            this.lblInfo.Location = new System.Drawing.Point(15, 32);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(700, 30);
            this.lblInfo.TabIndex = 1;
            this.lblInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // Attach Event Handlers
            this.bgwNext.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwNext_DoWork);
            this.bgwNext.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwNext_RunWorkerCompleted);

            this.bgwUpdate.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwUpdate_DoWork);
            this.bgwUpdate.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwUpdate_RunWorkerCompleted);

            //
            //UC
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tlpContainer);
            this.Name = "UCUpdateProfile";
            this.Size = new System.Drawing.Size(787, 370);

            this.tlpContainer.ResumeLayout(false);
            this.tlpContainer.PerformLayout();
            this.pnlContent.ResumeLayout(false);
            this.pnlProp.ResumeLayout(false);
            this.pnlUser.ResumeLayout(false);
            this.pnlUser.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
