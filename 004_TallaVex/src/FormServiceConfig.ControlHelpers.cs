using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using System.ServiceProcess;
using System.Xml.Linq;

using ValriRix;
using ServiceController;
using GeneralLib;
using GeneralLib.WebServerUtil;
using GeneralLib.Install;

using SelfServiceComman;

namespace Setup 
{
	public partial class FormServiceConfig : FormBase
	{
		#region Control Helpers

		internal static void SetTextBoxBorderStyle(object control, BorderStyle value)
		{
			((TextBoxBase)control).BorderStyle = value;
		}

		internal static void SetVisible(object control, bool value)
		{
			((Control)control).Visible = value;
		}

		internal static void ApplyFont(object control, object font)
		{
			((Control)control).Font = (Font)font;
		}

		internal static void SetAutoScroll(object control, bool value)
		{
			((ScrollableControl)control).AutoScroll = value;
		}

		internal static void SetLinkTabStop(object link, bool value)
		{
			((LinkLabel)link).TabStop = value;
		}

		internal static void AddLinkClickedHandler(object link, object handler)
		{
			((LinkLabel)link).LinkClicked += (LinkLabelLinkClickedEventHandler)handler;
		}

		internal static void SetForeColor(object control, Color value)
		{
			((Control)control).ForeColor = value;
		}

		internal static void SetReadOnly(object textBox, bool value)
		{
			((TextBoxBase)textBox).ReadOnly = value;
		}

		internal static void SetLabelTextAlign(object label, ContentAlignment value)
		{
			((Label)label).TextAlign = value;
		}

		internal static void AddPaintHandler(object control, object handler)
		{
			((Control)control).Paint += (PaintEventHandler)handler;
		}

		internal static void SetRadioAppearance(object radioButton, Appearance value)
		{
			((RadioButton)radioButton).Appearance = value;
		}

		internal static void SetButtonFlatStyle(object button, FlatStyle value)
		{
			((ButtonBase)button).FlatStyle = value;
		}

		internal static void SetButtonTextAlign(object button, ContentAlignment value)
		{
			((ButtonBase)button).TextAlign = value;
		}

		internal static object GetControls(object control)
		{
			return ((Control)control).Controls;
		}

		internal static void SetControlName(object control, object name)
		{
			((Control)control).Name = (string)name;
		}

		internal static void ResumeControlLayout(object control, bool performLayout)
		{
			((Control)control).ResumeLayout(performLayout);
		}

		internal static void RefreshControlLayout(object control)
		{
			((Control)control).PerformLayout();
		}

		internal static void CompleteInitialization(object component)
		{
			((ISupportInitialize)component).EndInit();
		}

		internal static void ResumeLayoutAgain(object control, bool performLayout)
		{
			((Control)control).ResumeLayout(performLayout);
		}

		internal static object GetFlatAppearance(object button)
		{
			return ((ButtonBase)button).FlatAppearance;
		}

		internal static void SetFlatCheckedBackColor(object appearance, Color value)
		{
			((FlatButtonAppearance)appearance).CheckedBackColor = value;
		}

		internal static void ClearControls(object controls)
		{
			((Control.ControlCollection)controls).Clear();
		}

		internal static void ShowControl(object control)
		{
			((Control)control).Show();
		}

		#endregion Control Helpers

		#region Colors

		internal static Color GetWindowColor()
		{
			return SystemColors.Window;
		}

		internal static Color GetControlDarkDarkColor()
		{
			return SystemColors.ControlDarkDark;
		}

		internal static Color GetRedColor()
		{
			return Color.Red;
		}

		internal static Color GetMaroonColor()
		{
			return Color.Maroon;
		}

		internal static Color GetSilverColor()
		{
			return Color.Silver;
		}

		internal static Color GetControlColor()
		{
			return SystemColors.Control;
		}

		internal static Color GetMagentaColor()
		{
			return Color.Magenta;
		}

		internal static Color GetGreenColor()
		{
			return Color.Green;
		}

		internal static Color GetWhiteColor()
		{
			return Color.White;
		}

		internal static Color GetMainHeaderStartBackColor(object themeManager)
		{
			return ((ASNThemeManager)themeManager).MainHeaderStartBackColor;
		}

		#endregion Colors

		#region Navigator And Tool Strip Helpers

		internal static void SetNavigatorAddNewItem(object navigator, object item)
		{
			((BindingNavigator)navigator).AddNewItem = (ToolStripItem)item;
		}

		internal static void SetNavigatorCountItem(object navigator, object item)
		{
			((BindingNavigator)navigator).CountItem = (ToolStripItem)item;
		}

		internal static void SetNavigatorDeleteItem(object navigator, object item)
		{
			((BindingNavigator)navigator).DeleteItem = (ToolStripItem)item;
		}

		internal static object GetToolStripItems(object toolStrip)
		{
			return ((ToolStrip)toolStrip).Items;
		}

