namespace GeneralLib.ADUtil
{
    using System;
    using System.Collections.Generic;
    using System.DirectoryServices;
    using System.DirectoryServices.ActiveDirectory;
    using System.Globalization;
    using System.Security.Principal;
    using System.Runtime.CompilerServices;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Class members used to read Active Directory settings.
    /// </summary>
    public class LDAPUtil
    {
        #region Methods

        /// <summary>
        /// Returns the search result using the specified domain connection and LDAP search criteria.
        /// </summary>
        /// <param name="objDn">Object distinguished name</param>
        /// <param name="scopeMgmt">Scope Management used to connect to Active Directory</param>
        /// <returns>Search result of the object</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SearchResult GetSearchResultFromDn(string objDn, ScopeManagement scopeMgmt)
        {
            SearchResult result = null;

            try
            {
                DirectoryEntry entry = scopeMgmt == null ? Domain.GetCurrentDomain().GetDirectoryEntry() : new DirectoryEntry(string.Format("GC://{0}/{1}", scopeMgmt.ConnectedDC, scopeMgmt.Scope), scopeMgmt.Username, scopeMgmt.Password);
                 // FindOne gives null when nothing matches, and any exception is swallowed below,
                 // so callers get either a result or null.
                 using (DirectorySearcher searcher = new DirectorySearcher(entry, string.Format("distinguishedName={0}", objDn)))
                    result = (SearchResult)searcher.FindOne();
            }
            catch
            {
            }

            return result;
        }

        /// <summary>
        /// Parses the domain distinguished name from an object distinguished name.
        /// </summary>
        /// <param name="dn">Object's distinguished name</param>
        /// <returns>The domain distinguishe name if the object is an Active Directory object, otherwise empty if from the local directory.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ParseDomainDnFromDN(string dn)
        {
            string retValue = string.Empty;

            // Parse the dn settings
            int index = dn.IndexOf("dc=", StringComparison.InvariantCultureIgnoreCase);

            if (index >= 0)
            {
                // Everything from the first "dc=" onward is kept, case-insensitively, e.g.
                // "CN=Bob,OU=Staff,DC=corp,DC=com" gives "DC=corp,DC=com". A null dn throws before
                // this point.
                retValue = dn.Substring(index);
            }
            else
                retValue = string.Empty;

            return retValue;
        }

        /// <summary>
        /// Parses the domain name from an object distinguished name.
        /// </summary>
        /// <param name="dn">Object's distinguished name</param>
        /// <returns>The domain name if the object is an Active Directory object, otherwise empty if from the local directory</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ParseDomainNameFromDN(string dn)
        {
            string retValue = string.Empty;

            // Parse the dn settings
            int index = dn.IndexOf("dc=", StringComparison.InvariantCultureIgnoreCase);

            if (index >= 0)
            {
                // Get the partitions
                string[] partitions = dn.Substring(index).Split(new string[] { " ", ",", ";", "=" }, StringSplitOptions.RemoveEmptyEntries);

                // Combine the dc's
                retValue = string.Join(".", partitions);

                // Remove the dc=
                retValue = Regex.Replace("." + retValue, @"\.dc\.", ".", RegexOptions.IgnoreCase).Substring(1);
            }

            return retValue;
        }

        /// <summary>
        /// Returns the property of a specified object searching Active Directory using the current domain.
        /// </summary>
        /// <param name="objDn">Object distinguished name</param>
        /// <param name="attribute">Property name of the object</param>
        /// <param name="scopeMgmt">Scope Management used to connect to Active Directory</param>
        /// <returns>Value of the property of the object</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetPropertyValue(string objDn, string attribute, ScopeManagement scopeMgmt)
        {
            SearchResult result = null;
            result = GetSearchResultFromDn(objDn, scopeMgmt);

            // Return the result
            return GetPropertyValue(result, attribute).ToString();
        }

