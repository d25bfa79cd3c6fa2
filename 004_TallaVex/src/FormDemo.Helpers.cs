/*
 * Helpers for the setup form: static wrappers cast object arguments to resume a control's layout
 * or compare two strings, three small classes each test a scope's DomainName against a stored
 * scope ignoring case, and a TabControl subclass intercepts one window message so its tab headers
 * are hidden at run time but still shown in the designer.
 */
using Microsoft.Win32;
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using Microsoft.Web.Administration;
using System.ServiceProcess;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;

namespace Setup
{
    using ValriRix;

    public partial class FormDemo : FormBase
    {

#pragma warning disable 1591 // Missing XML comment for publicly visible type or member
        /// <summary>
        /// Throws InvalidCastException when e is not a Control; m is passed on as performLayout.
        /// </summary>
        internal static void ResumeControlLayout2(object e,bool m)
        {
          ((Control)e).ResumeLayout(m);
        }
        /// <summary>
        /// A null e throws NullReferenceException, while a null m just yields false.
        /// </summary>
        internal static bool StringEqualsWith(object e,object m,StringComparison o)
        {
          return ((String)e).Equals((String)m,o);
        }

        /// <summary>
        /// localscopeMgmt must be assigned before MatchesDomain is called, or the call throws.
        /// </summary>
        private sealed class DomainScopeMatcher
        {
            public GeneralLib.ScopeManagement localscopeMgmt;

            public bool MatchesDomain(GeneralLib.ScopeManagement o)
            {
                // Invariant-culture, case-insensitive comparison, so "Corp.Local" matches
                // "corp.local"; a null o.DomainName throws.
                return DomainEquals(o.DomainName, localscopeMgmt.DomainName, StringComparison.InvariantCultureIgnoreCase);
            }

            internal static bool DomainEquals(object e, object m, StringComparison o)
            {
                return ((String)e).Equals((String)m, o);
            }
        }

        /// <summary>
        /// Applies the same rule as DomainScopeMatcher, including the need to set localscopeMgmt
        /// first.
        /// </summary>
        private sealed class DomainScopeComparer
        {
            public GeneralLib.ScopeManagement localscopeMgmt;

            public bool IsSameDomain(GeneralLib.ScopeManagement o)
            {
                return ComparerDomainEquals(o.DomainName, localscopeMgmt.DomainName, StringComparison.InvariantCultureIgnoreCase);
            }

            internal static bool ComparerDomainEquals(object e, object m, StringComparison o)
            {
                return ((String)e).Equals((String)m, o);
            }
        }

        /// <summary>
        /// Applies the same rule again, so all three classes must stay in step if the comparison
        /// changes.
        /// </summary>
        private sealed class DomainScopeFilter
        {
            public GeneralLib.ScopeManagement localscopeMgmt;

            public bool IsDomainMatch(GeneralLib.ScopeManagement o)
            {
                return FilterDomainEquals(o.DomainName, localscopeMgmt.DomainName, StringComparison.InvariantCultureIgnoreCase);
            }

            internal static bool FilterDomainEquals(object e, object m, StringComparison o)
            {
                return ((String)e).Equals((String)m, o);
            }
        }
#pragma warning restore 1591
    }

    class HLTabControl : TabControl
    {
        protected override void WndProc(ref Message m)
        {
	        // Listen for operating system messages.
	
	        switch (m.Msg) {
		        case 0x1328: // Hide the tab headers at run time
			        if (!IsDesignMode(this)) {
				        // Setting Result to 1 and returning without calling base skips the default
				        // handling of this message.
				        m.Result = ToIntPtr(1);
				        return;
			        }
			        // In the designer the message reaches the base handler, so tabs stay visible
			        // for editing.
			        base.WndProc(ref m);
			        break;
		
		        default:
			        // Call the base class's WndProc method to actually handle the window message.
			        base.WndProc(ref m);
			        break;
	        }
        }
        #region Public Constructors
#pragma warning disable 1591 // Missing XML comment for publicly visible type or member
        public HLTabControl()
        {
        }
#pragma warning restore 1591
        #endregion Public Constructors
        #region Helpers
#pragma warning disable 1591 // Missing XML comment for publicly visible type or member
        /// <summary>
        /// Casts e to HLTabControl, so any other object throws.
        /// </summary>
        internal static bool IsDesignMode(object e)
        {
          return ((HLTabControl)e).DesignMode;
        }
        internal static IntPtr ToIntPtr(int e)
        {
          return (IntPtr)e;
        }
#pragma warning restore 1591
        #endregion Helpers
    }
}