		internal static void AddToolStripItems(object items, object range)
		{
			((ToolStripItemCollection)items).AddRange((ToolStripItem[])range);
		}

		internal static void SetNavigatorMoveFirstItem(object navigator, object item)
		{
			((BindingNavigator)navigator).MoveFirstItem = (ToolStripItem)item;
		}

		internal static void SetNavigatorMoveLastItem(object navigator, object item)
		{
			((BindingNavigator)navigator).MoveLastItem = (ToolStripItem)item;
		}

		internal static void SetNavigatorMoveNextItem(object navigator, object item)
		{
			((BindingNavigator)navigator).MoveNextItem = (ToolStripItem)item;
		}

		internal static void SetNavigatorMovePreviousItem(object navigator, object item)
		{
			((BindingNavigator)navigator).MovePreviousItem = (ToolStripItem)item;
		}

		internal static void SetNavigatorPositionItem(object navigator, object item)
		{
			((BindingNavigator)navigator).PositionItem = (ToolStripItem)item;
		}

		internal static void SetItemAlignment(object item, ToolStripItemAlignment value)
		{
			((ToolStripItem)item).Alignment = value;
		}

		internal static void SetItemDisplayStyle(object item, ToolStripItemDisplayStyle value)
		{
			((ToolStripItem)item).DisplayStyle = value;
		}

		internal static object GetDropDownItems(object item)
		{
			return ((ToolStripDropDownItem)item).DropDownItems;
		}

		internal static void SetItemFont(object item, object font)
		{
			((ToolStripItem)item).Font = (Font)font;
		}

		internal static object GetResourceObject(object resources, object name)
		{
			return ((ResourceManager)resources).GetObject((string)name);
		}

		internal static void SetItemImage(object item, object image)
		{
			((ToolStripItem)item).Image = (Image)image;
		}

		internal static void SetItemImageTransparentColor(object item, Color value)
		{
			((ToolStripItem)item).ImageTransparentColor = value;
		}

		internal static void SetItemName(object item, object name)
		{
			((ToolStripItem)item).Name = (string)name;
		}

		internal static void SetItemSize(object item, Size value)
		{
			((ToolStripItem)item).Size = value;
		}

		internal static void SetItemText(object item, object text)
		{
			((ToolStripItem)item).Text = (string)text;
		}

		internal static void AddDropDownItemClickedHandler(object item, object handler)
		{
			((ToolStripDropDownItem)item).DropDownItemClicked += (ToolStripItemClickedEventHandler)handler;
		}

		internal static void SetItemTag(object item, object tag)
		{
			((ToolStripItem)item).Tag = tag;
		}

		internal static void SetItemVisible(object item, bool value)
		{
			((ToolStripItem)item).Visible = value;
		}

		#endregion Navigator And Tool Strip Helpers

		#region Form Helpers

		internal static void AddDoWorkHandler(object worker, object handler)
		{
			((BackgroundWorker)worker).DoWork += (DoWorkEventHandler)handler;
		}

		internal static void AddRunWorkerCompletedHandler(object worker, object handler)
		{
			((BackgroundWorker)worker).RunWorkerCompleted += (RunWorkerCompletedEventHandler)handler;
		}

		internal static void StartBackgroundWork(object worker)
		{
			((BackgroundWorker)worker).RunWorkerAsync();
		}

		internal static void SetErrorProviderContainer(object errorProvider, object container)
		{
			((ErrorProvider)errorProvider).ContainerControl = (ContainerControl)container;
		}

		internal static void SetAutoScaleDimensions(object container, SizeF value)
		{
			((ContainerControl)container).AutoScaleDimensions = value;
		}

		internal static void SetContainerAutoScaleMode(object container, AutoScaleMode value)
		{
			((ContainerControl)container).AutoScaleMode = value;
		}

		internal static void SetFormClientSize(object form, Size value)
		{
			((Form)form).ClientSize = value;
		}

		internal static void SetFormBorderStyle2(object form, FormBorderStyle value)
		{
			((Form)form).FormBorderStyle = value;
		}

		internal static void SetFormMaximizeBox(object form, bool value)
		{
			((Form)form).MaximizeBox = value;
		}

		internal static void SetFormMinimizeBox(object form, bool value)
		{
			((Form)form).MinimizeBox = value;
		}

		internal static void AddFormClosingHandler(object form, object handler)
		{
			((Form)form).FormClosing += (FormClosingEventHandler)handler;
		}

#if OTHER_VERSION
		internal static void RunStartupSequence()
		{
			HostSupport.Bootstrap.DoNothing();
		}
#endif

		internal static void ApplyDefaultControlStyles(object form)
		{
			((FormBase)form).SetControlStyles();
		}

		internal static void ApplyControlStyles(object form, object control)
		{
			((FormBase)form).SetControlStyles((Control)control);
		}

