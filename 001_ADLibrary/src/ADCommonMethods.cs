using System;
using System.Collections.Generic;
using System.Data;
using System.DirectoryServices;
using System.DirectoryServices.ActiveDirectory;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Principal;
using GeneralLib;
using GeneralLib.ADUtil;
using GeneralLib.DesktopControls;
using SelfServiceComman;

namespace ADLibrary
{
    public class ADCommonMethods
    {
        /// <summary>
        /// Returns the lowercased attribute names of the schema class named by the lowercased
        /// ObjectType: mandatory ones first, then optional ones not already listed. The scope comes
        /// from SSCommonMethods.GetScopeMgmt, or from the local domain when that returns null. A
        /// NotImplementedException from the schema API hands the work to LoadSchemaClassAttributes.
        /// Any other exception returns the list filled so far, with the exception text in message.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<string> LoadSchemaAttributes(string scope, ObjectType type, out string message)
        {
            message = string.Empty;
            var attributes = new List<string>();
            try
            {
                // If both sources give null, the next lines throw a NullReferenceException, and
                // the general catch reports it through message with an empty list.
                var scopeMgmt = SSCommonMethods.GetScopeMgmt(scope) ?? GetLocalScopeManagement();
                var sessionedDc = GetConnectedDC(scopeMgmt, out message);
                var ad = string.IsNullOrEmpty(scopeMgmt.Password) ?
                    ActiveDirectorySchema.GetCurrentSchema() :
                     ActiveDirectorySchema.GetSchema(new DirectoryContext(DirectoryContextType.DirectoryServer,
                                            sessionedDc, scopeMgmt.DomainName + "\\" + scopeMgmt.Username, scopeMgmt.Password));

                // The enum name is lowercased to form the class name, so ObjectType user looks up
                // "user". If FindClass finds no such class it throws, and the catch below reports
                // that.
                var c = ad.FindClass(type.ToString().ToLower());
                foreach (var prop in c.MandatoryProperties)
                {
                    attributes.Add(prop.ToString().ToLower());
                }
                // Both sides of the Contains check are lowercased, so its case-sensitive
                // comparison still drops an optional attribute that is already in the list as
                // mandatory.
                foreach (var prop in c.OptionalProperties)
                {
                    if (!attributes.Contains(prop.ToString().ToLower()))
                    {
                        attributes.Add(prop.ToString().ToLower());
                    }
                }

            }
            catch (NotImplementedException)
            {
                // Mono implements no System.DirectoryServices.ActiveDirectory: the same lists are read from the schema partition
                attributes = LoadSchemaClassAttributes(SSCommonMethods.GetScopeMgmt(scope) ?? GetLocalScopeManagement(), type.ToString().ToLower(), out message);
            }
            catch (Exception e)
            {
                message = e.Message;
            }
            return attributes;
        }

        /// <summary>
        /// Mandatory, then optional attributes of a schema class, with those of its super and auxiliary classes
        /// (what ActiveDirectorySchemaClass.MandatoryProperties / OptionalProperties give), by LDAP searches of the schema.
        /// </summary>
        private static List<string> LoadSchemaClassAttributes(ScopeManagement scopeMgmt, string className, out string message)
        {
            // Two separate lists keep every mandatory name ahead of every optional one in the
            // result, whatever order the classes are visited in.
            var mandatory = new List<string>();
            var optional = new List<string>();
            try
            {
                // The message from the DC probe stays only if the walk fails, because a successful
                // run clears it further down.
                var dc = GetConnectedDC(scopeMgmt, out message);
                using (var root = string.IsNullOrEmpty(scopeMgmt.Password) ? new DirectoryEntry(string.Format("LDAP://{0}/{1}", dc, scopeMgmt.Scope)) : new DirectoryEntry(string.Format("LDAP://{0}/{1}", dc, scopeMgmt.Scope), scopeMgmt.Username, scopeMgmt.Password))
                {
                    // every objectCategory value is a DN in the schema partition
                    var category = root.Properties["objectCategory"].Value.ToString();
                    // Drops the first RDN of the root's objectCategory DN to reach the container
                    // that holds all class definitions. For example,
                    // "CN=Domain-DNS,CN=Schema,CN=Configuration,DC=corp,DC=com" becomes
                    // "CN=Schema,CN=Configuration,DC=corp,DC=com".
                    var schemaPath = string.Format("LDAP://{0}/{1}", dc, category.Substring(category.IndexOf(',') + 1));
                    using (var schema = string.IsNullOrEmpty(scopeMgmt.Password) ? new DirectoryEntry(schemaPath) : new DirectoryEntry(schemaPath, scopeMgmt.Username, scopeMgmt.Password))
                    {
                        // Breadth-first walk over class names. It starts with the requested class,
                        // and each class found adds its subClassOf and auxiliary class names to
                        // the queue, so attributes inherited from superclasses and auxiliaries
                        // accumulate.
                        var pending = new Queue<string>(new[] { className });
                        var seen = new List<string>();
                        while (pending.Count > 0)
                        {
                            var name = pending.Dequeue().ToLower();
                            // Each class is searched only once. This also stops the walk at a
                            // class that names itself, or an already visited class, as its
                            // superclass.
                            if (seen.Contains(name)) continue;
                            seen.Add(name);
                            using (var search = new DirectorySearcher(schema, "(&(objectClass=classSchema)(lDAPDisplayName=" + EscapeLdapFilterValue(name) + "))"))
                            {
                                var result = search.FindOne();
                                // A single missing class, even a queued superclass, ends the whole
                                // walk. The outer catch then returns what was gathered so far and
                                // puts the exception text in message.
                                if (result == null) throw new ArgumentException(string.Format("Class {0} not found in the schema.", name));
                                // The names are lowercase because that is how SearchResult
                                // property keys are spelled. The suffix test below routes
                                // "mustcontain" and "systemmustcontain" to the mandatory list,
                                // routes the two "maycontain" names to the optional list, and
                                // sends the class-reference attributes to the queue.
                                foreach (string attr in new[] { "mustcontain", "systemmustcontain", "maycontain", "systemmaycontain", "subclassof", "auxiliaryclass", "systemauxiliaryclass" })
                                {
                                    if (result.Properties[attr] == null) continue;
                                    foreach (var value in result.Properties[attr])
                                    {
                                        // For example, "systemmaycontain" selects the optional
                                        // list, while "subclassof" gives null, so its value is
                                        // queued as another class to visit.
                                        var target = attr.EndsWith("mustcontain") ? mandatory : attr.EndsWith("maycontain") ? optional : null;
                                        if (target == null) pending.Enqueue(value.ToString());
                                        else if (!target.Contains(value.ToString(), StringComparer.OrdinalIgnoreCase)) target.Add(value.ToString()); // as lDAPDisplayName spells it
                                    }
                                }
                            }
                        }
                    }
                }
                // Clears any text left by an earlier failed DC probe once the schema walk has
                // succeeded.
                message = string.Empty;
            }
            catch (Exception e)
            {
                message = e.Message;
            }
            // Optional names that also appear as mandatory (compared case-insensitively) are
            // removed. Mandatory [cn, objectClass] with optional [cn, description] gives [cn,
            // objectClass, description].
            return mandatory.Concat(optional.Where(x => !mandatory.Contains(x, StringComparer.OrdinalIgnoreCase))).ToList();
        }

