/*
 * Queries Active Directory over LDAP to list child OUs, to find objects of a chosen type that
 * match a keyword, and to count user accounts. With no ScopeManagement, searches bind with the
 * process's own credentials. Otherwise they bind to a domain controller path using the scope's
 * username and password. Keyword searches load the SearchSetting for the scope: its column map
 * fixes the output columns and the value order in each row, and its attribute/search-mode map
 * becomes the LDAP filter built by GetFilterQueryString. Caught exceptions go to the console, so
 * callers get empty or partial results rather than errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.DirectoryServices;
using GeneralLib.DesktopControls;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.DirectoryServices.ActiveDirectory;

namespace GeneralLib.ADUtil
{
    public class ObjectPickerUtil
    {
        public static Dictionary<string, string> ScopesWithConnectedDC = new Dictionary<string, string>();
        /// <summary>
        /// Returns the DNs of OUs directly under distinguishedName, one level deep. The filter
        /// matches only organizationalUnit entries, so plain container objects are not returned. On
        /// an exception, whatever was collected before the failure is returned.
        /// </summary>
        public static List<string> GetOUAndContainerObjPropertiesFromDN(string distinguishedName, ScopeManagement scopeMgmt)
        {
            List<string> ouNameList = new List<string>();
            try
            {
                // Create a DirectoryEntry object for the root node in Active Directory

                string dcName = string.Empty;

                string connectedDC = (scopeMgmt == null) ? string.Empty : ScopeMgmtUtil.GetConnectedDC(scopeMgmt, out dcName);

                DirectoryEntry rootDirectoryEntry = (scopeMgmt == null) ? new DirectoryEntry(string.Format("LDAP://{0}", distinguishedName)) : new DirectoryEntry(string.Format("LDAP://{0}/{1}", connectedDC, distinguishedName), scopeMgmt.Username, scopeMgmt.Password);

                // Create a DirectorySearcher object
                DirectorySearcher directorySearcher = new DirectorySearcher(rootDirectoryEntry);

                // Search for all organizational units directly under the given DN
                directorySearcher.Filter = "(&(objectclass=organizationalUnit)(objectclass=top))";
                // OneLevel keeps nested OUs out of the list; callers expand the tree one level at
                // a time by calling again with a child DN.
                directorySearcher.SearchScope = SearchScope.OneLevel;

                // Iterate through the results
                foreach (SearchResult searchResult in directorySearcher.FindAll())
                {
                    // Get DN
                    ouNameList.Add(searchResult.Properties["distinguishedName"][0].ToString());
                }
            }
            catch (System.Exception exception)
            {
                // Write any errors to the console window
                Console.WriteLine(exception.Message);
            }

            return ouNameList;
        }

        /// <summary>
        /// Builds a table with one column per configured property, named by the attribute key and
        /// captioned by its display text, then adds one row per matching object. If the object type
        /// has no settings, the dictionary lookup throws inside the try and an empty table with no
        /// columns is returned.
        /// </summary>
        public static DataTable GetADobjProperties(string scope, ObjectType objectType, string keyword , ScopeManagement scopeMgmt)
        {
            DataTable prop = new DataTable("ADobjProperties");

            string dcName = string.Empty;

            try
            {
                // When scopeMgmt is set, an already known ConnectedDC is reused; only an empty one
                // is resolved through GetConnectedDC.
                string ldapScope = string.Format("LDAP://{0}", scope);

                //Create a DirectoryEntry object for the domain

                DirectoryEntry searchRoot = (scopeMgmt == null) ? new DirectoryEntry(ldapScope) : new DirectoryEntry(string.Format("LDAP://{0}/{1}", (string.IsNullOrEmpty(scopeMgmt.ConnectedDC) ? ScopeMgmtUtil.GetConnectedDC(scopeMgmt, out dcName) : scopeMgmt.ConnectedDC), scope), scopeMgmt.Username, scopeMgmt.Password);

                using (searchRoot)
                {
                    // With scopeMgmt, settings are loaded for the managed scope, not the scope
                    // argument, so a search of a sub-OU still uses its parent scope's settings.
                    string searchDN = (scopeMgmt == null) ? scope : scopeMgmt.Scope;

                    DirectorySearcher dirSearcher = new DirectorySearcher(searchRoot);

                    // A nonzero page size makes the searcher page through results, so matches
                    // beyond the server's per-query limit are still returned.
                    dirSearcher.PageSize = 10000;

                    SearchSetting searchSetting = SearchSetting.Load(searchDN);

                    Dictionary<ObjectType, ObjTypeSearchSetting> objectParsDic = searchSetting.searchPars;

                    // Columns are added in the dictionary's enumeration order; the row loop below
                    // walks the same keys, so each value lands in its matching column.
                    foreach (var column in objectParsDic[objectType].propColList)
                    {
                        DataColumn dc = prop.Columns.Add();

                        dc.Caption = column.Value;

                        dc.ColumnName = column.Key;
                    }

                    dirSearcher.Filter = GetFilterQueryString(objectParsDic[objectType], keyword);

                    dirSearcher.SearchScope = SearchScope.Subtree;

                    foreach (SearchResult resEnt in dirSearcher.FindAll())
                    {
                        List<string> data = new List<string>();
                        string value;
                        byte[] bytes;
                        Guid result;
                        foreach (string key in objectParsDic[objectType].propColList.Keys.ToList())
                        {
                            value = string.Empty;
                            // The special DN column key is read from the distinguishedName
                            // attribute.
                            string attrName = key == SearchSetting.ObjectDNColumn ? "distinguishedName" : key;

                            if (resEnt.Properties.Contains(attrName))
                            {
                                // objectGUID comes back as a 16-byte array; new Guid(bytes) turns
                                // it into the usual hyphenated string. An attribute absent from
                                // the result leaves an empty string, so every row keeps the full
                                // column count.
                                if (key.ToLower().Equals("objectguid"))
                                {
                                    bytes = (byte[])resEnt.Properties["objectguid"][0];
                                    result = new Guid(bytes);
                                    value = result.ToString();
                                }
                                else
                                {
                                    value = resEnt.Properties[attrName][0].ToString();
                                }
                            }

                            data.Add(value);
                        }
                        // Values are added by position, relying on data having the same order and
                        // length as the columns.
                        prop.Rows.Add(data.ToArray());
                    }
                }
            }
            catch (System.Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

            return prop;
        }


        /// <summary>
        /// Runs the same keyword search as GetADobjProperties but delivers each row through update
        /// as it is read, with progress messages before, during and after. The state flag is read
        /// before each result; when it is true, the method reports how far it got and returns.
        /// Unlike GetADobjProperties, it always resolves the DC through GetConnectedDC and loads
        /// settings for scopeDN itself.
        /// </summary>
        public static void SearchADObjects(string scopeDN, string domainName, ObjectType objectType, ScopeManagement scopeMgmt, string keyword, ProgressDelegate progress , AddRecordDelegate update, ref bool state)
        {
            try
            {
                string ldapScope = string.Format("LDAP://{0}", scopeDN);

                string dcName = string.Empty;

                //Create a DirectoryEntry object for the domain
                DirectoryEntry searchRoot = (scopeMgmt == null) ? new DirectoryEntry(ldapScope) : new DirectoryEntry(string.Format("LDAP://{0}/{1}", ScopeMgmtUtil.GetConnectedDC(scopeMgmt, out dcName), scopeDN), scopeMgmt.Username, scopeMgmt.Password);

                using (searchRoot)
                {
                    DirectorySearcher dirSearcher = new DirectorySearcher(searchRoot);

                    dirSearcher.PageSize = 1000;

                    SearchSetting searchSetting = SearchSetting.Load(scopeDN);

                    Dictionary<ObjectType, ObjTypeSearchSetting> objectParsDic = searchSetting.searchPars;

                    dirSearcher.Filter = GetFilterQueryString(objectParsDic[objectType], keyword);

                    dirSearcher.SearchScope = SearchScope.Subtree;

                    // Disposing the collection releases the unmanaged search handle; its Count
                    // supplies the total used in every progress message and passed to update.
                    using (SearchResultCollection objectcoll = dirSearcher.FindAll())
                    {
                        int total_items = objectcoll.Count;
                        progress(string.Format("關鍵字比對結果數({0})", total_items));
                        int count = 1;
                        foreach (SearchResult resEnt in objectcoll)
                        {
                            if (state)
                            {
                                // count is the 1-based position of the result about to be handled,
                                // so stopping before the third of 10 results reports 3/10.
                                progress(string.Format("搜尋已停止 ({0}/{1})", count, total_items));
                                return;
                            }

                            List<string> data = new List<string>();
                            foreach (string key in objectParsDic[objectType].propColList.Keys.ToList())
                            {
                                string value = string.Empty;
                                string attrName = key == SearchSetting.ObjectDNColumn ? "distinguishedName" : key;

                                if (resEnt.Properties.Contains(attrName))
                                {
                                    if (key.ToLower().Equals("objectguid"))
                                    {
                                        byte[] bytes = (byte[])resEnt.Properties["objectguid"][0];
                                        Guid quid = new Guid(bytes);
                                        value = quid.ToString();
                                    }
                                    else
                                    {
                                        value = resEnt.Properties[attrName][0].ToString();
                                    }
                                }

                                data.Add(value);
                            }

                            // The row holds one value per configured property, in column order,
                            // and update also receives the total match count.
                            update(data, total_items);

                            progress(string.Format("搜尋中 ({0}/{1}): {2}", count, total_items, resEnt.Path));

                            count++;
                        }

                        progress(string.Format("搜尋完成, 關鍵字比對結果數({0})", total_items));
                    }
                }
            }
            catch (System.Exception exception)
            {
                // Write any errors to the console window
                Console.WriteLine(exception.Message);
            }
        }

        /// <summary>
        /// Builds an AND of the object-type clause and the attribute clauses, then fills every {0}
        /// placeholder with the escaped keyword. The type query is formatted with an empty string
        /// first, so any placeholder it contains is consumed before the keyword is inserted. For
        /// example, keyword a*b becomes a\2ab, matching a literal asterisk rather than acting as a
        /// wildcard.
        /// </summary>
        public static string GetFilterQueryString(ObjTypeSearchSetting objsearchSetting, string keyword)
        {
            string query = string.Empty;

            query = string.Format(LDAPFILTERFORMATSTRING.OPENBRACKET + LDAPFILTERFORMATSTRING.AND + "{0}", string.Format(ReportUtil.GetObjectTypeQuery(objsearchSetting.objType), string.Empty));

            query = query + SearchFilterQueryStrSupportFunction(objsearchSetting);

            query = query + LDAPFILTERFORMATSTRING.CLOSEBRACKET;

            query = string.Format(query, EscapeLdapFilterValue(keyword));

            return query;
        }

        /// <summary>
        /// Escapes LDAP filter special characters as backslash plus hex code. Backslash is replaced
        /// first so the backslashes added by later replacements are not escaped again. For example,
        /// (x) becomes \28x\29. Null or empty input is returned unchanged.
        /// </summary>
        private static string EscapeLdapFilterValue(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            return value.Replace("\\", "\\5c")
                        .Replace("*", "\\2a")
                        .Replace("(", "\\28")
                        .Replace(")", "\\29")
                        .Replace("\0", "\\00");
        }

        /// <summary>
        /// Builds a filter for one attribute; objType is concatenated through its ToString, so the
        /// enum member name is what appears after the objectClass prefix.
        /// </summary>
        public static string GetQueryStrForAttribute(string attr, int code, string keyWord, GeneralLib.DesktopControls.ObjectType objType)
        {
            string query = string.Empty;
            query = string.Concat(LDAPFILTERFORMATSTRING.OPENBRACKET, LDAPFILTERFORMATSTRING.AND, LDAPFILTERFORMATSTRING.OBJECTCLASS_EQ, objType, LDAPFILTERFORMATSTRING.CLOSEBRACKET);

            query = query + GetFilterStrForAttr(attr, code);

            query = query + LDAPFILTERFORMATSTRING.CLOSEBRACKET;

            return string.Format(query, EscapeLdapFilterValue(keyWord));
        }

        /// <summary>
        /// Adds one clause per search-mode flag set in code, in the order Enum.GetValues returns
        /// them, and joins them with no operator; callers wrap the result. For example, a code with
        /// StartsWith and Equals set gives an attr={0}* clause followed by an attr={0} clause.
        /// NotContains wraps a contains clause in a ! negation.
        /// </summary>
        private static string GetFilterStrForAttr(object attr, int code)
        {
            string query = string.Empty;

            List<string> searchModeoptionList = GetSearchModeOptListFromEnum(code);

            foreach (string searchMode in searchModeoptionList)
            {
                if (searchMode.Equals(SearchMode.StartsWith.ToString()))
                {
                    query = string.Concat(query, LDAPFILTERFORMATSTRING.OPENBRACKET, attr, "={0}" + LDAPFILTERFORMATSTRING.STAR + LDAPFILTERFORMATSTRING.CLOSEBRACKET);
                }
                else if (searchMode.Equals(SearchMode.Contains.ToString()))
                {
                    query = string.Concat(query, LDAPFILTERFORMATSTRING.OPENBRACKET, attr, "=" + LDAPFILTERFORMATSTRING.STAR + "{0}" + LDAPFILTERFORMATSTRING.STAR + LDAPFILTERFORMATSTRING.CLOSEBRACKET);
                }
                else if (searchMode.Equals(SearchMode.EndsWith.ToString()))
                {
                    query = string.Concat(query, LDAPFILTERFORMATSTRING.OPENBRACKET, attr, "=" + LDAPFILTERFORMATSTRING.STAR + "{0}" + LDAPFILTERFORMATSTRING.CLOSEBRACKET);
                }
                else if (searchMode.Equals(SearchMode.Equals.ToString()))
                {
                    query = string.Concat(query, LDAPFILTERFORMATSTRING.OPENBRACKET, attr, "={0}" + LDAPFILTERFORMATSTRING.CLOSEBRACKET);
                }
                else if (searchMode.Equals(SearchMode.NotContains.ToString()))
                {
                    query = string.Concat(query, LDAPFILTERFORMATSTRING.OPENBRACKET + "!" + LDAPFILTERFORMATSTRING.OPENBRACKET, attr, "=" + LDAPFILTERFORMATSTRING.STAR + "{0}" + LDAPFILTERFORMATSTRING.STAR + LDAPFILTERFORMATSTRING.CLOSEBRACKET + LDAPFILTERFORMATSTRING.CLOSEBRACKET);
                }
            }
            return query;
        }

        /// <summary>
        /// Wraps the attribute clauses in an AND or OR group, chosen by isNeedAnd, only when more
        /// than one attribute is configured. A single attribute's clauses are appended directly
        /// inside the outer AND built by GetFilterQueryString.
        /// </summary>
        private static string SearchFilterQueryStrSupportFunction(object objsearchSetting)
        {
            string query = string.Empty;

            query = query + ((((ObjTypeSearchSetting)objsearchSetting).propertyWidSearchMode.Count > 1) ? (LDAPFILTERFORMATSTRING.OPENBRACKET + (((ObjTypeSearchSetting)objsearchSetting).isNeedAnd ? LDAPFILTERFORMATSTRING.AND : LDAPFILTERFORMATSTRING.OR)) : string.Empty);

            foreach (string attr in ((ObjTypeSearchSetting)objsearchSetting).propertyWidSearchMode.Keys)
            {
                query = query + GetFilterStrForAttr(attr, ((ObjTypeSearchSetting)objsearchSetting).propertyWidSearchMode[attr]);
            }

            query = query + ((((ObjTypeSearchSetting)objsearchSetting).propertyWidSearchMode.Count > 1) ? LDAPFILTERFORMATSTRING.CLOSEBRACKET : string.Empty);

            return query;
        }

        /// <summary>
        /// Treats code as a bit set and returns the names of the SearchMode members whose bits are
        /// all present. For example, with members 1, 2 and 4, code 5 yields the members for 1 and
        /// 4. A member with value 0 would pass the test for every code. Exceptions are swallowed
        /// and the list built so far is returned.
        /// </summary>
        public static List<string> GetSearchModeOptListFromEnum(int code)
        {
            List<string> searchModeoptionList = new List<string>();
            try
            {
                foreach (int val in Enum.GetValues(typeof(SearchMode)))
                {
                    if ((code & val) == val)
                    {
                        searchModeoptionList.Add(((SearchMode)val).ToString());
                    }
                }
            }
            catch (System.Exception)
            {
            }
            return searchModeoptionList;
        }

        /// <summary>
        /// Counts objects that are both person category and user class, under the current domain or
        /// under scopeMgmt.Scope on its ConnectedDC. Any failure returns 0, which callers cannot
        /// tell apart from an empty directory.
        /// </summary>
        public static int GetADUsersCount(ScopeManagement scopeMgmt)
        {
            int objectCount = 0;
            try
            {
                DirectoryEntry rootDSE = (scopeMgmt == null) ? Domain.GetCurrentDomain().GetDirectoryEntry() : new DirectoryEntry(string.Format("LDAP://{0}/{1}", scopeMgmt.ConnectedDC, scopeMgmt.Scope), scopeMgmt.Username, scopeMgmt.Password);
                using (rootDSE)
                {
                    using (DirectorySearcher ds = new DirectorySearcher(rootDSE, "(&(objectCategory=person)(objectClass=user))", new string[] { "SAMAccountName" }))
                    {
                        // Paging lets the count pass the server's result limit. Names only, with
                        // one requested attribute and no caching, keeps each result small, since
                        // only the number of results is used.
                        ds.PageSize = 1000;
                        ds.CacheResults = false;
                        ds.PropertyNamesOnly = true;
                        using (SearchResultCollection sr = ds.FindAll())
                        {
                            objectCount = sr.Count;
                        }
                    }
                }
            }
            catch (System.Exception)
            {
            }
            return objectCount;
        }
    }
}
