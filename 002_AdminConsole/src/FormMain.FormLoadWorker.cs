using System.ComponentModel;
using System.Windows.Forms;
using ValriRix;
using GeneralLib;
using System.Reflection;

namespace AdminConsole
{
    public partial class FormMain : FormBase
    {
		/// <summary>
        /// Handles the DoWork event of the backgroundWorkerFormLoad control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The 
        /// <see cref="System.ComponentModel.DoWorkEventArgs"/> 
        /// instance containing the event data.</param>
        private void backgroundWorkerFormLoad_DoWork(object sender, 
			DoWorkEventArgs e)
        {

			// DoWork runs off the UI thread, so BeginInvoke posts ScopeChanges to the form's
			// thread without waiting; the worker may complete before it runs.
			this.BeginInvoke(new MethodInvoker(() => ScopeChanges(e.Argument)));
        }
	}
}