        /// <summary>
        /// Caches GetObjectsCount results, keyed by the distinguishedName of the bound scope root.
        /// The key does not include the object type, so the first count stored for a root is what
        /// later calls for that root return, whatever type they ask for.
        /// </summary>
        private static Dictionary<string, int> totalUsersCount = new Dictionary<string, int>();

        /// <summary>
        /// This dictionary contains Scopes with connected DC.
        /// </summary>
        public static Dictionary<string, string> ScopesWithConnectedDC = new Dictionary<string, string>();

        /// <summary>
        /// Returns the cached DC for the lowercased scope DN. Otherwise it tries each configured DC
        /// in list order, binding to the scope root and forcing a fetch with RefreshCache; the
        /// first DC that answers is cached and returned. It returns an empty string when no DC is
        /// listed or none responds, with message holding the last failure. A cached DC is returned
        /// without being probed again.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetConnectedDC(ScopeManagement scope, out string message)
        {
                string returnValue;
                message = string.Empty;
                // The lowercase key makes "DC=Corp,DC=com" and "dc=corp,dc=com" share one cache
                // entry.
                if (ScopesWithConnectedDC.ContainsKey(scope.Scope.ToLower()))
                {
                    returnValue = ScopesWithConnectedDC[scope.Scope.ToLower()];
                }
                else
                {
                    if (scope.DomainControllers.Count <= 0)
                    {
                        returnValue = string.Empty;
                        return returnValue;
                    }
                    foreach (var dc in scope.DomainControllers)
                    {
                        try
                        {
                            // Blank entries are skipped without changing message, so a list of
                            // only blanks returns an empty string with an empty message.
                            if (string.IsNullOrEmpty(dc)) continue;
                            var ldapPath = string.Format("LDAP://{0}/{1}", dc, scope.Scope);
                            using (DirectoryEntry rootEntry = string.IsNullOrEmpty(scope.Password) ? new DirectoryEntry(ldapPath) : new DirectoryEntry(ldapPath, scope.Username, scope.Password))
                            {
                                // get native object to force recieving exception if dc is not responding
                                rootEntry.RefreshCache();
                                returnValue = dc;
                                // CheckScopeStatus writes the same key, so whichever method last
                                // finds a live DC decides what later calls use.
                                ScopesWithConnectedDC[scope.Scope.ToLower()] = dc;
                                return returnValue;
                            }
                        }
                        catch (Exception exc)
                        {
                            // Each failure overwrites the previous one, so only the text of the
                            // last DC tried survives.
                            message = exc.Message;
                        }
                    }
                    // A complete failure is not cached, so the next call probes every DC again.
                    returnValue = string.Empty;
                }
                return returnValue;
        }

        /// <summary>
        /// Probes the scope's DCs in list order like GetConnectedDC, but it never reads the cache.
        /// Each call starts from the first DC and overwrites the cached entry with the first one
        /// that answers. The optional progress callback is told before probing, before each DC and
        /// at the end, where it receives the connected DC name or an empty one. Returns true only
        /// after a successful RefreshCache.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool CheckScopeStatus(ScopeManagement scope, ProgressDelegate progress, out string message)
        {
            bool status = false;
            var dcName = string.Empty;
            message = string.Empty;
            if (progress != null)
                progress(string.Format("Connecting to scope {0}....", scope.Scope));
            if (scope.DomainControllers.Count > 0)
            {
                foreach (string dc in scope.DomainControllers)
                {
                    try
                    {
                        // The progress text is sent before the blank-name check, so a blank entry
                        // still produces a "Browsing" message.
                        if (progress != null)
                            progress(string.Format("Browsing for security provider {0} in scope {1}....", dc, scope.Scope));

                        if (string.IsNullOrEmpty(dc)) continue;
                        var ldapPath = string.Format("LDAP://{0}/{1}", dc, scope.Scope);

                        using (DirectoryEntry rootEntry = string.IsNullOrEmpty(scope.Password) ? new DirectoryEntry(ldapPath) : new DirectoryEntry(ldapPath, scope.Username, scope.Password))
                        {
                            // get native object to force recieving exception if dc is not responding
                            rootEntry.RefreshCache();
                            dcName = dc;
                            ScopesWithConnectedDC[scope.Scope.ToLower()] = dc;
                            status = true;
                            message = string.Format("Connected to Dc {0}", dc);
                            // Stops at the first DC that answers, so later DCs are never contacted
                            // and message keeps the success text.
                            break;
                        }
                    }
                    catch (Exception exc)
                    {
                        message = exc.Message;
                    }
                }
            }
            else
            {
                // With no DCs configured the method returns false without binding anything,
                // although progress still reports an empty connected DC.
                message = "No Dc specified!";
            }
            if (progress != null)
                progress(string.Format("Connected Dc: {0}", dcName));
            return status;
        }

        /// <summary>
        /// Returns true when the process can find its current domain and read the name of that
        /// domain's root object. Reading the property forces a bind, so a machine outside a domain
        /// or an unreachable domain ends in the catch and gives false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool CheckIsCurrentDomain()
        {
            bool currentDomain;
            try
            {
                Domain.GetCurrentDomain().GetDirectoryEntry().Properties["name"][0].ToString();
                currentDomain = true;
            }
            catch
            {
                currentDomain = false;
            }
            return currentDomain;
        }

        /// <summary>
        /// Same reachability check as the parameterless overload, plus a case-insensitive
        /// comparison of the current domain's DNS name with domain. A domain that is reachable but
        /// differently named gives false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool CheckIsCurrentDomain(string domain)
        {
            bool currentDomain;
            try
            {
                Domain.GetCurrentDomain().GetDirectoryEntry().Properties["name"][0].ToString();
                if (Domain.GetCurrentDomain().Name.Equals(domain,StringComparison.InvariantCultureIgnoreCase))
                    currentDomain = true;
                else
                    currentDomain = false;
            }
            catch
            {
                currentDomain = false;
            }
            return currentDomain;
        }