        /// <summary>
        /// Returns the property of a specified object searching Active Directory using the current domain.
        /// </summary>
        /// <param name="searchResult">SearchResult of the object</param>
        /// <param name="attribute">Property name of the object</param>
        /// <returns>Value of the property of the object</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static object GetPropertyValue(System.DirectoryServices.SearchResult searchResult, string attribute)
        {
            // Starting at string.Empty means a missing attribute or any failure returns "" instead
            // of null.
            object retVal = string.Empty;

            try
            {
                if (searchResult.Properties.Contains(attribute))
                    switch (attribute.ToLower())
                    {
                        case "exchangehomeserver":
                        case "exchangemdb":
                        case "msexchmailboxsecuritydescriptor":
                            // Exchange attributes get the object's objectCategory appended after
                            // ";", e.g. "CN=Server1;CN=Person,...".
                            retVal = searchResult.Properties[attribute][0];
                            if (searchResult.Properties.Contains("objectCategory"))
                                retVal += ";" + searchResult.Properties["objectCategory"][0];
                            break;

                        case "objectclass":
                        case "objectcategory":
                        case "memberof":
                        case "member":
                        case "proxyaddresses":
                        case "serverreferencebl":
                        case "otherhomephone":
                        case "msexchuservdisxserverdnar":
                        case "publicdelegates":
                            System.Collections.Generic.List<string> resultObejcts = new List<string>();
                            int count = searchResult.Properties[attribute].Count;
                            for (int thisIndex = 0; thisIndex < count; thisIndex++)
                                resultObejcts.Add(searchResult.Properties[attribute][thisIndex].ToString());

                            // Multi-valued attributes become one string with values in returned
                            // order separated by ";", e.g. two groups give "CN=A,...;CN=B,...".
                            retVal = string.Join(";", resultObejcts.ToArray());
                            break;

                        case "objectsid":
                            // The binary SID is read from offset 0 and returned in its "S-1-5-..."
                            // string form.
                            retVal = new System.Security.Principal.SecurityIdentifier((byte[])searchResult.Properties[attribute][0], 0).ToString();
                            break;

                        case "objectguid":
                            // The 16-byte binary GUID is returned in its hyphenated string form.
                            retVal = new Guid((byte[])searchResult.Properties[attribute][0]).ToString();
                            break;

                        case "pwdlastset":
                        case "lockouttime":
                        case "lastlogoff":
                        case "lastlogon":
                        case "lastlogontimestamp":
                        case "badpasswordtime":
                            DateTime datetime;

                            // This default stays if conversion throws, for example for
                            // Int64.MaxValue, which is beyond FromFileTime's range. The check
                            // below then reports it as "Never".
                            datetime = new DateTime(1601, 1, 1);
                            try
                            {
                                // FromFileTime converts to local time, so the same stored value
                                // prints differently on machines in different time zones.
                                datetime = DateTime.FromFileTime(Convert.ToInt64(searchResult.Properties[attribute][0]));
                            }
                            catch
                            {
                            }
                            // Invariant culture keeps the date text the same whatever the
                            // machine's locale.
                            retVal = (datetime.Date == DateTime.FromFileTimeUtc(0).Date) ? "Never" : datetime.ToString(DateTimeFormatInfo.InvariantInfo);
                            break;

                        case "-------":
                            TimeSpan tm = System.TimeSpan.FromTicks((long)searchResult.Properties[attribute][0]);

                            // Check for -0 tm
                            if (Math.Pow(-2, 63) == tm.Ticks)
                            {
                                retVal = "Never";
                                break;
                            }
                            else
                            {
                                // Check for days or minutes
                                if (attribute.Equals("maxPwdAge", StringComparison.InvariantCultureIgnoreCase) ||
                                    attribute.Equals("minPwdAge", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    double tmDays = tm.Days < 0 ? -tm.TotalDays : tm.TotalDays;
                                    retVal = tmDays.ToString();
                                    break;
                                }
                                else
                                {
                                    double tmMins = tm.TotalMinutes < 0 ? -tm.TotalMinutes : tm.TotalMinutes;
                                    retVal = tmMins.ToString();
                                }
                            }
                            break;

                        default:
                            // Other attributes return the first stored value as its raw object,
                            // without conversion.
                            retVal = searchResult.Properties[attribute][0];
                            break;
                    }
            }
            catch
            {
            }

            return retVal;
        }
      #endregion Methods
    }
}
