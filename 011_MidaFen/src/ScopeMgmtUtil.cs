/*
 * Looks up configured management scopes and finds a domain controller that answers for each one,
 * remembering the winner per scope. GetConnectedDC and CheckScopeStatus both try the scope's
 * controllers in list order, binding over LDAP with the scope's credentials and stopping at the
 * first one whose RefreshCache succeeds. That controller is stored in the shared static dictionary
 * under the lowercased scope DN. GetConnectedDC answers from that dictionary when it can, whereas
 * CheckScopeStatus always probes again and reports each step through the optional progress
 * callback.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;

namespace GeneralLib
{
    public class ScopeMgmtUtil
    {
        #region Public Static Members

        /// <summary>
        /// Shared by all callers and keyed by lowercased scope DN; each successful probe overwrites
        /// the entry, and nothing here removes entries.
        /// </summary>
        public static Dictionary<string, string> ScopesWithConnectedDC = new Dictionary<string, string>();

        #endregion

        #region

        public static ScopeManagement GetScopeMgmtInstance(string scopeDn)
        {
            // Keys are compared in lowercase, so the caller's DN casing does not matter; an
            // unknown DN yields null rather than an exception.
            return DomainSettings.ConfiguredScopes.ContainsKey(scopeDn.ToLower()) ?
                                                DomainSettings.ConfiguredScopes[scopeDn.ToLower()] : null;
        }

        public static string GetConnectedDC (ScopeManagement scope, out string message)
        {
            string connDC = string.Empty;
            message = string.Empty;

            // A cached controller is returned without contacting it again, so it may no longer be
            // reachable.
            if (ScopesWithConnectedDC.ContainsKey(scope.Scope.ToLower()))
                connDC = ScopesWithConnectedDC[scope.Scope.ToLower()];
            else
                if (scope.DomainControllers.Count > 0)
                    foreach (string dcName in scope.DomainControllers)
                    {
                        try
                        {
                            if (!string.IsNullOrEmpty(dcName))
                            {
                                string ldsPath = string.Format("LDAP://{0}/{1}", dcName, scope.Scope);
                                DirectoryEntry ldsEntry = new DirectoryEntry(ldsPath, scope.Username, scope.Password);
                                using (ldsEntry)
                                {
                                    // RefreshCache forces the bind to the server; if it fails, it
                                    // throws and the loop moves on to the next controller.
                                    ldsEntry.RefreshCache();
                                    connDC = dcName;
                                    ScopesWithConnectedDC[scope.Scope.ToLower()] = dcName;
                                    break;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Only the latest failure message is kept, and it stays set even if a
                            // later controller succeeds; when none answers, the method returns an
                            // empty string.
                            message = ex.Message;
                        }
                    }

                return connDC;
        }

        public static bool CheckScopeStatus(ScopeManagement scope, ProgressDelegate progress, out string message)
        {
            bool bb = false;
            string connectedDC = string.Empty;
            
            if (progress != null)
                progress(string.Format("Establishing connectivity to Domain Controllers of Management Scope {0}.", scope.Scope));

            message = string.Empty;
            if (scope.DomainControllers.Count > 0)
            {
                foreach (string dcName in scope.DomainControllers)
                {
                    try
                    {
                        if (progress != null)
                            progress(string.Format("     -->> Establishing connectivity to Domain Controller {0} of Management Scope {1}.", dcName, scope.Scope));
                        
                        if (!string.IsNullOrEmpty(dcName))
                        {
                            string ldsPath = string.Format("LDAP://{0}/{1}", dcName, scope.Scope);
                            DirectoryEntry ldsEntry = new DirectoryEntry(ldsPath, scope.Username, scope.Password);
                            using (ldsEntry)
                            {
                                ldsEntry.RefreshCache();
                                connectedDC = dcName;
                                bb = true;
                                message = string.Format("Domain Controller {0} is reachable from MEN Server.", dcName);
                                ScopesWithConnectedDC[scope.Scope.ToLower()] = dcName;
                                break;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        message = string.Format("Domain Controller {0} is not reachable from MEN Server because of error ({1}).", dcName, ex.Message);
                    }
                }
            }
            else
            {
                // With no controllers configured, the method returns false and the final progress
                // line shows an empty controller name.
                message = "Please configure Domain Controller(s) for the selected Management Scope.";
            }

            if (progress != null)
                progress(string.Format("Connected Domain Controller of Management Scope: {0}.", connectedDC));

            return bb;
        }

        #endregion
    }
}
