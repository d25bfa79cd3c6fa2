/*
 * Keeps, per application and form, lists of values entered into named controls, stored in an XML
 * file in the executable's directory. Every public call re-reads the whole file through Load,
 * which builds a dictionary from application name to its forms, each form mapping a control name
 * to a value list. SaveContent merges new values into that structure and rewrites the whole file
 * through ConvertToXmlString, while GetControlContent only reads. No state is held between calls,
 * so the file is the only shared store.
 */
using WelleTor;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace SelfServiceComman
{
  public class AutoCompletionContent
  {
    public string FormName = string.Empty;
    /// <summary>
    /// Key is the control name; in the file each list is one semicolon-joined List attribute on a
    /// Control element.
    /// </summary>
    public Dictionary<string, List<string>> ControlsWithContent = new Dictionary<string, List<string>>();

    /// <summary>
    /// Any exception, such as a missing file or an Application, Form or Control lacking a required
    /// attribute, is swallowed, and whatever was parsed before it is returned, so callers get an
    /// empty or partial dictionary rather than an error.
    /// </summary>
    private static Dictionary<string, List<AutoCompletionContent>> Load()
    {
      Dictionary<string, List<AutoCompletionContent>> autoCompletionContent = new Dictionary<string, List<AutoCompletionContent>>();
      try
      {
        foreach (XElement element1 in XElement.Load(Path.Combine(SSCommanVariables.GetExeDirectory, "AutoCompletionContent.xml")).Elements("Application"))
        {
          List<AutoCompletionContent> autoCompletionContentList = new List<AutoCompletionContent>();
          string key = element1.Attribute("Name").Value;
          foreach (XElement element2 in element1.Elements("Form"))
          {
            AutoCompletionContent completionContent = new AutoCompletionContent();
            completionContent.FormName = element2.Attribute("Name").Value;
            Dictionary<string, List<string>> dictionary = new Dictionary<string, List<string>>();
            // A Control without a Name attribute is stored under the empty key, a repeated control
            // name keeps its last list, and empty entries are dropped, so "a;;b" yields [a, b].
            foreach (XElement element3 in element2.Elements("Control"))
              dictionary[element3.Attribute("Name") != null ? element3.Attribute("Name").Value : string.Empty] = ((IEnumerable<string>) element3.Attribute("List").Value.Split(new string[1]
              {
                ";"
              }, StringSplitOptions.RemoveEmptyEntries)).ToList<string>();
            completionContent.ControlsWithContent = dictionary;
            autoCompletionContentList.Add(completionContent);
          }
          // A repeated Application name replaces the forms read for the earlier one.
          autoCompletionContent[key] = autoCompletionContentList;
        }
      }
      catch
      {
      }
      return autoCompletionContent;
    }

    /// <summary>
    /// Builds the same Application, Form and Control shape that Load reads, so a saved file can be
    /// loaded back.
    /// </summary>
    private static XElement ConvertToXmlString(
      Dictionary<string, List<AutoCompletionContent>> autoCompletionContent)
    {
      XElement xelement1 = new XElement((XName) "AutoCompletionContent");
      foreach (KeyValuePair<string, List<AutoCompletionContent>> keyValuePair1 in autoCompletionContent)
      {
        XElement xelement2 = new XElement((XName) "Application");
        xelement2.Add((object) new XAttribute((XName) "Name", (object) keyValuePair1.Key));
        foreach (AutoCompletionContent completionContent in keyValuePair1.Value)
        {
          XElement xelement3 = new XElement((XName) "Form");
          xelement3.Add((object) new XAttribute((XName) "Name", (object) completionContent.FormName));
          foreach (KeyValuePair<string, List<string>> keyValuePair2 in completionContent.ControlsWithContent)
          {
            XElement xelement4 = new XElement((XName) "Control");
            xelement4.Add((object) new XAttribute((XName) "Name", (object) keyValuePair2.Key));
            xelement4.Add((object) new XAttribute((XName) "List", (object) string.Join(";", (IEnumerable<string>) keyValuePair2.Value)));
            xelement3.Add((object) xelement4);
          }
          xelement2.Add((object) xelement3);
        }
        xelement1.Add((object) xelement2);
      }
      return xelement1;
    }

    /// <summary>
    /// Returns true only when loading, merging and writing all complete; otherwise message carries
    /// the exception text. Because Load swallows read errors, an unreadable file is treated as
    /// empty and is replaced on save by only the new content.
    /// </summary>
    public static bool SaveContent(
      string applicationName,
      string formName,
      Dictionary<string, string> controlsWithValue,
      out string message)
    {
      bool flag = false;
      message = string.Empty;
      try
      {
        Dictionary<string, List<AutoCompletionContent>> dictionary = AutoCompletionContent.Load();
        if (dictionary.ContainsKey(applicationName))
        {
          List<AutoCompletionContent> completionContentList = dictionary[applicationName];
          AutoCompletionContent completionContent = new AutoCompletionContent();
          if (completionContentList.Any<AutoCompletionContent>((Func<AutoCompletionContent, bool>) (o => o.FormName == formName)))
          {
            // Single throws if the file holds two forms with this name; the catch below turns that
            // into a false result with its message.
            completionContent = completionContentList.Single<AutoCompletionContent>((Func<AutoCompletionContent, bool>) (o => o.FormName == formName));
            foreach (KeyValuePair<string, string> keyValuePair in controlsWithValue)
            {
              if (completionContent.ControlsWithContent.ContainsKey(keyValuePair.Key))
              {
                // Values already present are not added again; new ones are appended after the
                // existing ones.
                if (!completionContent.ControlsWithContent[keyValuePair.Key].Contains(keyValuePair.Value))
                  completionContent.ControlsWithContent[keyValuePair.Key].Add(keyValuePair.Value);
              }
              else
                completionContent.ControlsWithContent[keyValuePair.Key] = new List<string>()
                {
                  keyValuePair.Value
                };
            }
          }
          else
          {
            // New form for a known application; each control starts with a one-item list.
            completionContent.FormName = formName;
            foreach (KeyValuePair<string, string> keyValuePair in controlsWithValue)
              completionContent.ControlsWithContent[keyValuePair.Key] = new List<string>()
              {
                keyValuePair.Value
              };
            completionContentList.Add(completionContent);
          }
          // The list was changed in place, so this stores the same reference back.
          dictionary[applicationName] = completionContentList;
        }
        else
        {
          AutoCompletionContent autoCompletionContent = new AutoCompletionContent();
          autoCompletionContent.FormName = formName;
          // Add cannot hit a duplicate key because the keys come from a dictionary.
          foreach (KeyValuePair<string, string> keyValuePair in controlsWithValue)
            autoCompletionContent.ControlsWithContent.Add(keyValuePair.Key, new List<string>()
            {
              keyValuePair.Value
            });
          dictionary[applicationName] = new List<AutoCompletionContent>()
          {
            autoCompletionContent
          };
        }
        // The whole file is rewritten from the merged dictionary under an AutoCompletionContent
        // root.
        AutoCompletionContent.ConvertToXmlString(dictionary).Save(Path.Combine(SSCommanVariables.GetExeDirectory, "AutoCompletionContent.xml"));
        flag = true;
        message = "Autocompletion-Inhalte erfolgreich gespeichert.";
      }
      catch (Exception ex)
      {
        message = ex.Message;
      }
      return flag;
    }

    /// <summary>
    /// Returns an empty dictionary when the file, application or form is missing; otherwise it
    /// returns the freshly loaded dictionary of that form. Unlike SaveContent, a duplicate form
    /// name makes Single throw to the caller here.
    /// </summary>
    public static Dictionary<string, List<string>> GetControlContent(
      string applicationName,
      string formName)
    {
      Dictionary<string, List<string>> dictionary = new Dictionary<string, List<string>>();
      Dictionary<string, List<AutoCompletionContent>> autoCompletionContent = AutoCompletionContent.Load();
      if (autoCompletionContent.ContainsKey(applicationName))
      {
        List<AutoCompletionContent> completionContentList = autoCompletionContent[applicationName];
        AutoCompletionContent completionContent = new AutoCompletionContent();
        if (completionContentList.Any<AutoCompletionContent>((Func<AutoCompletionContent, bool>) (o => o.FormName == formName)))
          dictionary = completionContentList.Single<AutoCompletionContent>((Func<AutoCompletionContent, bool>) (o => o.FormName == formName)).ControlsWithContent;
      }
      return dictionary;
    }
  }
}
