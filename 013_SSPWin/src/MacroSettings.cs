/*
 * Reads, merges, serializes and saves per-domain macro definitions kept as XML files, one file for
 * notification macros and one for management macros, with the isNotify flag choosing both the file
 * and the default set. LoadMacros returns a domain's file as an XML string, or an empty string
 * when the file is absent. GetInstanceFromXmlString turns that string into an Id-to-Description
 * dictionary and fills in the built-in defaults. GetXmlStringFromInstance writes the dictionary
 * back as MacroSettings/Macro XML, and Save writes such a string to the same path LoadMacros
 * reads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

namespace SelfServiceComman
{
    public class MacroSettings
    {
        /// <summary>
        /// Keyed by macro Id; each value is the Description text, not a full XML fragment.
        /// </summary>
        public Dictionary<string, string> Macros;
        /// <summary>
        /// Expression-bodied, so each access builds a fresh dictionary and callers cannot change
        /// the defaults. Each value is a Macro fragment; only its Description attribute is read.
        /// </summary>
        public static Dictionary<string, string> defNotifyMacros => new Dictionary<string, string>
        {
            {
                "AnnualLeaveCreated",
                "<Macro Id=\"AnnualLeaveCreated\" Description=\"{@Macro.Notify.AnnualLeaveCreated}\" />"
            },
            {
                "LettersCreated",
                "<Macro Id=\"LettersCreated\" Description=\"{@Macro.Notify.LettersCreated}\" />"
            },
            {
                "AnnualLeaveUpdated",
                "<Macro Id=\"AnnualLeaveUpdated\" Description=\"{@Macro.Notify.AnnualLeaveUpdated} {FolderName} - {OldEmployeeName} - {NewEmployeeName}\" />"
            },
            {
                "AnnualLeaveCancelled",
                "<Macro Id=\"AnnualLeaveCancelled\" Description=\"{@Macro.Notify.AnnualLeaveCancelled}\" />"
            },
            {
                "LetterConfirmed",
                "<Macro Id=\"LetterConfirmed\" Description=\"{@Macro.Notify.LetterConfirmed}\" />"
            }
        };

        /// <summary>
        /// Management counterpart of the notification defaults, used when isNotify is false.
        /// </summary>
        private static Dictionary<string, string> defMgmtMacros => new Dictionary<string, string>
        {
            {
                "AnnualLeaveStart",
                "<Macro Id=\"AnnualLeaveStart\" Description=\"{@Macro.Mgmt.AnnualLeaveStart}\" />"
            },
            {
                "AnnualLeaveStop",
                "<Macro Id=\"AnnualLeaveStop\" Description=\"{@Macro.Mgmt.AnnualLeaveStop}\" />"
            },
            {
                "LettersStart",
                "<Macro Id=\"LettersStart\" Description=\"{@Macro.Mgmt.LettersStart}\" />"
            },
            {
                "LettersConfirm",
                "<Macro Id=\"LettersConfirm\" Description=\"{@Macro.Mgmt.LettersConfirm}\" />"
            },
            {
                "LettersReBoxing",
                "<Macro Id=\"LettersReBoxing\" Description=\"{@Macro.Mgmt.LettersReBoxing} {erfasst} {nicht erfasst}\" />"
            }
        };

        public MacroSettings()
        {
            Macros = new Dictionary<string, string>();
        }

        /// <summary>
        /// A missing file yields an empty string. GetInstanceFromXmlString then fails to parse it
        /// and returns the defaults only. A malformed existing file makes XElement.Load throw here,
        /// uncaught.
        /// </summary>
        public static string LoadMacros(bool isNotify, string domain)
        {
            string path = Path.Combine(SSCommanVariables.GetConfigDirectory, domain, isNotify ? SSCommanVariables.MacroActionsFileName : SSCommanVariables.MacroMgmtFileName);
            if (!File.Exists(path))
            {
                return string.Empty;
            }
            XElement xElement = XElement.Load(path);
            return xElement.ToString();
        }

        public static MacroSettings GetInstanceFromXmlString(string xmlString, bool isNotify)
        {
            MacroSettings macroSettings = new MacroSettings();
            // Any parse failure, including an empty string, is swallowed. Entries stored before
            // the failure are kept.
            try
            {
                XElement xElement = XElement.Parse(xmlString);
                foreach (XElement item in xElement.Elements())
                {
                    // Because this assigns through the indexer, a duplicate Id keeps the last
                    // Description. A missing Id stores the entry under the empty key.
                    macroSettings.Macros[item.Attribute("Id")?.Value ?? string.Empty] = (item.Attribute("Description")?.Value ?? string.Empty);
                }
            }
            catch
            {
            }
            Dictionary<string, string> dictionary = isNotify ? defNotifyMacros : defMgmtMacros;
            foreach (KeyValuePair<string, string> item in dictionary)
            {
                // Only absent keys are filled, so a stored Description, even an empty one,
                // overrides the default. For example, input holding only AnnualLeaveCreated="X"
                // gives X plus the other four notification defaults.
                if (!macroSettings.Macros.ContainsKey(item.Key))
                {
                    macroSettings.Macros[item.Key] = XElement.Parse(item.Value).Attribute("Description").Value;
                }
            }
            return macroSettings;
        }

        /// <summary>
        /// Any exception while building the XML leaves the result as an empty string.
        /// </summary>
        public string GetXmlStringFromInstance()
        {
            string result = string.Empty;
            try
            {
                XElement xElement = new XElement("MacroSettings");
                foreach (KeyValuePair<string, string> macro in Macros)
                {
                    XElement xElement2 = new XElement("Macro");
                    xElement2.Add(new XAttribute("Id", macro.Key));
                    xElement2.Add(new XAttribute("Description", macro.Value));
                    xElement.Add(xElement2);
                }
                result = xElement.ToString();
            }
            catch (Exception)
            {
            }
            return result;
        }

        /// <summary>
        /// The string is parsed before anything is written, so malformed XML fails without touching
        /// the file. On failure the exception text is returned through message; on success, a fixed
        /// confirmation text is returned.
        /// </summary>
        public static bool Save(bool isNotify, string domain, string xmlString, out string message)
        {
            bool result = false;
            message = string.Empty;
            try
            {
                XElement xElement = XElement.Parse(xmlString);
                xElement.Save(isNotify ? Path.Combine(SSCommanVariables.GetConfigDirectory, domain, SSCommanVariables.MacroActionsFileName) : Path.Combine(SSCommanVariables.GetConfigDirectory, domain, SSCommanVariables.MacroMgmtFileName));
                message = "Erfolgreich gespeichert!";
                result = true;
            }
            catch (Exception ex)
            {
                message = ex.Message;
                result = false;
            }
            return result;
        }
    }
}
