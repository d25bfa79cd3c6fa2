/*
 * Writes a dictionary of attribute values onto a directory object through System.DirectoryServices
 * and returns a status message. The string overload of UpdateObject finds the domain's configured
 * scope and domain controller, opens a DirectoryEntry, and passes it to the entry overload. The
 * entry overload calls SetAttribute once per dictionary key and then commits the entry.
 * SetAttribute chooses how to handle each value by the lowercased attribute name, and in
 * PropertyUpdate mode it commits after each attribute. Group membership changes are written to the
 * group entries, which are bound through the ConnectedDC value that the first overload stores on
 * the scope.
 */
using System.Collections.Generic;
using System;
using System.DirectoryServices;
using System.IO;
using System.Linq;
using GeneralLib;
using SelfServiceComman;
using System.Runtime.CompilerServices;
using ADUtil = GeneralLib.ADUtil;

namespace ADLibrary
{
  /// <summary>
  /// Keeps no state of its own; connection data travels through the ScopeManagement argument and
  /// its ConnectedDC property.
  /// </summary>
  public  class ADObjectCreationUtil
    { 
      /// <summary>
      /// Looks up the scope by the lowercased domain name, so "CORP" and "corp" find the same
      /// entry. With no configured scope, the entry is opened without a server name or explicit
      /// credentials.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public static string UpdateObject(string objectDn, Dictionary<string, object> objData, ADUtil.AttributeUpdationMode updateMode, string domain, out bool success, AuditType audittype, string language, out string message)
        {
            ScopeManagement scopeMgmt;
            string message1;
            scopeMgmt = DomainSettings.ConfiguredScopes.ContainsKey(domain.ToLower()) ? DomainSettings.ConfiguredScopes[domain.ToLower()] : null;
            message = string.Empty;
            // The message from GetConnectedDC is discarded here. An empty result, like a missing
            // scope, leads to a serverless path below.
            string robustIP = scopeMgmt == null ? string.Empty : ADCommonMethods.GetConnectedDC(scopeMgmt, out message1);
            if (scopeMgmt != null)
            {
                // Stored so that SetAttribute binds group entries on this same domain controller
                // when it changes membership.
                scopeMgmt.ConnectedDC = robustIP;
            }
            string entryPath = "";
            if (string.IsNullOrEmpty(robustIP))
            {
                entryPath = string.Format("LDAP://{0}", objectDn);
            }
            else
            {
                entryPath = string.Format("LDAP://{0}/{1}", robustIP, objectDn);
            }

            // Credentials are passed only when the scope has a non-empty password; otherwise the
            // entry binds in the current security context.
            DirectoryEntry objEntry = scopeMgmt == null || string.IsNullOrEmpty(scopeMgmt.Password) ? new DirectoryEntry(entryPath) : new DirectoryEntry(entryPath, scopeMgmt.Username, scopeMgmt.Password);
            return UpdateObject(objEntry, objData, updateMode, scopeMgmt, audittype, out success, language, out message);
        }
      /// <summary>
      /// Applies each pair through SetAttribute, collects their messages one per line, then commits
      /// once. allSet turns false if any call hit its outer catch, while success keeps only the
      /// last call's out value because each iteration overwrites it. The result is true when both
      /// hold, or when no message was collected. An empty dictionary collects nothing, commits,
      /// reports success and returns the default text.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public static string UpdateObject(DirectoryEntry objEntry, Dictionary<string, object> objData, ADUtil.AttributeUpdationMode updateMode, ScopeManagement scopeMgmt, AuditType audittype, out bool success, string language, out string message)
        {
            message = string.Empty;
            success = false;
            bool allSet = true;
            foreach (KeyValuePair<string, object> obj in objData)
            {
                string message1 = string.Empty;
                allSet &= SetAttribute(objEntry, obj.Key, obj.Value, updateMode, scopeMgmt, audittype, out success, language, out message1);
                if (!string.IsNullOrWhiteSpace(message1))
                    message += message1 + Environment.NewLine;
            }
            try
            {
                objEntry.CommitChanges();
                success = (success && allSet) || string.IsNullOrWhiteSpace(message);
            }
            catch (Exception ex)
            {
                message += ex.Message;
                // In ReCreateObject mode a failed commit deletes the entry and its subtree. The
                // message is then replaced by a newline and the commit error alone.
                if (updateMode == ADUtil.AttributeUpdationMode.ReCreateObject)
                {
                    objEntry.DeleteTree();
                    message = string.Format("{0}{1}", Environment.NewLine, ex.Message);
                }
            }
            // A blank message means nothing was reported, so the default text is returned: the
            // localized unlock text for unlock audits that have a language, otherwise the fixed
            // key.
            if (string.IsNullOrWhiteSpace(message))
            {
                if (audittype == AuditType.UnlockUser && !string.IsNullOrEmpty(language))
                    message = LanguageSettings.GetLanguageValue("msgUnlockSuccess", language);
                else
                    message = "USER_PROFILE_UPDATED";
            }
            return message;
        }
      /// <summary>
      /// Returns false only when a step throws outside the inner per-value catches. Success becomes
      /// true only after an immediate commit in PropertyUpdate mode. The casts below run before the
      /// try, so an argument of the wrong type throws back to the caller.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      private static bool SetAttribute(object entry, object ldapAttr, object attrValue, ADUtil.AttributeUpdationMode updateMode, object scopeMgmt, AuditType audittype, out bool success, object language, out string message)
        {
            byte[] bytes;
            int count;
            bool attributeExists;
            message = string.Empty;
            success = false;
            attributeExists = true;
            DirectoryEntry objEntry = (DirectoryEntry)entry;
            ScopeManagement scope = (ScopeManagement)scopeMgmt;
            string lang = (string)language;
            try
            {
                bool attributeSet = false;
                // Only the switch uses the lowercased name; property access and messages keep the
                // ldapAttr string as passed.
                string ldap_attribute_name = ((string)ldapAttr).ToLower();
                switch (ldap_attribute_name)
                {
                    case "member":
                        // Each ';'-separated piece names a group. Example:
                        // "distinguishedname=CN=A,DC=x;yourvalue:CN=B,DC=x" adds this object to A
                        // and removes it from B. attributeSet stays false, so this case never
                        // reaches the per-attribute commit and leaves success false.
                        string[] attrValuesArr = attrValue.ToString().Split(new char[] { ';' });
                        foreach (string val in attrValuesArr)
                        {
                            string groupDn = string.Empty;
                            DirectoryEntry singlevalueobj = null;
                            try
                            {
                                // The prefix test is case-sensitive and runs on the trimmed piece.
                                if (val.Trim().StartsWith("distinguishedname="))
                                {
                                    groupDn = val.Trim().Replace("distinguishedname=", string.Empty);
                                    if (scopeMgmt != null && !string.IsNullOrEmpty(scope.Password))
                                    {
                                        singlevalueobj = new DirectoryEntry(string.Format("LDAP://{0}/{1}", scope.ConnectedDC, groupDn), scope.Username, scope.Password);
                                    }
                                    else
                                    {
                                        singlevalueobj = new DirectoryEntry(string.Format("LDAP://{0}", groupDn));
                                    }
                                    // Needs the object's distinguishedName to be present; if it is
                                    // missing, the indexer throws and the error is caught for this
                                    // group only.
                                    singlevalueobj.Properties["member"].Add(objEntry.Properties["distinguishedName"][0].ToString());
                                }
                                else
                                {
                                    groupDn = val.Trim().Replace("yourvalue:", string.Empty);
                                    if (scopeMgmt != null && !string.IsNullOrEmpty(scope.Password))
                                    {
                                        singlevalueobj = new DirectoryEntry(string.Format("LDAP://{0}/{1}", scope.ConnectedDC, groupDn), scope.Username, scope.Password);
                                    }
                                    else
                                    {
                                        singlevalueobj = new DirectoryEntry(string.Format("LDAP://{0}", groupDn));
                                    }
                                    singlevalueobj.Properties["member"].Remove(objEntry.Properties["distinguishedName"][0].ToString());
                                }
                                // Each group is committed on its own, and a failure is appended to
                                // message so the remaining groups are still processed.
                                singlevalueobj.CommitChanges();
                            }
                            catch (Exception ex1)
                            {
                                message = string.Concat(message, ex1.Message);
                            }
                        }
                        break;
                    case "unreadable_attr_01":
                    case "unreadable_attr_02":
                    case "unreadable_attr_03":
                        // These names make no change, but setting attributeSet still lets
                        // PropertyUpdate mode commit and report them.
                        attributeSet = true;
                        break;
                    case "unreadable_attr_04":
                        attributeSet = true;
                        break;
                    case "unreadable_attr_05":
                        attributeSet = true;
                        if (attrValue == null || (attrValue != null && string.IsNullOrWhiteSpace(attrValue.ToString())))
                        {
                            objEntry.Properties[(string)ldapAttr].Value = null;
                            break;
                        }
                        int testInteger;
                        // Text that is not an integer falls back to 2: "abc" stores 2, while "7"
                        // stores 7.
                        testInteger = int.TryParse(attrValue.ToString(), out testInteger) ? testInteger : 2;
                        // An existing value is replaced; a missing attribute gets the value added.
                        if (objEntry.Properties.Contains((string)ldapAttr))
                        {
                            objEntry.Properties[(string)ldapAttr].Value = testInteger;
                            break;
                        }
                        objEntry.Properties[(string)ldapAttr].Add(testInteger);
                        break;
                    case "unreadable_attr_06":
                    case "unreadable_attr_07":
                    case "unreadable_attr_08":
                    case "unreadable_attr_09":
                        attributeSet = true;
                        // Null or empty leaves the attribute untouched, unlike the default case,
                        // which clears it; "fid_remove" is the value that clears it.
                        if (attrValue == null || string.IsNullOrEmpty(attrValue.ToString()))
                        {
                            break;
                        }
                        if (attrValue.ToString() == "fid_remove")
                        {
                            objEntry.Properties[(string)ldapAttr].Value = null;
                            break;
                        }
                        // A value that names an existing file stores that file's bytes. Any other
                        // value must be Base64 text, and invalid text throws FormatException into
                        // the outer catch.
                        if (File.Exists(attrValue.ToString()))
                        {
                            FileStream fStream = new FileStream(attrValue.ToString(), FileMode.Open, FileAccess.Read);
                            try
                            {
                                count = (int)fStream.Length;
                                bytes = new byte[count];
                                int numBytes = 0;
                                int dataRead;
                                // Read may return fewer bytes than requested, so the loop fills
                                // the buffer from numBytes onward until Read returns 0.
                                while ((dataRead = fStream.Read(bytes, numBytes, count - numBytes)) > 0)
                                {
                                    numBytes += dataRead;
                                }
                            }
                            finally
                            {
                                // Closes the stream even when a read throws.
                                fStream.Close();
                            }
                        }
                        else
                            bytes = Convert.FromBase64String(attrValue.ToString());
                        objEntry.Properties[(string)ldapAttr].Value = bytes;
                        break;
                    case "unreadable_attr_10":
                    case "unreadable_attr_11":
                    case "unreadable_attr_12":
                    case "unreadable_attr_13":
                    case "unreadable_attr_14":
                    case "unreadable_attr_15":
                    case "unreadable_attr_16":
                    case "unreadable_attr_17":
                        attributeSet = true;
                        // A null attrValue throws here and ends in the outer catch with a false
                        // return.
                        string[] binaryValuesArr = attrValue.ToString().Split(new char[] { ';' });
                        foreach (string eachval in binaryValuesArr)
                        {
                            string trimmedValue = string.Empty;
                            try
                            {
                                // The prefixes work the other way round from the member case:
                                // "yourvalue:" adds the rest, and any other piece is removed after
                                // "distinguishedname=" is stripped. Example: "yourvalue:a;b" adds
                                // "a" and removes "b". A failing value is appended to message, and
                                // the loop continues.
                                if (eachval.Trim().StartsWith("yourvalue:"))
                                {
                                    trimmedValue = eachval.Trim().Replace("yourvalue:", string.Empty);
                                    objEntry.Properties[(string)ldapAttr].Add(trimmedValue);
                                }
                                else
                                {
                                    trimmedValue = eachval.Trim().Replace("distinguishedname=", string.Empty);
                                    objEntry.Properties[(string)ldapAttr].Remove(trimmedValue);
                                }
                            }
                            catch (Exception ex2)
                            {
                                message = string.Concat(message, ex2.Message);
                            }
                        }
                        break;
                    default:
                        attributeSet = true;
                        // Null or whitespace clears the attribute, an existing attribute is
                        // overwritten, and a missing one gets the value added.
                        if (attrValue == null || (attrValue != null && string.IsNullOrWhiteSpace(attrValue.ToString())))
                        {
                            objEntry.Properties[(string)ldapAttr].Value = null;
                        }
                        else if (objEntry.Properties.Contains((string)ldapAttr))
                        {
                            objEntry.Properties[(string)ldapAttr].Value = attrValue;
                        }
                        else
                        {
                            objEntry.Properties[(string)ldapAttr].Add(attrValue);
                        }
                        break;
                }

                // Other modes leave the change pending until the single commit in UpdateObject.
                if (attributeSet && updateMode == ADUtil.AttributeUpdationMode.PropertyUpdate)
                {
                    objEntry.CommitChanges();
                    success = true;
                    if ((audittype == AuditType.UnlockUser) && !string.IsNullOrEmpty(lang))
                    {
                        // The localized template receives the attribute name as {0} and a newline
                        // as {1}.
                        message = string.Format(LanguageSettings.GetLanguageValue("lblChgd", lang), ldapAttr, Environment.NewLine);
                    }
                    else
                        message = string.Format("lblChgd", ldapAttr, Environment.NewLine);
                }
            }
            catch (Exception ex)
            {
                // Format arguments are the attribute name, the exception text and a newline. The
                // false return makes allSet false in UpdateObject.
                if ((audittype == AuditType.UnlockUser) && !string.IsNullOrEmpty(lang))
                {
                    message = string.Format(LanguageSettings.GetLanguageValue("msgUnexpectederr", lang), ldapAttr, ex.Message, Environment.NewLine);
                }
                else
                    message = string.Format("msgUnexpectederr", ldapAttr, ex.Message, Environment.NewLine);
                attributeExists = false;
            }
            return attributeExists;
        }
    }
}