        /// <summary>
        /// Builds a ScopeManagement for the machine's own domain: the DNS name as DomainName and
        /// ScopeName, the current Windows user name, Scope from the root object's "name" property,
        /// and every domain controller name in enumeration order. No password is set, so callers
        /// bind with the process credentials. Any failure returns null, which the lookup methods
        /// below check for.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ScopeManagement GetLocalScopeManagement()
        {
            ScopeManagement scope = null;
            try
            {
                scope = new ScopeManagement();
                scope.DomainName = Domain.GetCurrentDomain().Name;
                scope.ScopeName = scope.DomainName;
                scope.Username = System.Environment.UserName;
                scope.Scope = Domain.GetCurrentDomain().GetDirectoryEntry().Properties["name"][0].ToString();
                foreach (DomainController item in Domain.GetCurrentDomain().DomainControllers)
                {
                    scope.DomainControllers.Add(item.Name);
                }
            }
            catch
            {
                scope = null;
            }
            return scope;
        }

        /// <summary>
        /// To return this framework specific DirectoryEntry object, Used in UserProviders.BrowsingEntry
        /// </summary>
        /// <param name="scopeManagement"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DirectoryEntry GetDirectoryEntry(ScopeManagement scopeManagement, out string message)
        {
            // The returned entry is not bound yet, so an unreachable server shows up when the
            // caller first uses it, not in this catch. The caller owns the entry and disposes it.
            message = string.Empty;
            try
            {
                // message carries any DC-probe failure text out unchanged, even though an entry is
                // still returned.
                var conn = string.Format("LDAP://{0}/{1}", GetConnectedDC(scopeManagement, out message), scopeManagement.Scope);

                return string.IsNullOrEmpty(scopeManagement.Password) ? new DirectoryEntry(conn) : new DirectoryEntry(conn,scopeManagement.Username,scopeManagement.Password);    
            }
            catch (Exception ex)
            {
                message = ex.Message;
                return null;
            }
        }



