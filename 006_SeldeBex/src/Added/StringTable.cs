// Resources2.StringTable: the obfuscator's lost string table of Form1.Designer.cs (80 ids). Written for the build: each id
// returns the literal it stands for, inferred from its use (Name = the field's name, as the designer writes it; Text from the
// control's role; the ids are offsets in the lost blob, 2 * length + 4 apart, which the texts below fit).
using System.Collections.Generic;

namespace Resources2
{
    internal static class StringTable
    {
        private static readonly Dictionary<int, string> strings = new Dictionary<int, string>
        {
            { 3428, "tableLayoutPanel1" }, { 3466, "pnlLastFooter" }, { 3496, "btMainCancel" }, { 3524, "Close" },
            { 3538, "btnNext" }, { 3556, "Next" }, { 3568, "pnlHeader" }, { 3590, "rbScope" }, { 3608, "Scope Configuration" },
            { 3650, "rbDatabase" }, { 3674, "Database Configuration" }, { 3722, "rbService" }, { 3744, "Service Configuration" },
            { 3790, "Microsoft Sans Serif" }, { 3834, "lblMainInfo" }, { 3860, "tcContainer" }, { 3886, "tpServiceControl" },
            { 3922, "Service Administration" }, { 3970, "tlpMain" }, { 3988, "lblHeader" }, { 4010, "Service Controller" },
            { 4050, "pnlContainer" }, { 4078, "lblInfo" }, { 4096, "pnlInstall" }, { 4120, "btnPortavailability" },
            { 4162, "Check Availability" }, { 4202, "rbDefualt" }, { 4224, "Use default port" }, { 4260, "tbServiceport" },
            { 4290, "lblIntallPortInfo" }, { 4328, "label2" }, { 4344, "rbManul" }, { 4362, "Use a custom port:" },
            { 4402, "btnStop" }, { 4420, "Stop" }, { 4432, "btnStart" }, { 4452, "Start" }, { 4466, "tbStatus" },
            { 4486, "tbDisplayName" }, { 4516, "tbServiceName" }, { 4546, "Microsoft Sans Serif" }, { 4590, "lblStatus" },
            { 4612, "Unknown" }, { 4630, "lblDisplayName" }, { 4662, "Self Service Password Manager" }, { 4724, "pnlAfterInstall" },
            { 4758, "btnInstalledPortAvailability" }, { 4818, "Check Availability" }, { 4858, "lblInstalledPortInfo" },
            { 4902, "label7" }, { 4918, "tbPort" }, { 4934, "label6" }, { 4950, "Port" }, { 4962, "label5" }, { 4978, "Status" },
            { 4994, "label3" }, { 5010, "Display Name" }, { 5038, "lblServiceName" }, { 5070, "SelfServiceManager" },
            { 5116, "label1" }, { 5132, "Service Name" }, { 5160, "pnlFooter" }, { 5182, "btnCancel" }, { 5204, "Cancel" },
            { 5220, "btnReStart" }, { 5244, "Restart" }, { 5262, "lblSliter" }, { 5284, " " }, { 5290, "Microsoft Sans Serif" },
            { 5334, "lblServiceInfo" }, { 5366, "The service is not installed. Choose its port and press Next." },
            { 5486, "tpScopeConfig" }, { 5516, "Scope Configuration" }, { 5558, "formNewScopeManagement1" },
            { 5608, "tbDBConfig" }, { 5632, "Database Configuration" }, { 5680, "Microsoft Sans Serif" },
            { 5724, "ucdbConfiguration1" }, { 5764, "Form1" }, { 5778, "Self Service Manager" },
        };

        internal static string GetString(int id)
        {
            string text;
            return strings.TryGetValue(id, out text) ? text : string.Empty;
        }
    }
}
