// The service manager's lost message stores and small helpers (missing from the first commit; written from their callers
// in Form1's pieces): MessageStore/MsgIndex (Form1.cs), Strings and StringTable.StrNext (Form1.Wizard.cs),
// ConfigVariables and SettingProvider (Form1.Wizard.cs), UtilityConfig.DrawWaterMarkerImage (Form1.cs) and the
// extensions Control.SetText / Exception.FullInformation (PMSvcSettings.cs).
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using SelfServiceComman;

namespace ServiceController
{
    internal enum MsgIndex
    {
        EMPTY_PORT_MESS,
        PORT_USED_MESG,
        AVIALBLE_PORT_MEASSG,
        FINISH_MESS
    }

    internal static class MessageStore
    {
        internal static string RetrieveMessage(MsgIndex index)
        {
            switch (index)
            {
                case MsgIndex.EMPTY_PORT_MESS:
                    return Strings.WarningPortEmpty;
                case MsgIndex.PORT_USED_MESG:
                    return Strings.WarningPortNotEqual;
                case MsgIndex.AVIALBLE_PORT_MEASSG:
                    return "The port {0} is available.";
                case MsgIndex.FINISH_MESS:
                    return "Finish";
            }
            return string.Empty;
        }
    }

    internal static class Strings
    {
        internal const string WarningPortEmpty = "Enter a port number.";
        internal const string WarningPortNotEqual = "The port {0} is in use. The next free port is {1}.";
        internal const string ConfirmCancel = "Do you want to undo the changes of the port?";
        internal const string ConfirmExit = "Do you want to exit the service manager?";
        internal const string InstallSystemInformation = "Installing the service . . .";
        internal const string UpgradeSystemInformation = "Updating the service . . .";
        internal const string ASNScope = "Saving the scope . . .";
        internal const string DatabaseConfiguration = "Setting up the database . . .";
        internal const string RestartingSelfServiceInstall = "Restarting the service . . .";
        internal const string RestartingSelfServiceUpgrade = "Installing the service . . .";
    }

    internal static class StringTable
    {
        internal const string StrNext = "Next";
    }

    internal static class ConfigVariables
    {
        internal const string SelfServiceService = SSCommanVariables.ServiceName;
    }

    /// <summary>The service's saved endpoint settings (the file the service reads at its start).</summary>
    internal static class SettingProvider
    {
        internal const string ServiceSettingFileName = "SSP_ServiceSetting.xml";

        internal static object DefaultSetting
        {
            get { return ServiceSetting.Load(Path.Combine(SSCommanVariables.GetExeDirectory, ServiceSettingFileName)) ?? new ServiceSetting(); }
        }
    }

    internal static class UtilityConfig
    {
        /// <summary>Paints the application's name faintly at the right of a header label.</summary>
        internal static void DrawWaterMarkerImage(object sender, PaintEventArgs e)
        {
            Control control = (Control)sender;
            using (Brush brush = new SolidBrush(Color.FromArgb(40, control.ForeColor)))
            {
                SizeF size = e.Graphics.MeasureString(SSCommanVariables.ApplicationName, control.Font);
                e.Graphics.DrawString(SSCommanVariables.ApplicationName, control.Font, brush, control.Width - size.Width - 4, (control.Height - size.Height) / 2);
            }
        }
    }

    internal static class ControlExtensions
    {
        /// <summary>Sets the text (its callers run on the screen's thread: InstallService / RestartService are Invoked).</summary>
        internal static void SetText(this Control control, string text)
        {
            control.Text = text;
        }

        internal static string FullInformation(this Exception ex)
        {
            StringBuilder text = new StringBuilder(ex.Message);
            for (Exception inner = ex.InnerException; inner != null; inner = inner.InnerException)
            {
                text.Append(" ").Append(inner.Message);
            }
            return text.ToString();
        }
    }
}
