/*
 * Converts a schedule's metadata to and from an XML string. GetSchedulerFromString reads an
 * Attributes element into the public fields. It then chooses a child element by ScheType and
 * passes that element's XML to the matching schedule type's parser. The TargetObj element is kept
 * as raw XML text in TargetStr. GetStringFromInstance writes the same attribute names under a
 * ScheObj root, and both directions format dates with the invariant culture.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Xml.Linq;

namespace GeneralLib.SchedulerUtil
{
    public class ASNScheduler
    {
        #region Properties And Members
        public DateTime LastRun;
        public DateTime NextRun;

        public string Message;
        public ScheduleType ScheType;
        public ScheduleBase ScheInstance;

        public string ScheduleName;
        public string ScheduleId;

        public string TargetStr;

        public ScheduleStatus Status;
        public string CreatedBy;
        public DateTime CreatedOn;
        public DateTime LastModified;

        public string TargetDomain;

        public bool IsReporting;

        #endregion

        #region Method

        #region Constructor

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ASNScheduler()
        {
            // MinValue marks dates that are not yet set, while ScheduleId, ScheInstance and
            // TargetStr stay null. ScheInstance and TargetStr must be assigned before
            // GetStringFromInstance is called, because it parses both.
            LastRun = DateTime.MinValue;
            NextRun = DateTime.MinValue;
            Message = string.Empty;
            ScheduleName = string.Empty;
            CreatedBy = string.Empty;
            CreatedOn = DateTime.MinValue;
            LastModified = DateTime.MinValue;
            TargetDomain = string.Empty;
            // IsReporting defaults to true and is neither written to nor read from the XML.
            IsReporting = true;
        }
        #endregion

        #region Static Method
        public static ParameterizedThreadStart DelTarget;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ASNScheduler GetSchedulerFromString(string xmlStr)
        {
            ASNScheduler result = new ASNScheduler();
            // XElement.Parse throws on malformed XML. The Attributes element and every attribute
            // read below must be present, otherwise reading .Value fails.
            XElement root = XElement.Parse(xmlStr);
            XElement attrElement = root.Element("Attributes");

            // Parsing with the invariant culture matches the text written by
            // GetStringFromInstance, so stored dates do not depend on the machine's locale.
            result.LastRun = DateTime.Parse(attrElement.Attribute("LastRun").Value, CultureInfo.InvariantCulture);
            result.NextRun = DateTime.Parse(attrElement.Attribute("NextRun").Value, CultureInfo.InvariantCulture);
            result.CreatedOn = DateTime.Parse(attrElement.Attribute("CreatedOn").Value, CultureInfo.InvariantCulture);
            result.LastModified = DateTime.Parse(attrElement.Attribute("LastModified").Value, CultureInfo.InvariantCulture);
            result.ScheduleId = attrElement.Attribute("ScheduleId").Value;
            result.ScheduleName = attrElement.Attribute("ScheduleName").Value;
            result.CreatedBy = attrElement.Attribute("CreatedBy").Value;
            result.Message = attrElement.Attribute("Message").Value;
            result.TargetDomain = attrElement.Attribute("TargetDomain").Value;
            // Enum.Parse expects the member name, which is what XAttribute writes for an enum
            // value. It is case-sensitive and throws on an unknown name.
            result.ScheType = (ScheduleType)Enum.Parse(typeof(ScheduleType), attrElement.Attribute("ScheType").Value);
            result.Status = (ScheduleStatus)Enum.Parse(typeof(ScheduleStatus), attrElement.Attribute("Status").Value);

            // A schedule child that is missing is replaced by an empty element of the same name,
            // so the parser receives, for example, "<DailySchedule />". ScheType values with no
            // case here leave ScheInstance null.
            switch (result.ScheType)
            {
                case ScheduleType.Daily:
                    result.ScheInstance = DailySchedule.GetInstanceFromString((root.Element("DailySchedule") ?? new XElement("DailySchedule")).ToString());
                    break;
                case ScheduleType.Once:
                    result.ScheInstance = OnceSchedule.GetInstanceFromString((root.Element("OnceSchedule") ?? new XElement("OnceSchedule")).ToString());
                    break;
                case ScheduleType.Weekly:
                    result.ScheInstance = WeeklySchedule.GetInstanceFromString((root.Element("WeeklySchedule") ?? new XElement("WeeklySchedule")).ToString());
                    break;
                case ScheduleType.Monthly:
                    result.ScheInstance = MonthlySchedule.GetInstanceFromString((root.Element("MonthlySchedule") ?? new XElement("MonthlySchedule")).ToString());
                    break;
            }

            // TargetStr holds the whole element including its tags. When TargetObj is absent it
            // becomes "<TargetObj></TargetObj>", which GetStringFromInstance can parse back.
            result.TargetStr = (root.Element("TargetObj") ?? new XElement("TargetObj", string.Empty)).ToString();

            return result;
        }
        #endregion

        #region Public Method
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetStringFromInstance()
        {
            XElement root = new XElement("ScheObj");

            //output public attribute
            XElement attrElement = new XElement("Attributes");
            // These attribute names must stay identical to the ones read in
            // GetSchedulerFromString, or a saved schedule cannot be loaded.
            attrElement.Add(new object[]
            {
                new XAttribute("ScheduleName", ScheduleName),
                new XAttribute("ScheduleId", ScheduleId),
                new XAttribute("ScheType", ScheType),
                new XAttribute("Status", Status),
                new XAttribute("Message", Message),
                new XAttribute("TargetDomain", TargetDomain),
                new XAttribute("CreatedBy", CreatedBy),
                new XAttribute("CreatedOn", CreatedOn.ToString(CultureInfo.InvariantCulture)),
                new XAttribute("LastModified", LastModified.ToString(CultureInfo.InvariantCulture)),
                new XAttribute("LastRun", LastRun.ToString(CultureInfo.InvariantCulture)),
                new XAttribute("NextRun", NextRun.ToString(CultureInfo.InvariantCulture))
            });
            root.Add(attrElement);

            // The schedule's own XML is parsed back into an element so it nests as a child. When
            // loading, the reader looks this child up by the element name that matches ScheType.
            XElement instanceElement = XElement.Parse(ScheInstance.GetStringFromInstance());
            root.Add(instanceElement);

            //output property :TargetObj
            root.Add(XElement.Parse(TargetStr));

            // The output contains Attributes, then the schedule element, then TargetObj. Because
            // the reader finds each child by name, their order does not matter.
            return root.ToString();
        }
        #endregion
         
        #endregion
    }
}
