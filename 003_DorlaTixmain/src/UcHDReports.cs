#if OTHER_VERSION
using ValriRix.Common;
using GeneralLib.CommonMethods;
using ISSManager.ControlBase;
using ISSManager.CommonMethods;
using SydaVanUIAccess.XMLOperations;
#endif
using SelfServiceComman;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
#if OTHER_VERSION
using SydaVanUIAccess.ProcessReport;
using SydaVanUAccess.UAccessDataStore;
using ASNExportManagerLib;
#endif
using HelpDeskClient.Localization;
using System.Runtime.CompilerServices;
using ValriRix;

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
