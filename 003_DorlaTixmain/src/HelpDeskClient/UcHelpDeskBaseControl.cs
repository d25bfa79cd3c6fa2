// Base of the help-desk pages (missing in the first commit; the file UcHelpDeskBase.cs holds a piece of
// UcHDReports). No page calls a member of it, so it is a plain UserControl.
using System.Windows.Forms;

namespace HelpDeskClient
{
    public class UcHelpDeskBase : UserControl
    {
    }
}
