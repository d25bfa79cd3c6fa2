/*
 * Answers authorization questions against Active Directory: whether an account name resolves,
 * whether a user can bind with a password, whether a user sits in a help desk or among the domain
 * admins, whether a user has self service, and whether a user or help desk is covered by a
 * configured help desk role. Every method builds its own LDAP connection from a ScopeManagement
 * (an optional connected DC, the scope, and optional bind credentials). Help desk settings come
 * from AccountManagement.Load per scope as a dictionary whose keys and values are ';'-joined
 * object GUIDs. Those GUIDs are turned into distinguished names and intersected with a user's
 * "occurrences": its DN, GUID text, parent containers and group DNs. Failures mostly end up in the
 * out message with an empty or false result instead of an exception.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Linq;
using System.Security.Principal;
using System.Text;
using ADLibrary;
using GeneralLib;
using GeneralLib.ADUtil;
using SelfServiceComman;

namespace SydaVan
{
    /// <summary>
    /// Static helpers only; no state is kept between calls apart from what AccountManagement.Load
    /// supplies for each scope.
    /// </summary>
    public class AuthorizationManager
    {
        public static AccountManagement accountManagement = new AccountManagement();

        /// <summary>
        /// Checks whether the user exists in the given scope
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="scopeManagement"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        public static bool IsValidUser(string userName, ScopeManagement scopeManagement, out string message)
        {
            // Reports true once an object of class user matches the name in the scope; a false
            // result with an empty message means the search ran but found nothing.
            bool userFound = false;
            string connectedDC, ldapUrl;
            message = String.Empty;
            // The message from GetConnectedDC stays in the out parameter unless the search below
            // throws and replaces it.
            connectedDC = ADCommonMethods.GetConnectedDC(scopeManagement, out message);
            ldapUrl = "LDAP://" + (String.IsNullOrEmpty(connectedDC) ? string.Empty : connectedDC + "/") + scopeManagement.Scope;
            try
            {
                // With no stored password the bind uses the process's default credentials;
                // otherwise it uses the scope's service account.
                using (DirectoryEntry searchRoot = string.IsNullOrEmpty(scopeManagement.Password) ? new DirectoryEntry(ldapUrl) : new DirectoryEntry(ldapUrl, scopeManagement.Username, scopeManagement.Password))
                {
                    DirectorySearcher searcher = new DirectorySearcher(searchRoot);
                    searcher.Filter = string.Format("(&(objectClass=user)(anr={0}))", EscapeLdapFilterValue(userName.Split('\\').Last().Split('@')[0]));
                    SearchResult objSR = searcher.FindOne();
                    Guid gid;
                    if (objSR != null)
                    {
                        // gid = new Guid(objSR.Properties["objectguid"][0] as byte[]); (unused; Mono gives the GUID as a string)
                        // gid.ToString();
                        userFound = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Bind or search failures, such as an unreachable DC or rejected credentials, come
                // back as false plus the exception text.
                message = ex.Message;
            }
            return userFound;
        }

        /// <summary>
        /// Checks whether the user is a help desk member or a domain admin in the given scope
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="scopeManagement"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        public static bool IsValidHelpDesk(string userName, ScopeManagement scopeManagement, out string message)
        {
            // True when the user, or one of its groups, is a configured help desk account or a
            // domain admin. The user must first pass IsValidUser in the same scope.
            bool isValidHD = false;
            AccountManagement acm;
            List<string> userAccInArray;
            List<string> userOccurances;
            message = string.Empty;
            if (IsValidUser(userName, scopeManagement, out message))
            {
                acm = (AccountManagement)AccountManagement.Load(scopeManagement.Scope);
                // allowDirectMembersToAccessHD set to true uses only the memberOf values. Set to
                // false, it expands the token groups, which include nested memberships. Either way
                // the user's own DN is part of the list.
                userOccurances = GetPossibleHelpDeskOccurances(userName.Split('\\').Last().Split('@')[0], scopeManagement, acm.hdMgrObj.allowDirectMembersToAccessHD);
                userAccInArray = new List<string>();
                // Each dictionary key may hold several help desk GUIDs joined by ';', so all keys
                // are flattened into a single list before they are resolved.
                foreach (string userAcc1 in acm.hdMgrObj.helpdeskRolesDic.Keys.ToList<string>())
                {
                    userAccInArray.AddRange(userAcc1.Split(';'));
                }
                // Keeps only the resolved DNs, so GUIDs that do not resolve drop out of the
                // comparison.
                userAccInArray = ADCommonMethods.GetDNFromObjectGuid(userAccInArray, scopeManagement.Scope).Values.ToList<string>();
                // Domain admins are added by DN, which lets them pass as help desk users even when
                // no help desk lists them. The out message now holds GetDomainAdmins' result.
                userAccInArray.AddRange(GetDomainAdmins(scopeManagement, out message).Keys.ToList<string>());
                // One shared entry between the user's DN or group DNs and the help desk or admin
                // DNs is enough.
                isValidHD = userAccInArray.Intersect(userOccurances, new ExtendedStringComparer(false)).Count() > 0;
                if (!isValidHD)
                {
                    message = "The user is not a member of any help desk.";
                }
                return isValidHD;
            }
            // Reached only when IsValidUser failed, and this text replaces that method's message.
            message = "Role management is not defined.";
            return isValidHD;
        }

        /// <summary>
        /// Returns members (including username associated) of the group searched
        /// </summary>
        /// <param name="NameOfObject"></param>
        /// <param name="scopeManagement"></param>
        /// <param name="includeCurrentObj"></param>
        /// <param name="message"></param>
        private static List<string> GetNestedMemberShip(object NameOfObject, object scopeManagement, bool includeCurrentObj, out string message)
        {
            // Resolves a name to the object's DN (optional) plus the DN of every group found in
            // its tokenGroups. Because tokenGroups is computed by the server, the list includes
            // groups reached through nesting.
            List<string> users = new List<string>();
            string connectedDC = ADCommonMethods.GetConnectedDC((ScopeManagement)scopeManagement, out message);
            string ldapUrl = string.Format("LDAP://{0}{1}", (String.IsNullOrEmpty(connectedDC) ? string.Empty : connectedDC + "/"), ((ScopeManagement)scopeManagement).Scope);
            try
            {
                // The search root is reused for every SID lookup below, so the same credentials
                // apply to each of them.
                DirectoryEntry searchRoot = string.IsNullOrEmpty(((ScopeManagement)scopeManagement).Password) ? new DirectoryEntry(ldapUrl) : new DirectoryEntry(ldapUrl, ((ScopeManagement)scopeManagement).Username, ((ScopeManagement)scopeManagement).Password);
                // A leading '=' in an anr value requests an exact match rather than a prefix
                // match. Only objectSID and distinguishedName are loaded.
                DirectorySearcher searcher = new DirectorySearcher(searchRoot, "(&(objectClass=*)(anr==" + EscapeLdapFilterValue((string)NameOfObject) + "))", new string[] { "objectSID", "distinguishedName" });
                SearchResult objSR;
                objSR = searcher.FindOne();
                if (objSR != null)
                {
                    if (includeCurrentObj)
                    {
                        users.Add(LDAPUtil.GetPropertyValue(objSR, "distinguishedName").ToString());
                    }
                    DirectoryEntry objSRDirectoryEntry = objSR.GetDirectoryEntry();
                    // tokenGroups is a constructed attribute: it is present only after it is
                    // explicitly requested through RefreshCache and is absent from the normal
                    // property load.
                    objSRDirectoryEntry.RefreshCache(new string[] { "tokenGroups" });
                    // Each value is a binary SID, so one extra directory search runs per group. A
                    // user in 20 groups costs 21 searches.
                    foreach (byte[] userAcc in objSRDirectoryEntry.Properties["tokenGroups"])
                    {
                        SecurityIdentifier si = new SecurityIdentifier(userAcc, 0);
                        DirectorySearcher subSearcher = new DirectorySearcher(searchRoot, "(objectSid=" + si.Value + ")", new string[] { "distinguishedName" });
                        SearchResult subObjSR = subSearcher.FindOne();
                        // SIDs that do not resolve under the search root, for example groups from
                        // another domain, are skipped silently.
                        if (subObjSR != null)
                        {
                            users.Add((string)subObjSR.Properties["distinguishedName"][0]);
                        }
                    }
                }
                else
                {
                    // A name that matches nothing returns an empty list along with this message.
                    // It does not throw.
                    message = "No SearchRusult found";
                }
            }
            catch (Exception ex)
            {
                message = ex.Message;
            }
            return users;
        }

        /// <summary>
        /// Returns members (including username associated) of the group searched
        /// </summary>
        /// <param name="NameOfObject"></param>
        /// <param name="scopeManagement"></param>
        /// <param name="includeCurrentObj"></param>
        /// <param name="message"></param>
        private static List<string> GetDirectMemberShip(object NameOfObject, object scopeManagement, bool includeCurrentObj, out string message)
        {
            // Same contract as GetNestedMemberShip, but it reads only the object's memberOf
            // values. Groups reached only through nesting are therefore absent.
            List<string> users = new List<string>();
            string connectedDC = ADCommonMethods.GetConnectedDC((ScopeManagement)scopeManagement, out message);
            string ldapUrl = string.Format("LDAP://{0}{1}", (String.IsNullOrEmpty(connectedDC) ? string.Empty : connectedDC + "/"), ((ScopeManagement)scopeManagement).Scope);
            try
            {
                DirectoryEntry searchRoot = string.IsNullOrEmpty(((ScopeManagement)scopeManagement).Password) ? new DirectoryEntry(ldapUrl) : new DirectoryEntry(ldapUrl, ((ScopeManagement)scopeManagement).Username, ((ScopeManagement)scopeManagement).Password);
                DirectorySearcher searcher = new DirectorySearcher(searchRoot, "(&(objectClass=*)(anr==" + EscapeLdapFilterValue((string)NameOfObject) + "))", new string[] { "objectClass", "memberOf", "distinguishedName" });
                SearchResult objSR;
                objSR = searcher.FindOne();
                if (objSR != null)
                {
                    if (includeCurrentObj)
                    {
                        users.Add(LDAPUtil.GetPropertyValue(objSR, "distinguishedName").ToString());
                    }
                    // The memberOf value is turned into text and split on ';' into separate group
                    // DNs.
                    users.AddRange(LDAPUtil.GetPropertyValue(objSR, "memberOf").ToString().Split(';'));
                }
                else
                {
                    message = "No SearchRusult found";
                }
            }
            catch (Exception ex)
            {
                message = ex.Message;
            }
            return users;
        }

        /// <summary>
        /// Returns valid members of all the helpdesk if assigned if the helpdesk has the role to provision the users passed
        /// </summary>
        /// <param name="helpdesk"></param>
        /// <param name="requestMembers"></param>
        /// <returns>valid members</returns>
        public static List<string> ValidRequestMembers(string helpdesk, List<string> requestMembers, ScopeManagement scopeManagement, out string message)
        {
            // Returns those requested members that fall under a role assigned to the named help
            // desk. A member matches when it equals the role name, ignoring case, or when its
            // sAMAccountName is a direct member of the role group.
            List<string> validMembers = new List<string>();
            message = string.Empty;
            string keyOfThisHelpDeskr = string.Empty;
            // This local hides the static field of the same name for the whole method.
            AccountManagement accountManagement = (AccountManagement)AccountManagement.Load(scopeManagement.Scope);
            foreach (string res in accountManagement.hdMgrObj.helpdeskRolesDic.Keys)
            {
                // Keys can list several help desks joined by ';'. The help desk name must equal
                // one of those parts exactly, including case.
                if (res.Split(';').ToList().Contains(helpdesk))
                {
                    keyOfThisHelpDeskr = res;
                }
                // Once keyOfThisHelpDeskr has been set, this block runs on every remaining pass
                // through the outer loop.
                if (!string.IsNullOrEmpty(keyOfThisHelpDeskr))
                {
                    string rolesassigned = accountManagement.hdMgrObj.helpdeskRolesDic[keyOfThisHelpDeskr];
                    // Roles are ';'-joined as well. Each role is tested against every requested
                    // member, so a member that matches several roles is added once per match.
                    foreach (string singleR in rolesassigned.Split(';'))
                    {
                        foreach (string newMem in requestMembers)
                        {
                            // The two tests together amount to a case-insensitive equality. The
                            // fallback runs a fresh directory-wide scan in GetAllMembers for each
                            // role and member pair that fails that test, and each scan overwrites
                            // the out message.
                            if (singleR.Equals(newMem, StringComparison.InvariantCulture) || singleR.ToLower().Equals(newMem.ToLower()))
                            {
                                validMembers.Add(newMem);
                            }
                            else if (GetAllMembers(singleR, scopeManagement, out message).Contains(newMem, StringComparer.InvariantCultureIgnoreCase))
                            {
                                validMembers.Add(newMem);
                            }
                        }
                    }
                }
            }
            return validMembers;
        }

        /// <summary>
        /// Returns all the users associated with the group
        /// </summary>
        /// <param name="groupName"></param>
        /// <returns>All the users in the string list</returns>
        private static List<string> GetAllMembers(object groupName, object scopeManagement, out string message)
        {
            // Lists the sAMAccountNames of users whose memberOf directly names the group. When
            // GetDirectoryEntry returns null, the result is an empty list.
            List<string> memberNames = new List<string>();
            DirectoryEntry deFromMethod = ADCommonMethods.GetDirectoryEntry((ScopeManagement)scopeManagement, out message);
            if (deFromMethod != null)
            {
                DirectorySearcher searcher = new DirectorySearcher(deFromMethod);
                // Every user that has any group membership is fetched, and the group filtering
                // happens in memory below.
                string filter = "(&(objectClass=user)(memberOf=*))";
                searcher.Filter = filter;
                searcher.PropertiesToLoad.Add("samaccountname");
                searcher.PropertiesToLoad.Add("memberof");
                try
                {
                    // FindAll can page through many results, so this single call can be costly on
                    // large directories.
                    SearchResultCollection result = searcher.FindAll();
                    foreach (SearchResult rs in result)
                    {
                        foreach (string directGroup in rs.Properties["memberOf"])
                        {
                            string group = (string)groupName;
                            // groupName may be a full DN or a bare CN. For example, "Sales"
                            // matches "CN=Sales,OU=Groups,DC=x,DC=com" through the "CN=Sales,"
                            // prefix, and both comparisons ignore case.
                            if ((directGroup.Equals(group, StringComparison.OrdinalIgnoreCase) || directGroup.StartsWith("CN=" + group + ",", StringComparison.OrdinalIgnoreCase))
                                && !memberNames.Contains(rs.Properties["samaccountname"][0].ToString()))
                            {
                                // The Contains check above keeps a user listed only once, even
                                // when several of its memberOf values match.
                                memberNames.Add(rs.Properties["samaccountname"][0].ToString());
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    message = ex.Message;
                }
            }
            return memberNames;
        }

        #region helpdeskfrom portal
        /// <summary>
        /// Valid whether the user has self service
        /// </summary>
        /// <param name="username"></param>
        /// <param name="scopeManagement"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        public static bool HasSelfService(string username, ScopeManagement scopeManagement, out string message)
        {
            List<string> parents;
            List<string> converteSSValues;
            try
            {
                message = string.Empty;
                AccountManagement.Load(scopeManagement.Scope);
                // All parent containers are requested here (loadDirParent false), which widens the
                // match to every configured container above the user.
                parents = GetPossibleUserOccurances(username, scopeManagement, false, true);
                // Both sides are lower-cased, because Intersect below uses the default
                // case-sensitive comparer.
                parents = parents.ConvertAll(x => x.ToLower());
                AccountManagement accountManagement = (AccountManagement)AccountManagement.Load(scopeManagement.Scope);
                // The configured self service entries are GUIDs. The keys returned for them are
                // compared against the user's occurrences.
                converteSSValues = ADCommonMethods.GetobjectClassAndDNFromObjectGuid(accountManagement.ssSelfService.ListSelfService, scopeManagement.Scope).Keys.ToList().ConvertAll(x => x.ToLower());
                // Any single overlap grants self service. It can come from the user's DN, GUID
                // text or a parent container.
                return parents.Intersect(converteSSValues).Count() > 0;
            }
            catch (Exception ex)
            {
                // Any exception, including a failed load or search, yields false together with the
                // exception text.
                message = ex.Message;
            }
            return false;
        }

        /// <summary>
        /// Evaluate the requested user to has privilege on the given help desk 
        /// </summary>
        /// <param name="username"></param>
        /// <param name="scopeManagement"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        public static bool HasHelpDesk(string username, ScopeManagement scopeManagement, out string message)
        {
            bool containsRoles = false;
            AccountManagement acc;
            Dictionary<string, string> filtered;
            List<string> filterToHelpDesk;
            message = string.Empty;
            // Checks whether the user falls within the role side (the values) of any help desk
            // entry. It is used to decide whether some help desk may act on this user.
            acc = (AccountManagement)AccountManagement.Load(scopeManagement.Scope);
            // Keys and values are converted from GUID lists to DN lists. A GUID that does not
            // resolve throws from GetDnDicFromGuidDic, because nothing here catches it.
            filtered = GetDnDicFromGuidDic(acc.hdMgrObj.helpdeskRolesDic, scopeManagement);
            // The direct-parent-only flag is the inverse of allowAllChildToHDRequest, so allowing
            // all children pulls in every ancestor container.
            filterToHelpDesk = GetPossibleUserOccurances(username, scopeManagement, !acc.hdMgrObj.allowAllChildToHDRequest, acc.hdMgrObj.allowDirectMembersToHDRequest).ConvertAll(x => x.ToLower());
            foreach (KeyValuePair<string, string> getOccurance in filtered)
            {
                // Lower-cased to match the lower-cased occurrence list, because Intersect compares
                // case-sensitively.
                List<string> dicsplit = getOccurance.Value.Split(';').ToList().ConvertAll(x => x.ToLower());
                // The first entry with any overlap ends the search early; the order of the entries
                // does not affect the outcome.
                if (dicsplit.Intersect(filterToHelpDesk).Count() > 0)
                {
                    containsRoles = true;
                    return containsRoles;
                }
            }
            return containsRoles;
        }
        #endregion
        #region login
        /// <summary>
        /// Try to login given user and password in the scope provided
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <param name="scopeManagement"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        public static bool IsLogin(string userName, string password, ScopeManagement scopeManagement, out string message)
        {
            bool userFound = false;
            string connectedDC, ldapUrl;
            message = String.Empty;
            connectedDC = ADCommonMethods.GetConnectedDC(scopeManagement, out message);
            ldapUrl = "LDAP://" + (String.IsNullOrEmpty(connectedDC) ? string.Empty : connectedDC + "/") + scopeManagement.Scope;
            try
            {
                // a bare logon name binds as name@domain (Mono binds simply, where a bare name is refused; Windows binds securely)
                using (DirectoryEntry searchRoot = new DirectoryEntry(ldapUrl, userName.IndexOfAny(new[] { '\\', '@' }) < 0 ? userName + "@" + scopeManagement.DomainName : userName, password))
                {
                    DirectorySearcher searcher = new DirectorySearcher(searchRoot);
                    // This search runs with the user's own credentials. A wrong password makes the
                    // bind fail here, and the exception leads to false.
                    searcher.Filter = string.Format("(&(objectClass=user)(anr={0}))", EscapeLdapFilterValue(userName.Split('\\').Last().Split('@')[0]));
                    SearchResult objSR = searcher.FindOne();
                    if (objSR != null)
                    {
                        // Guid gid = new Guid(objSR.Properties["objectguid"][0] as byte[]); (unused; Mono gives the GUID as a string)
                        // gid.ToString();
                        userFound = true;
                    }
                }
            }
            catch (Exception ex)
            {
                message = ex.Message;
            }
            // True only when the bind succeeded and the user's own account was found under the
            // scope.
            return userFound;
        }
        #endregion
        #region portaladmin
        /// <summary>
        /// Get the permission of the user for a particular HD
        /// </summary>
        /// <param name="helpdeskName"></param>
        /// <param name="userName"></param>
        /// <param name="scopeMgmt"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        public static bool HavePermission(string helpdeskName, string userName, ScopeManagement scopeMgmt, out string message)
        {
            // True when a single dictionary entry lists the user, or one of its containers or
            // groups, among its roles and also lists the help desk among its keys. Both conditions
            // must hold for the same entry.
            bool hasPermission = false;
            message = string.Empty;
            AccountManagement acc = (AccountManagement)AccountManagement.Load(scopeMgmt.Scope);
            Dictionary<string, string> helpDesk = GetDnDicFromGuidDic(acc.hdMgrObj.helpdeskRolesDic, scopeMgmt);
            // The help desk name is reduced to its bare logon name. When allowAllChildToHDRequest
            // is true, only its direct memberOf groups count; otherwise the nested token groups
            // count.
            List<string> filterToHelpDesk = GetPossibleHelpDeskOccurances(helpdeskName.Split('\\').Last().Split('@')[0], scopeMgmt, acc.hdMgrObj.allowAllChildToHDRequest).ConvertAll(x => x.ToLower());
            List<string> filterToUser;
            // The user's occurrences are built the same way as in HasHelpDesk, so both checks
            // agree on the role side.
            filterToUser = GetPossibleUserOccurances(userName, scopeMgmt, !acc.hdMgrObj.allowAllChildToHDRequest, acc.hdMgrObj.allowDirectMembersToHDRequest).ConvertAll(x => x.ToLower());
            foreach (KeyValuePair<string, string> getOccurance in helpDesk)
            {
                List<string> dicsplit = getOccurance.Value.Split(';').ToList().ConvertAll(x => x.ToLower());
                List<string> dickeysplit = getOccurance.Key.Split(';').ToList().ConvertAll(x => x.ToLower());
                // Lower-casing both the key and the value parts keeps the case-sensitive Intersect
                // calls consistent with the lower-cased occurrence lists.
                if (dicsplit.Intersect(filterToUser).Count() > 0 && dickeysplit.Intersect(filterToHelpDesk).Count() > 0)
                {
                    hasPermission = true;
                    return hasPermission;
                }
            }
            return hasPermission;
        }
        #endregion
        #region Get dis name from guid
        /// <summary>
        /// convert dictionary of guids to dispaly name
        /// </summary>
        /// <param name="dicGuids"></param>
        /// <param name="scopeMgmt"></param>
        /// <returns></returns>
        public static Dictionary<string, string> GetDnDicFromGuidDic(Dictionary<string, string> dicGuids, ScopeManagement scopeMgmt)
        {
            // Resolves every GUID in a help desk dictionary to its DN while keeping the
            // dictionary's ';'-joined layout. Keys map to keys and values to values.
            List<string> userRequest = new List<string>();
            foreach (KeyValuePair<string, string> kvp in dicGuids)
            {
                // Union removes duplicates, so a GUID used by several entries is resolved once in
                // the single batch call below.
                userRequest = userRequest.Union(kvp.Key.Split(';')).ToList();
                userRequest = userRequest.Union(kvp.Value.Split(';')).ToList();
            }
            // Empty parts from a trailing ';' are included in the batch, but they are skipped when
            // the entries are rebuilt.
            Dictionary<string, string> convertedToDN = ADCommonMethods.GetDNFromObjectGuid(userRequest.ToList(), scopeMgmt.Scope);
            Dictionary<string, string> convertedDic = new Dictionary<string, string>();
            foreach (KeyValuePair<string, string> kvp in dicGuids)
            {
                List<string> keyCon = new List<string>();
                foreach (string key in kvp.Key.Split(';'))
                {
                    if (!string.IsNullOrWhiteSpace(key))
                    {
                        // Indexing the dictionary throws KeyNotFoundException for any GUID that
                        // GetDNFromObjectGuid did not return.
                        keyCon.Add(convertedToDN[key]);
                    }
                }
                List<string> valCon = new List<string>();
                foreach (string val in kvp.Value.Split(';'))
                {
                    if (!string.IsNullOrWhiteSpace(val))
                    {
                        valCon.Add(convertedToDN[val]);
                    }
                }
                // If two source keys resolve to the same DN string, the later entry overwrites the
                // earlier one.
                convertedDic[string.Join(";", keyCon.ToArray())] = string.Join(";", valCon.ToArray());
            }
            return convertedDic;
        }
        #endregion Get dis name from guid
        #region Evaluate String Occurances

        /// <summary>
        /// Get occurances (some throw group / some throw direct membership) for the given help desk
        /// </summary>
        /// <param name="helpDeskName"></param>
        /// <param name="scopeMgmt"></param>
        /// <param name="dirGroups"></param>
        /// <returns></returns>
        public static List<string> GetPossibleHelpDeskOccurances(string helpDeskName, ScopeManagement scopeMgmt, bool dirGroups)
        {
            string message = string.Empty;
            // The help desk's own DN is always included, because includeCurrentObj is true. Lookup
            // errors are dropped and an empty list is returned.
            List<string> parents = dirGroups ? GetDirectMemberShip(helpDeskName, scopeMgmt, true, out message) : GetNestedMemberShip(helpDeskName, scopeMgmt, true, out message);
            return parents;
        }

        /// <summary>
        /// Get occurance of the user based on the settings provided
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="scopeMgmt"></param>
        /// <param name="dirParentOnly"></param>
        /// <param name="dirGroups"></param>
        /// <returns></returns>
        public static List<string> GetPossibleUserOccurances(string userName, ScopeManagement scopeMgmt, bool dirParentOnly, bool dirGroups)
        {
            // Builds the set of strings a user can be matched by: its objectGuid text, its DN, and
            // its parent containers.
            List<string> parents;
            string userDn;
            parents = new List<string>();
            // Only the DN and the GUID are loaded for the user.
            var searchResult = ADCommonMethods.GetUserSearchResult(userName, scopeMgmt, new[] { "distinguishedName", "objectGuid" });
            userDn = LDAPUtil.GetPropertyValue(searchResult, "distinguishedName").ToString();
            // The GUID value is taken as text and split on ';'.
            parents = LDAPUtil.GetPropertyValue(searchResult, "objectGuid").ToString().Split(';').ToList();
            // Adds the DN only when it is not already present, ignoring case.
            if (!parents.Contains(userDn, StringComparer.InvariantCultureIgnoreCase))
            {
                parents.Add(userDn);
            }
            // Parent containers come back lower-cased, so the DN can appear twice, once in
            // original case and once lower-cased; callers lower-case everything afterwards.
            parents = parents.Union(GetParentContainers(userDn, dirParentOnly)).ToList();
            // Removes blank entries, such as those left when a property is empty.
            parents.RemoveAll(x => string.IsNullOrWhiteSpace(x));
            return parents;
        }

        /// <summary>
        /// Returns the parent containers of a given obj (group / user)
        /// </summary>
        /// <param name="objDn"></param>
        /// <param name="loadDirParent"></param>
        /// <returns></returns>
        public static List<string> GetParentContainers(string objDn, bool loadDirParent)
        {
            // Returns lower-cased DNs of the containers above an object. The whole OU-and-domain
            // tail always stays as one piece, so ancestor OUs are never listed on their own.
            List<string> parentContainers;
            List<string> pathParts;
            parentContainers = new List<string>();
            // Both values are -1 when there is no "ou=". They are equal when there is exactly one.
            int firstOu = objDn.ToLower().IndexOf("ou=");
            int lastOu = objDn.ToLower().LastIndexOf("ou=");
            // With no OU, a single OU, or a DN that starts with "ou=", the input DN is returned
            // unchanged and in its original case.
            if (firstOu > 0 && firstOu != lastOu)
            {
                string localPath = objDn.ToLower().Substring(0, firstOu);
                // For "CN=John,OU=Sales,OU=Corp,DC=x,DC=com", localPath is "cn=john," and
                // remotePath is "ou=sales,ou=corp,dc=x,dc=com".
                string remotePath = objDn.ToLower().Substring(firstOu, objDn.Length - firstOu);
                // RemoveEmptyEntries drops the empty part after localPath's trailing comma.
                pathParts = localPath.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();
                if (pathParts.Count > 0)
                {
                    pathParts.Add(remotePath);
                    // The bound i is fixed once: 1 gives just the immediate parent, and Count
                    // gives every suffix. For "cn=a,cn=g,ou=x,ou=y,dc=z", the direct mode gives
                    // "cn=g,ou=x,ou=y,dc=z", and the full mode also gives "ou=x,ou=y,dc=z".
                    for (int i = loadDirParent ? 1 : pathParts.Count, j = 0; j < i; j++)
                    {
                        pathParts.RemoveAt(0);
                        if (pathParts.Count > 0)
                        {
                            parentContainers.Add(string.Join(",", pathParts.ToArray()));
                        }
                    }
                }
            }
            else
            {
                parentContainers.Add(objDn);
            }
            return parentContainers;
        }
        #endregion
        /// <summary>
        /// Returns all the domain admins in the given dc
        /// </summary>
        /// <param name="scopeManagement"></param>
        /// <param name="message"></param>
        /// <returns>All the users in the string list</returns>
        public static Dictionary<string, string> GetDomainAdmins(ScopeManagement scopeManagement, out string message)
        {
            // Maps the DN to the sAMAccountName for every account that is a member of
            // Administrators, whether directly or through nested groups. Errors leave the
            // dictionary empty or partly filled and put their text in message.
            Dictionary<string, string> memberNames = new Dictionary<string, string>();
            try
            {
                string connDc = ADCommonMethods.GetConnectedDC(scopeManagement, out message);
                // The domain DN is derived from DomainName rather than from Scope, so the search
                // covers the whole domain.
                string ldapUrl = string.Format("LDAP://{0}/{1}", connDc, ADCommonMethods.GetScopeDnFromDomain(scopeManagement.DomainName, out message));
                DirectoryEntry searchRoot = string.IsNullOrEmpty(scopeManagement.Password) ? new DirectoryEntry(ldapUrl) : new DirectoryEntry(ldapUrl, scopeManagement.Username, scopeManagement.Password);
                string adminDn = GetAdminDn(searchRoot, out message);
                // The in-chain matching rule 1.2.840.113556.1.4.1941 makes the server resolve
                // nested memberships, so a member of a group inside Administrators also matches.
                string filter = string.Format("(&(samaccountname=*)(memberOf:1.2.840.113556.1.4.1941:={0}))", adminDn);
                DirectorySearcher mySearch = new DirectorySearcher(searchRoot, filter);
                SearchResultCollection result = mySearch.FindAll();
                foreach (SearchResult rs in result)
                {
                    // sAMAccountName is single-valued, so this normally runs once for each result,
                    // indexing distinguishedName in step.
                    for (int i = 0; rs.Properties["samaccountname"].Count > i; i++)
                    {
                        memberNames[rs.Properties["distinguishedName"][i].ToString()] = rs.Properties["samaccountname"][i].ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                // The message here holds the exception text. Otherwise it holds whatever
                // GetAdminDn last set.
                message = ex.Message;
            }
            return memberNames;
        }


        /// <summary>
        /// Returns the distinguished name of the administrator account
        /// </summary>
        /// <param name="entry"></param>
        /// <param name="message"></param>
        public static string GetAdminDn(DirectoryEntry entry, out string message)
        {
            // Looks up the object whose sAMAccountName is Administrators and returns its DN, or an
            // empty string on failure.
            string dn = string.Empty;
            try
            {
                message = string.Empty;
                // When nothing matches, FindOne returns null and the property access throws, which
                // the catch turns into an empty result.
                dn = (string)new DirectorySearcher(entry, "(&(samaccountname=Administrators))").FindOne().Properties["distinguishedname"][0];
            }
            catch (Exception ex)
            {
                // An empty DN flows on into GetDomainAdmins' filter, where it matches no member.
                message = ex.Message;
                return string.Empty;
            }
            return dn;
        }

        /// <summary>
        /// Escapes the characters that have a special meaning in an LDAP search filter
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeLdapFilterValue(string value)
        {
            // Null and empty input are returned as they are.
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            StringBuilder escaped = new StringBuilder();
            // Each filter-special character becomes a backslash and two hex digits, so "a*b(c)"
            // becomes "a\2ab\28c\29" and the value can no longer alter the filter's structure.
            foreach (char c in value)
            {
                switch (c)
                {
                    case '\\':
                        escaped.Append("\\5c");
                        break;
                    case '*':
                        escaped.Append("\\2a");
                        break;
                    case '(':
                        escaped.Append("\\28");
                        break;
                    case ')':
                        escaped.Append("\\29");
                        break;
                    case '\0':
                        escaped.Append("\\00");
                        break;
                    default:
                        escaped.Append(c);
                        break;
                }
            }
            return escaped.ToString();
        }
    }
}