		internal static DialogResult OpenChildDialog(object owner, object child)
		{
			return FormBase.ShowChildDialog((Form)owner, (Form)child);
		}

		internal static DialogResult ShowMessageBox(object text, object caption, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			return MessageBox.Show((string)text, (string)caption, buttons, icon);
		}

		internal static void SetHideFooter(object form, bool value)
		{
			((FormNewScopeManagement)form).HideFooter = value;
		}

		internal static void SetShowFooterText(object form, bool value)
		{
			((FormNewScopeManagement)form).ShowFooterText = value;
		}

		internal static void TriggerShowOnStartup(object configuration)
		{
			((UCDBConfiguration)configuration).ShowOnApplicationStart();
		}

		#endregion Form Helpers

		#region Assembly And Text Helpers

		internal static object GetApplicationAssembly()
		{
			return Assembly.GetEntryAssembly();
		}

		internal static object GetAssemblyName(object assembly)
		{
			return ((Assembly)assembly).GetName();
		}

		internal static object GetAssemblyVersion(object assemblyName)
		{
			return ((AssemblyName)assemblyName).Version;
		}

		internal static object FormatThreeArgs(object format, object arg0, object arg1, object arg2)
		{
			return string.Format((string)format, arg0, arg1, arg2);
		}

		internal static object FormatWithArgument(object format, object arg0)
		{
			return string.Format((string)format, arg0);
		}

		#endregion Assembly And Text Helpers

		#region Settings And Service Helpers

		internal static object CombinePaths(object first, object second)
		{
			return Path.Combine((string)first, (string)second);
		}

		internal static object CombineThreePaths(object first, object second, object third)
		{
			return Path.Combine((string)first, (string)second, (string)third);
		}

		internal static bool CheckFileExists(object path)
		{
			return File.Exists((string)path);
		}

		internal static object LoadXElement(object path)
		{
			return XElement.Load((string)path);
		}

		internal static object LoadServiceSettings(object path)
		{
			return ServiceSetting.Load((string)path);
		}

		internal static object LoadWebServiceSettings(object path)
		{
			return WebServiceSettings.Load((string)path);
		}

		internal static object ConvertToDomainSettings(object text)
		{
			return DomainSettings.ConvertStringToInstance((string)text);
		}

		internal static int GetScopeCount(object scopes)
		{
			return ((List<ScopeManagement>)scopes).Count;
		}

		internal static int FindUnusedSitePort(int startPort)
		{
			return IISUtil.GetUnusedSitePort(startPort);
		}

		internal static ServiceState QueryServiceState(object serviceName)
		{
			return FormInstallerApplication.Regutils.InstallationCheck((string)serviceName);
		}

		internal static object GetServiceName(object service)
		{
			return ((System.ServiceProcess.ServiceController)service).ServiceName;
		}

		internal static object GetServiceDisplayName(object service)
		{
			return ((System.ServiceProcess.ServiceController)service).DisplayName;
		}

		internal static ServiceControllerStatus GetServiceStatusValue(object service)
		{
			return ((System.ServiceProcess.ServiceController)service).Status;
		}

		#endregion Settings And Service Helpers

		#region Tab And Layout Helpers

		internal static object GetTabPages(object tabControl)
		{
			return ((TabControl)tabControl).TabPages;
		}

		internal static object GetTabPageAt(object tabPages, int index)
		{
			return ((TabControl.TabPageCollection)tabPages)[index];
		}

		internal static object GetTabPageEnumerator(object tabPages)
		{
			return ((TabControl.TabPageCollection)tabPages).GetEnumerator();
		}

		internal static object GetEnumeratorCurrent(object enumerator)
		{
			return ((IEnumerator)enumerator).Current;
		}

		internal static bool AdvanceEnumerator(object enumerator)
		{
			return ((IEnumerator)enumerator).MoveNext();
		}

		internal static void AddTabPage(object tabPages, object tabPage)
		{
			((TabControl.TabPageCollection)tabPages).Add((TabPage)tabPage);
		}

		internal static void RemoveTabPage(object tabPages, object tabPage)
		{
			((TabControl.TabPageCollection)tabPages).Remove((TabPage)tabPage);
		}

		internal static object GetRowStyleAt(object rowStyles, int index)
		{
			return ((TableLayoutRowStyleCollection)rowStyles)[index];
		}

		internal static void SetRowHeight(object rowStyle, float value)
		{
			((RowStyle)rowStyle).Height = value;
		}

		internal static void SetLayoutSizeType(object style, SizeType value)
		{
			((TableLayoutStyle)style).SizeType = value;
		}

		internal static object GetColumnStyleAt(object columnStyles, int index)
		{
			return ((TableLayoutColumnStyleCollection)columnStyles)[index];
		}

		internal static void SetColumnWidth(object columnStyle, float value)
		{
			((ColumnStyle)columnStyle).Width = value;
		}

		#endregion Tab And Layout Helpers
	}
}