        /// <summary>
        /// Loads attrubutes specific to specifie user
        /// </summary>
        /// <param name="username"></param>
        /// <param name="scopeDn"></param>
        /// <param name="temp"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ADPropertiesTemplate LoadTemplateWithValues(string username, string scopeDn, ADPropertiesTemplate temp, out string message)
        {
            // The scope is found by lowercased DN, falling back to the local domain. When neither
            // exists, the template is returned untouched with an empty message.
            var scope = DomainSettings.ConfiguredScopes.ContainsKey(scopeDn.ToLower()) ? DomainSettings.ConfiguredScopes[scopeDn.ToLower()] : null;
            if (scope == null)
            {
                scope = GetLocalScopeManagement();
            }
            message = string.Empty;
            if (scope == null)
            {
                return temp;
            }
            var sessionedDc = GetConnectedDC(scope, out message);

            // When no DC responded, the path has no server part, so ADSI picks a server for the
            // scope DN by serverless binding.
            var ldapPath = string.IsNullOrEmpty(sessionedDc) ? string.Format("LDAP://{0}", scope.Scope) : string.Format("LDAP://{0}/{1}", sessionedDc, scope.Scope);
            try
            {
                using (var rootEntry = (scope == null || string.IsNullOrEmpty(scope.Password)) ? new DirectoryEntry(ldapPath) : new DirectoryEntry(ldapPath, scope.Username, scope.Password))
                {
                    // GetUserDn matches on the account name alone. When the user is not found it
                    // returns null, the escaped value stays null, and the concatenation yields the
                    // filter "(distinguishedName=)".
                    var userDn = GetUserDn(username, rootEntry, out message);
                    var search = new DirectorySearcher(rootEntry, "(distinguishedName=" + EscapeLdapFilterValue(userDn) + ")");
                    var result = search.FindOne();
                    if (result != null)
                    {
                        foreach (var tabConfig in temp.AdPropertyTabs)
                        {
                            foreach (var param in tabConfig.AdPropertyParams)
                            {
                                // Each parameter's Value is replaced in place. An attribute the
                                // user does not have becomes an empty string through
                                // GetPropertyValue.
                                param.Value = GetPropertyValue(result, param.LdapName);
                            }
                        }
                    }
                    // Name is set whenever the bind and search complete, even if no user was
                    // found. If binding throws, the empty catch returns the template with Name
                    // unchanged.
                    temp.Name = username;
                }
            }
            catch
            {
            }
            return temp;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static object GetAttributeValue(string username, string domain, string attribute, out string message)
        {
            // The scope is resolved as in LoadTemplateWithValues. It returns null when no scope
            // exists, or on an exception, with the text in message.
            var scope = DomainSettings.ConfiguredScopes.ContainsKey(domain.ToLower()) ? DomainSettings.ConfiguredScopes[domain.ToLower()] : null;
            if (scope == null)
            {
                scope = GetLocalScopeManagement();
            }
            message = "";
            if (scope == null)
            {
                return null;
            }

            var sessionedDC = GetConnectedDC(scope, out message);

            var ldapPath = string.IsNullOrEmpty(sessionedDC) ? string.Format("LDAP://{0}", scope.Scope) : string.Format("LDAP://{0}/{1}", sessionedDC, scope.Scope);
            try
            {
                using (var rootEntry = (scope == null || string.IsNullOrEmpty(scope.Password))
                                           ? new DirectoryEntry(ldapPath)
                                           : new DirectoryEntry(ldapPath, scope.Username, scope.Password))
                {
                    using (var search = new DirectorySearcher(rootEntry, "(distinguishedName=" + EscapeLdapFilterValue(GetUserDn(username, rootEntry, out message)) + ")"))
                    {
                        var result = search.FindOne();
                        // If the user is not found, result is null. The cast inside
                        // GetPropertyValue then throws, and its empty catch makes the return value
                        // an empty string, not null.
                        return GetPropertyValue(result, attribute);
                    }
                }
            }
            catch (Exception ex)
            {
                message = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// To resolve encoded directory values
        /// Proper handling of special datatypes like DateTime,SID,GUID
        /// </summary>
        /// <param name="searchResult"></param>
        /// <param name="attribute"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static object GetPropertyValue(object searchResult, object attribute)
        {
            // Starts as an empty string, which is what comes back when the result is null, the
            // attribute is absent, or any conversion throws, since the catch below is empty.
            object attributeValue = string.Empty;
            try
            {
                var properties = ((SearchResult)searchResult).Properties;
                if (properties.Contains((string)attribute))
                {
                    var values = properties[(string)attribute];
                    // The case is chosen by the lowercased attribute name itself. A name that
                    // matches none of the labels goes to default and returns only the first raw
                    // value, so later values of a multi-valued attribute are dropped there.
                    switch (((string)attribute).ToLower())
                    {
                        case "bytearray":
                        case "byte":
                        case "int":
                        case "string":
                            // multi valued
                            var valueList = new List<string>();
                            // Every value is converted to text and joined with
                            // Environment.NewLine, so values "a" and "b" give "a" and "b" on
                            // separate lines.
                            for (var i = 0; i < values.Count; i++)
                            {
                                valueList.Add(values[i].ToString());
                            }
                            attributeValue = string.Join(Environment.NewLine, valueList.ToArray());
                            break;
                        case "stringcollection":
                            // For this label the present value is ignored and the empty string is
                            // returned.
                            break;
                        case "binary":
                            // guid
                            attributeValue = new Guid(values[0] as byte[]).ToString();
                            break;
                        case "boolean":
                            // sid
                            attributeValue = new SecurityIdentifier(values[0] as byte[], 0).ToString();
                            break;
                        case "counter":
                        case "datetime":
                        case "long":
                        case "octetstring":
                        case "securityid":
                            // file time
                            var date = DateTime.FromFileTime((long)values[0]);
                            // The value must be a boxed long or the cast throws, giving an empty
                            // string. A date on the 1601-01-01 epoch day is reported as "Date not
                            // set" instead of a timestamp.
                            attributeValue = date.Date == new DateTime(1601, 1, 1) ? "Date not set" : date.ToString();
                            break;
                        case "short":
                        case "securitydescriptor":
                        case "certificate":
                        case "thumbnail":
                            // binary
                            var bytes = (byte[])values[0];
                            // Raw bytes are returned as Base64 text, so the bytes 0x01 0x02 become
                            // "AQI=".
                            attributeValue = Convert.ToBase64String(bytes);
                            break;
                        default:
                            attributeValue = values[0];
                            break;
                    }
                }
            }
            catch { }
            return attributeValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SearchResult GetUserSearchResult(string userName, ScopeManagement scopeMgmt, string[] attrsToLoad)
        {
            // Only the part after the last backslash and before the first '@' is searched, so
            // "CORP\jdoe" and "jdoe@corp" both search for "jdoe". It returns null when no account
            // matches. The DC-probe message is discarded, and the search loads only the attributes
            // in attrsToLoad.
            var connContext = string.Format("LDAP://{0}/{1}", GetConnectedDC(scopeMgmt, out string message), scopeMgmt.Scope);
            using (DirectoryEntry rootEntry = string.IsNullOrEmpty(scopeMgmt.Password) ? new DirectoryEntry(connContext) : new DirectoryEntry(connContext, scopeMgmt.Username, scopeMgmt.Password))
            using (var rootSearch = new DirectorySearcher(rootEntry, "(sAMAccountName=" + EscapeLdapFilterValue(userName.Split('\\').Last().Split('@')[0]) + ")", attrsToLoad))
            {
                    return rootSearch.FindOne();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetUserDn(string username, DirectoryEntry rootEntry, out string message)
        {
            try
            {
                // Returns the user's DN, or null. A user who is not found gives null with an empty
                // message, while an exception gives null with the exception text, so callers can
                // tell the two apart only through message.
                message = string.Empty;

                // Strips a domain prefix and a UPN suffix the same way GetUserSearchResult does,
                // then matches on sAMAccountName under rootEntry.
                using (var search = new DirectorySearcher(rootEntry, "(samaccountname=" + EscapeLdapFilterValue(username.Split('\\').Last().Split('@')[0]) + ")"))
                {
                    var result = search.FindOne();

                    if (result != null)
                    {
                        // The DN is read from a freshly bound entry for the found object, which is
                        // disposed as soon as the value is read.
                        using (DirectoryEntry userEntry = result.GetDirectoryEntry())
                        {
                            return (string)userEntry.Properties["distinguishedname"].Value;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                message = ex.Message;
            }
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool ResetPassword(string objDn, string password, ScopeManagement scopeMgmt, PasswordChangeOptions changeOptions, out string message)
        {
            // Sets the password through the ADSI SetPassword method, commits, then applies the
            // chosen follow-up. ChangeAtLogon writes pwdLastSet 0, and NeverExpires ORs 65536 into
            // userAccountControl. success becomes true right after the reset commit, so if a
            // follow-up step throws the method still returns true, with the exception text
            // appended to "Password reset.".
            bool success = false;
            var dc = string.Empty;
            if (scopeMgmt != null)
            {
                dc = GetConnectedDC(scopeMgmt, out message);
            }

            // A null scope or an empty password binds serverlessly with the process credentials.
            // Otherwise the bind goes through the connected DC with the scope's account.
            DirectoryEntry entry = (scopeMgmt == null || string.IsNullOrEmpty(scopeMgmt.Password)) ? new DirectoryEntry("LDAP://" + objDn) : new DirectoryEntry(string.Format("LDAP://{0}/{1}", dc, objDn), scopeMgmt.Username, scopeMgmt.Password);
            // Resetting message here discards any text left by the DC probe.
            message = string.Empty;
            try
            {
                entry.Invoke("SetPassword", (object[])(new[] { password }));
                entry.CommitChanges();
                message = "Password reset.";
                success = true;
                switch (changeOptions)
                {
                    case PasswordChangeOptions.ChangeAtLogon:
                        entry.Properties["pwdLastSet"].Value = 0;
                        message = message + " User must change password at next logon.";
                        entry.CommitChanges();
                        break;
                    case PasswordChangeOptions.NeverExpires:
                        var flags = (int)entry.Properties["userAccountControl"].Value;
                        // ADS_UF_DONT_EXPIRE_PASSWD
                        entry.Properties["userAccountControl"].Value = flags | 65536;
                        message = message + " Password never expires.";
                        entry.CommitChanges();
                        break;
                    default:
                        break;
                }
                entry.Dispose();
            }
            catch (Exception exc)
            {
                message = message + exc.Message;
            }
            return success;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Unlock(string objDn, ScopeManagement scopeMgmt, out string message)
        {
            bool success = false;
            var sessionedDc = string.Empty;

            if (scopeMgmt != null)
            {
                // Only a scope with credentials needs the DC; without a scope the entry below
                // binds by DN alone.
                sessionedDc = GetConnectedDC(scopeMgmt, out message);
            }

            DirectoryEntry entry = (scopeMgmt == null || string.IsNullOrEmpty(scopeMgmt.Password)) ? new DirectoryEntry("LDAP://" + objDn) : new DirectoryEntry(string.Format("LDAP://{0}/{1}", sessionedDc, objDn), scopeMgmt.Username, scopeMgmt.Password);
            message = string.Empty;
            try
            {
                // Writing 0 to lockoutTime is how the directory clears a lockout. The commit sends
                // it to the server, and any refusal lands in the catch.
                entry.Properties["lockoutTime"].Value = "0";
                entry.CommitChanges();
                message = "Account unlocked successfully!";
                success = true;
                entry.Dispose();
            }
            catch (Exception exc)
            {
                message = exc.Message;
            }
            return success;
        }


        /// <summary>
        /// Change Password of the user provided
        /// </summary>
        /// <param name="username"></param>
        /// <param name="scopeMgmt"></param>
        /// <param name="currentPassword"></param>
        /// <param name="newPassword"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool ChangePassword(string username, ScopeManagement scopeMgmt, string currentPassword, string newPassword, out string message)
        {
            bool success = false;
            var dc = string.Empty;
            // The DN is resolved before the null check on scopeMgmt, through a new entry from
            // GetDirectoryEntry. message is reassigned by each call in turn, so only the text of
            // the last step can be read afterwards.
            var userDn = GetUserDn(username, GetDirectoryEntry(scopeMgmt, out message), out message);
            if (scopeMgmt != null)
            {
                dc = GetConnectedDC(scopeMgmt, out message);
            }
            DirectoryEntry entry = (scopeMgmt == null || string.IsNullOrEmpty(scopeMgmt.Password)) ? new DirectoryEntry("LDAP://" + userDn) : new DirectoryEntry(string.Format("LDAP://{0}/{1}", dc, userDn), scopeMgmt.Username, scopeMgmt.Password);
            message = string.Empty;
            try
            {
                // ChangePassword needs the current password as well as the new one. ADSI errors
                // arrive as TargetInvocationException, and message then holds the inner
                // exception's full ToString text, including type and stack trace.
                entry.Invoke("ChangePassword", (object[])(new[] { currentPassword, newPassword }));
                entry.CommitChanges();
                message = "Password changed successfully!";
                success = true;
            }
            catch (System.Reflection.TargetInvocationException invocationException)
            {
                var innerMessage = invocationException.InnerException;
                message = innerMessage.ToString();
            }
            entry.Dispose();
            return success;
        }

        /// <summary>
        /// To get a dictionary object collection of objectGuid-distinguishedname kind of values provided a list of
        /// distinguishedName values
        /// </summary>
        /// <param name="userdnlist"></param>
        /// <param name="domain"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Dictionary<string, string> GetObjectGuidFromDn(List<string> userdnlist, string domain)
        {
            // Maps each input DN to its objectGUID string. DNs that are not found or fail are left
            // out, so the result can be shorter than the input. A repeated DN simply overwrites
            // its own key, and the collected error text is not returned.
            var guiddnlist = new Dictionary<string, string>();
            var scopeMgmt = DomainSettings.ConfiguredScopes.ContainsKey(domain.ToLower()) ? DomainSettings.ConfiguredScopes[domain.ToLower()] : null;
            var ldapPath = string.Format("LDAP://{0}", domain);
            var message = string.Empty;
            var rootEntry = (scopeMgmt == null || string.IsNullOrEmpty(scopeMgmt.Password)) ? new DirectoryEntry(ldapPath) : new DirectoryEntry(string.Format("LDAP://{0}/{1}", ScopeMgmtUtil.GetConnectedDC(scopeMgmt, out message), domain), scopeMgmt.Username, scopeMgmt.Password);
            foreach (var dn in userdnlist)
            {
                try
                {
                    message = string.Empty;
                    using (var search = new DirectorySearcher(rootEntry, string.Format("(distinguishedName={0})", EscapeLdapFilterValue(dn))))
                    {
                        var result = search.FindOne();
                        if (result != null)
                        {
                            using (var userEntry = result.GetDirectoryEntry())
                            {
                                var byteStr = (byte[])userEntry.Properties["objectGuid"].Value;
                                //converting Byte array to readable Guid str
                                var gd = new Guid(byteStr);
                                guiddnlist[dn] = gd.ToString();
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    message = message + ex.Message;
                }
            }
            return guiddnlist;
        }

        /// <summary>
        /// To get a dictionary object collection of objectGuid-distinguishedname kind of values provided a list of
        /// ObjectGuid
        /// </summary>
        /// <param name="objGuidlist"></param>
        /// <param name="scope"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Dictionary<string, string> GetDNFromObjectGuid(List<string> objGuidlist, string scope)
        {
            var scopeMgmt = DomainSettings.ConfiguredScopes.ContainsKey(scope.ToLower()) ? DomainSettings.ConfiguredScopes[scope.ToLower()] : null;
            var objGuidDnlist = new Dictionary<string, string>();
            var message = string.Empty;
            // The DC is resolved once for the whole list. Without a configured scope it stays
            // empty, and each GUID is bound serverlessly.
            var sessionedDc = scopeMgmt == null ? string.Empty : GetConnectedDC(scopeMgmt, out message);
            foreach (var objGui in objGuidlist)
            {
                try
                {
                    var ldapPath = string.IsNullOrEmpty(sessionedDc) ? string.Format("LDAP://<GUID={0}>", objGui) : string.Format("LDAP://{0}/<GUID={1}>", sessionedDc, objGui);
                    var userEntry = (scopeMgmt == null || string.IsNullOrEmpty(scopeMgmt.Password)) ? new DirectoryEntry(ldapPath) : new DirectoryEntry(ldapPath, scopeMgmt.Username, scopeMgmt.Password);
                    message = string.Empty;
                    objGuidDnlist[objGui] = (string)userEntry.Properties["distinguishedName"].Value;
                }
                catch (Exception ex)
                {
                    message = message + ex.Message;
                }
            }
            return objGuidDnlist;
        }


        #region Optimizing performance
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Dictionary<string, string> GetobjectClassAndDNFromObjectGuid(List<string> objGuidlist, string scopeDn)
        {
            // Reverse orientation to GetDNFromObjectGuid: keyed by DN, with the value being the
            // last objectClass value, which is the object's most specific class. [top, person,
            // organizationalPerson, user] gives "user".
            var objclassDnlist = new Dictionary<string, string>();
            var scopeMgmt = DomainSettings.ConfiguredScopes.ContainsKey(scopeDn.ToLower()) ? DomainSettings.ConfiguredScopes[scopeDn.ToLower()] : null;
            var message = string.Empty;
            var dc = scopeMgmt == null ? string.Empty : GetConnectedDC(scopeMgmt, out message);
            foreach (var objGui in objGuidlist)
            {
                try
                {
                    var ldapPath = string.IsNullOrEmpty(dc) ? string.Format("LDAP://<GUID={0}>", objGui) : string.Format("LDAP://{0}/<GUID={1}>", dc, objGui);
                    message = string.Empty;
                    var userEntry = (scopeMgmt == null || string.IsNullOrEmpty(scopeMgmt.Password)) ? new DirectoryEntry(ldapPath) : new DirectoryEntry(ldapPath, scopeMgmt.Username, scopeMgmt.Password);
                    var strDN = (string)userEntry.Properties["distinguishedName"].Value;
                    objclassDnlist[strDN] = userEntry.Properties["objectClass"][userEntry.Properties["objectClass"].Count - 1].ToString(); // SchemaClassName: "top" on Mono
                }
                catch (Exception ex)
                {
                    message = message + ex.Message;
                }

            }
            return objclassDnlist;
        }

        #endregion

        #region Methods added for AD Bulk upload feature

        /// <summary>
        /// This method returns a Datatable with the computers of the scope
        /// </summary>
        /// <param name="scopeMgmt"></param>
        /// <param name="scope"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DataTable GetAllComputers(ScopeManagement scopeMgmt, string scope)
        {
            // Columns follow props order, and each row is one computer, with values converted to
            // text through LDAPUtil.GetPropertyValue. The scope argument, not scopeMgmt.Scope, is
            // the search base. Any failure returns the table as filled so far, which may be empty
            // or partly filled.
            var dt = new DataTable("AllComputers");
            try
            {
                var message = "";
                var ldapPath = string.Format("LDAP://{0}/{1}", GetConnectedDC(scopeMgmt, out message), scope);
                using (var rootEntry = string.IsNullOrEmpty(scopeMgmt.Password) ? new DirectoryEntry(ldapPath) : new DirectoryEntry(ldapPath, scopeMgmt.Username, scopeMgmt.Password))
                using (var rootSearch = new DirectorySearcher(rootEntry, "(objectCategory=computer)", new[] { "cn", "name", "distinguishedname", "objectguid", "operatingsystem" }))
                {
                    // A non-zero PageSize turns on paged results, so domains with more computers
                    // than one server page holds are still fully listed.
                    rootSearch.PageSize = 1000;
                    var props = new[] { "cn", "name", "distinguishedname", "objectguid", "operatingsystem" };
                    foreach (var attrName in props)
                    {
                        dt.Columns.Add(attrName);
                    }
                    using (var users = rootSearch.FindAll())
                    {
                        foreach (SearchResult user in users)
                        {
                            var lstProp = new List<string>();
                            foreach (var propName in props)
                            {
                                lstProp.Add(LDAPUtil.GetPropertyValue(user, propName).ToString());
                            }
                            dt.Rows.Add(lstProp.ToArray());
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return dt;
        }

        /// <summary>
        /// Gets the Total Object Count of an objectType.
        /// </summary>
        /// <param name="objectType"></param>
        /// <param name="scopeManagement"></param>
        /// <returns>Object Count</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetObjectsCount(ObjectType objectType, ScopeManagement scopeManagement)
        {
            // Counts objects whose objectCategory equals the enum name, so ObjectType user gives
            // the filter "(&(objectCategory=user))". Names only, no result caching and paging keep
            // the data per object small. It returns 0 on any failure, and a successful count is
            // stored in totalUsersCount under the root's DN.
            var count = 0;
            try
            {
                var message = string.Empty;
                var sessionedDc = GetConnectedDC(scopeManagement, out message);
                var ldapPath = string.Format("LDAP://{0}/{1}", sessionedDc, scopeManagement.Scope);
                using (var connectorEntry = scopeManagement == null || string.IsNullOrEmpty(scopeManagement.Password) ? new DirectoryEntry(ldapPath) : new DirectoryEntry(ldapPath, scopeManagement.Username, scopeManagement.Password))
                {
                    // The root's distinguishedName is read first, which also binds the entry, so a
                    // failed bind returns 0 before any search runs.
                    if (totalUsersCount.ContainsKey(connectorEntry.Properties["distinguishedName"][0].ToString()))
                    {
                        count = totalUsersCount[connectorEntry.Properties["distinguishedName"][0].ToString()];
                    }
                    else
                    {
                        using (var rootSearch = new DirectorySearcher(connectorEntry, "(&(objectCategory=" + objectType + "))", new[] { "name" }))
                        {
                            rootSearch.PageSize = 1000;
                            rootSearch.CacheResults = false;
                            rootSearch.PropertyNamesOnly = true;

                            using (var users = rootSearch.FindAll())
                            {
                                foreach (SearchResult user in users)
                                {
                                    count++;
                                }
                            }
                        }
                        totalUsersCount[connectorEntry.Properties["distinguishedName"][0].ToString()] = count;
                    }
                }
            }
            catch { }
            return count;
        }

        /// <summary>
        /// To enable or disable user
        /// </summary>
        /// <param name="objDn">distinguishedName of user</param>
        /// <param name="enable">To indicate enable(true) or disable(false)</param>
        /// <param name="scopeMgmt"></param>
        /// <param name="message">error message if any</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool EnableDisableAcc(string objDn, bool enable, ScopeManagement scopeMgmt, out string message)
        {
            // Bit 2 of userAccountControl disables the account. Enabling clears it (514 becomes
            // 512) and disabling sets it (512 becomes 514); other bits are kept, and the value is
            // written back as a string.
            var success = false;
            if (scopeMgmt != null)
            {
                // Stores the DC on the caller's ScopeManagement object, so the caller sees
                // ConnectedDC updated after this call.
                scopeMgmt.ConnectedDC = GetConnectedDC(scopeMgmt, out message);
            }
            var rootEntry = (scopeMgmt == null || string.IsNullOrEmpty(scopeMgmt.Password)) ? new DirectoryEntry("LDAP://" + objDn) : new DirectoryEntry(string.Format("LDAP://{0}/{1}", scopeMgmt.ConnectedDC, objDn), scopeMgmt.Username, scopeMgmt.Password);
            try
            {
                var flags = Convert.ToInt32(rootEntry.Properties["useraccountcontrol"].Value);
                if (enable)
                {
                    rootEntry.Properties["useraccountcontrol"].Value = (flags & ~2).ToString();
                    message = "Account enabled successfully!";
                }
                else
                {
                    rootEntry.Properties["useraccountcontrol"].Value = (flags | 2).ToString();
                    message = "Account disabled successfully!";
                }
                rootEntry.CommitChanges();
                success = true;
                rootEntry.Dispose();
            }
            catch (Exception exc)
            {
                message = exc.Message;
            }
            return success;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<PasswordPolicyInfo> GetPolicies(ScopeManagement scopeManagement)
        {
            // Reads every msDS-PasswordSettings object under the scope root, one
            // PasswordPolicyInfo per object, matching each returned property by lowercased name.
            // Interval attributes are stored as negative counts of 100-nanosecond ticks, so their
            // sign is flipped before being kept in minutes or days. Errors before the loop
            // propagate to the caller.
            var message = string.Empty;
            var passwordPolicy = new List<PasswordPolicyInfo>();
            var ldapPath = string.Format("LDAP://{0}/{1}", GetConnectedDC(scopeManagement, out message), scopeManagement.Scope);
            var rootEntry = string.IsNullOrEmpty(scopeManagement.Password) ? new DirectoryEntry(ldapPath) : new DirectoryEntry(ldapPath, scopeManagement.Username, scopeManagement.Password);
            TimeSpan timeSpan;
            var filter = "(&(objectClass=msDS-PasswordSettings))";
            using (var search = new DirectorySearcher(rootEntry, filter))
            {
                search.PageSize = 10000;
                var result = search.FindAll();
                foreach (SearchResult row in result)
                {
                    var policy = new PasswordPolicyInfo();
                    var resultProperty = row.Properties.GetEnumerator();
                    while (resultProperty.MoveNext())
                    {
                        try
                        {
                            // The same path is assigned on every property, so ADSPath is set as
                            // long as at least one property is processed.
                            policy.ADSPath = row.Path;
                            switch (resultProperty.Key.ToString().ToLower())
                            {
                                case "msds-psoappliesto":
                                    // Every value is copied, because a policy can apply to several
                                    // users and groups, each stored as a DN.
                                    int counter = ((ResultPropertyValueCollection)row.Properties["msds-psoappliesto"]).Count;
                                    for (int i = 0; i < counter; i++)
                                        policy.AppliedObjs.Add(((ResultPropertyValueCollection)row.Properties["msds-psoappliesto"])[i].ToString());
                                    break;

                                case "msds-passwordsettingsprecedence":
                                    policy.Precedence = Convert.ToInt32(((ResultPropertyValueCollection)resultProperty.Value)[0]);
                                    break;
                                case "msds-minimumpasswordlength":
                                    policy.MinPasswordLength = Convert.ToInt32(((ResultPropertyValueCollection)resultProperty.Value)[0]);
                                    break;
                                case "msds-passwordhistorylength":
                                    policy.PasswordHistoryLength = Convert.ToInt32(((ResultPropertyValueCollection)resultProperty.Value)[0]);
                                    break;

                                case "msds-lockoutthreshold":
                                    policy.LockoutThreshold = Convert.ToInt32(((ResultPropertyValueCollection)resultProperty.Value)[0]);
                                    break;
                                case "msds-lockoutobservationwindow":
                                    timeSpan = TimeSpan.FromTicks(Convert.ToInt64(((ResultPropertyValueCollection)resultProperty.Value)[0]));
                                    if (timeSpan.TotalMinutes < 0)
                                    {
                                        // For example, -18000000000 ticks is -30 minutes, which
                                        // becomes 30. Math.Min keeps a very long window from
                                        // overflowing the int cast.
                                        policy.LockoutObservation = (int)Math.Min(-timeSpan.TotalMinutes, int.MaxValue);
                                    }
                                    else
                                    {
                                        policy.LockoutObservation = (int)timeSpan.TotalMinutes;
                                    }
                                    break;
                                case "msds-lockoutduration":
                                    timeSpan = TimeSpan.FromTicks(Convert.ToInt64(((ResultPropertyValueCollection)resultProperty.Value)[0]));
                                    if (timeSpan.TotalMinutes < 0)
                                    {
                                        policy.LockoutDuration = (int)Math.Min(-timeSpan.TotalMinutes, int.MaxValue);
                                    }
                                    else
                                    {
                                        policy.LockoutDuration = (int)timeSpan.TotalMinutes;
                                    }
                                    break;

                                case "description":
                                    policy.Description = ((ResultPropertyValueCollection)resultProperty.Value)[0].ToString();
                                    break;
                                case "name":
                                    policy.PolicyName = ((ResultPropertyValueCollection)resultProperty.Value)[0].ToString();
                                    break;

                                case "msds-maximumpasswordage":
                                    timeSpan = TimeSpan.FromTicks(Convert.ToInt64(((ResultPropertyValueCollection)resultProperty.Value)[0]));
                                    // Kept in whole days: -36288000000000 ticks is -42 days and
                                    // becomes 42. Fractions of a day are dropped.
                                    if (timeSpan.Days < 0)
                                    {
                                        policy.MaxPasswordAge = -timeSpan.Days;
                                    }
                                    else
                                    {
                                        policy.MaxPasswordAge = timeSpan.Days;
                                    }
                                    break;
                                case "msds-minimumpasswordage":
                                    timeSpan = TimeSpan.FromTicks(Convert.ToInt64(((ResultPropertyValueCollection)resultProperty.Value)[0]));
                                    if (timeSpan.Days < 0)
                                    {
                                        policy.MinPasswordAge = -timeSpan.Days;
                                    }
                                    else
                                    {
                                        policy.MinPasswordAge = timeSpan.Days;
                                    }
                                    break;

                                case "msds-passwordreversibleencryptionenabled":
                                    policy.ReversibleEncryption = Convert.ToBoolean(((ResultPropertyValueCollection)resultProperty.Value)[0]);
                                    break;
                                case "msds-passwordcomplexityenabled":
                                    policy.PasswordComplexity = Convert.ToBoolean(((ResultPropertyValueCollection)resultProperty.Value)[0]);
                                    break;
                                default:
                                    break;
                            }
                        }
                        catch
                        {
                            // A conversion failure stops reading this object's remaining
                            // properties, which keep their defaults. The partly filled policy is
                            // still added to the list.
                            break;
                        }
                    }
                    passwordPolicy.Add(policy);
                }
            }
            return passwordPolicy;
        }

        /// <summary>
        /// Reads the password policy of the scope root
        /// </summary>
        /// <param name="scopeManagement"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static PasswordPolicyInfo GetLocalPasswordPolicy(ScopeManagement scopeManagement)
        {
            // Reads the domain-wide policy attributes from the scope root object. There is no
            // catch, so a missing attribute or an unreachable DC throws to the caller.
            var passwordPolicy = new PasswordPolicyInfo();
            var message = string.Empty;
            var ldapPath = string.Format("LDAP://{0}/{1}", GetConnectedDC(scopeManagement, out message), scopeManagement.Scope);
            using (var defaultPolicy = string.IsNullOrEmpty(scopeManagement.Password) ? new DirectoryEntry(ldapPath) : new DirectoryEntry(ldapPath, scopeManagement.Username, scopeManagement.Password))
            {
                int num;
                // Large-integer intervals are negative on the directory side. For example,
                // -36288000000000 ticks gives 42 days after Math.Abs.
                passwordPolicy.MaxPasswordAge = Math.Abs(TimeSpan.FromTicks(GetLargeIntegerValue(defaultPolicy.Properties["maxPwdAge"].Value)).Days);
                passwordPolicy.MinPasswordAge = Math.Abs(TimeSpan.FromTicks(GetLargeIntegerValue(defaultPolicy.Properties["minPwdAge"].Value)).Days);
                if (int.TryParse(defaultPolicy.Properties["minPwdLength"].Value.ToString(), out num))
                {
                    passwordPolicy.MinPasswordLength = num;
                }
                if (int.TryParse(defaultPolicy.Properties["pwdHistoryLength"].Value.ToString(), out num))
                {
                    passwordPolicy.PasswordHistoryLength = num;
                }
                if (int.TryParse(defaultPolicy.Properties["lockoutThreshold"].Value.ToString(), out num))
                {
                    passwordPolicy.LockoutThreshold = num;
                }
                // Minutes are capped at int.MaxValue before the cast, since the "never" values of
                // these intervals exceed what an int holds.
                passwordPolicy.LockoutObservation = (int)Math.Min(Math.Abs(TimeSpan.FromTicks(GetLargeIntegerValue(defaultPolicy.Properties["lockOutObservationWindow"].Value)).TotalMinutes), int.MaxValue);
                passwordPolicy.LockoutDuration = (int)Math.Min(Math.Abs(TimeSpan.FromTicks(GetLargeIntegerValue(defaultPolicy.Properties["lockoutduration"].Value)).TotalMinutes), int.MaxValue);
                passwordPolicy.PasswordHistoryLength = Convert.ToInt32(defaultPolicy.Properties["pwdHistoryLength"].Value);
            }
            return passwordPolicy;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetResolvedPolicy(string objDn, ScopeManagement scopeManagement)
        {
            // The default name is returned when no fine-grained policy applies or when the lookup
            // throws in the inner try.
            string resolvedPolicyName = "Default Domain Policy";
            var ldapPath = string.Empty;
            var message = string.Empty;
            ldapPath = string.Format("LDAP://{0}/{1}", GetConnectedDC(scopeManagement, out message), objDn);
            using (var setting = string.IsNullOrEmpty(scopeManagement.Password) ? new DirectoryEntry(ldapPath) : new DirectoryEntry(ldapPath, scopeManagement.Username, scopeManagement.Password))
            {
                // msDS-ResultantPSO is a constructed attribute that the server returns only when
                // asked for by name, so it is requested explicitly. When it is present its value
                // is the DN of the winning settings object.
                setting.RefreshCache(new[] { "msDS-ResultantPSO" });
                try
                {
                    resolvedPolicyName = setting.Properties["msDS-ResultantPSO"][0].ToString();
                }
                catch
                {
                }
            }
            return resolvedPolicyName;
        }

        #endregion

        #region Methodsmodified\added for UsernameSchema implementation

        /// <summary>
        /// Returns the common names of the objects whose attribute has the given value
        /// </summary>
        /// <param name="scopeManagement"></param>
        /// <param name="ldapAttr"></param>
        /// <param name="attrValue"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<string> LogOnName(ScopeManagement scopeManagement, string ldapAttr, string attrValue, out string message)
        {
            // Searches the scope for objects whose attribute equals the escaped value. For
            // example, mail with "a*b" gives the filter "(mail=a\2ab)", so the asterisk is matched
            // literally. The attribute name itself is not escaped.
            var result = new List<string>();
            try
            {
                var ldapPath = string.Format("LDAP://{0}/{1}", GetConnectedDC(scopeManagement, out message), scopeManagement.Scope);
                var ade = string.IsNullOrEmpty(scopeManagement.Password) ? new DirectoryEntry(ldapPath) : new DirectoryEntry(ldapPath, scopeManagement.Username, scopeManagement.Password);
                var ds = new DirectorySearcher(ade, "(" + ldapAttr + "=" + EscapeLdapFilterValue(attrValue) + ")");
                var usrs = ds.FindAll();
                foreach (SearchResult usr in usrs)
                {
                    // A match without sAMAccountName throws here, and the catch returns the names
                    // collected so far with the exception text in message.
                    result.Add(usr.Properties["sAMAccountName"][0].ToString()); // the logon name its caller (FindUserLogonName) looks the user up by
                }
            }
            catch (Exception exc)
            {
                message = exc.Message;
            }
            return result;
        }

        /// <summary>
        /// Returns the common name of the object with the given distinguishedName
        /// </summary>
        /// <param name="userDn"></param>
        /// <param name="scopeMgmt"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetDNFromCN(string userDn, ScopeManagement scopeMgmt, out string message)
        {
            // Returns the cn of the object whose DN equals userDn. When nothing matches, FindOne
            // returns null, the property read throws, and the result is an empty string with the
            // text in message.
            DirectorySearcher ds;
            string result = string.Empty;
            try
            {
                var ldapPath = string.Format("LDAP://{0}/{1}", GetConnectedDC(scopeMgmt, out message), scopeMgmt.Scope);
                DirectoryEntry ade = string.IsNullOrEmpty(scopeMgmt.Password) ? new DirectoryEntry(ldapPath) : new DirectoryEntry(ldapPath, scopeMgmt.Username, scopeMgmt.Password);

                ds = new DirectorySearcher(ade, "(distinguishedname=" + EscapeLdapFilterValue(userDn) + ")");
                result = ds.FindOne().Properties["cn"][0].ToString();
            }
            catch (Exception ex)
            {
                message = ex.Message;
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetScopeDnFromDomain(string domain, out string message)
        {

            // Turns a dotted DNS name into a DN, so "corp.example" gives "DC=corp,DC=example". A
            // name without a dot returns an empty string, and a null domain ends in the catch.
            string retScopeDn = string.Empty;
            try
            {
                message = "";

                string[] scopeIdentifierArr;

                if (domain.Contains("."))
                {
                    scopeIdentifierArr = domain.Split(new[] { "." }, StringSplitOptions.None);
                    // Each label is prefixed separately and empty labels are kept, so "a..b" gives
                    // "DC=a,DC=,DC=b".
                    scopeIdentifierArr = scopeIdentifierArr.Select(scopeIdentifier => string.Concat("DC=", scopeIdentifier)).ToArray();
                    retScopeDn = string.Join(",", scopeIdentifierArr);
                }
            }
            catch (Exception ex)
            {
                message = ex.Message;
            }
            return retScopeDn;
        }

        #endregion

        /// <summary>
        /// Through DirectoryEntry, Integer8 attributes arrive as COM large-integer objects whose
        /// halves are read by late binding, while plain numeric values are converted directly. A
        /// null value throws here and that reaches the caller.
        /// </summary>
        private static long GetLargeIntegerValue(object value)
        {
            if (!value.GetType().IsCOMObject) return Convert.ToInt64(value);
            var high = (int)value.GetType().InvokeMember("HighPart", System.Reflection.BindingFlags.GetProperty, null, value, null);
            var low = (int)value.GetType().InvokeMember("LowPart", System.Reflection.BindingFlags.GetProperty, null, value, null);
            // Casting the low half to uint keeps it unsigned. High -1 with low -100 gives
            // -4294967296 + 4294967196 = -100, whereas adding the signed low half would subtract
            // another 2^32.
            return ((long)high << 32) + (uint)low;
        }

        /// <summary>
        /// Replaces the filter metacharacters backslash, asterisk, parentheses and NUL with a
        /// backslash and two hex digits, so "a*(b)" becomes "a\2a\28b\29". Each input character is
        /// handled once, so an escape written here is never escaped again. Null or empty input is
        /// returned as it is.
        /// </summary>
        private static string EscapeLdapFilterValue(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            var builder = new System.Text.StringBuilder();
            foreach (var c in value)
            {
                switch (c)
                {
                    case '\\':
                        builder.Append("\\5c");
                        break;
                    case '*':
                        builder.Append("\\2a");
                        break;
                    case '(':
                        builder.Append("\\28");
                        break;
                    case ')':
                        builder.Append("\\29");
                        break;
                    case '\0':
                        builder.Append("\\00");
                        break;
                    default:
                        builder.Append(c);
                        break;
                }
            }
            return builder.ToString();
        }
    }
}
