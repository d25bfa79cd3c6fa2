using ValriRix.Common;
using GeneralLib.CommonMethods;
using ISSManager.ControlBase;
using ISSManager.CommonMethods;
using SydaVanUIAccess.XMLOperations;
using SelfServiceComman;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SydaVanUIAccess.ProcessReport;
using SydaVanUAccess.UAccessDataStore;
using ASNExportManagerLib;
using HelpDeskClient.Localization;
using System.Runtime.CompilerServices;

namespace HelpDeskClient
{
    public partial class UcHDReports : UcHelpDeskBase
    {
        List<ToolStripItem> dynamicControl = new List<ToolStripItem>();  

        
        /// <summary>
        /// HelpDesk name for the current view.
        /// </summary>
        string helpDeskName;

        FormProgress formProgress = null;

        /// <summary>
        /// Selected action from the status chart.
        /// </summary>
        SSActions selectedAction;

        /// <summary>
        /// Selected status from the status chart.
        /// </summary>
        SSStatus selectedStatus;

        SelfServiceComman.Features selectedFeature;
    }
}
