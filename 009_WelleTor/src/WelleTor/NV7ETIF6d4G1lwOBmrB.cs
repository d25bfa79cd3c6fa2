using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Xml;
using System.Xml.Serialization;

namespace Rdl
{
    [GeneratedCode("xsd", "2.0.50727.3038"), DebuggerStepThrough, Serializable, DesignerCategory("code"), XmlType(Namespace="http://schemas.microsoft.com/sqlserver/reporting/2008/01/reportdefinition")]
    public partial class ChartTickMarksType
    {
        private object[] itemsField;

        private ItemsChoiceType28[] itemsElementNameField;

        private XmlAttribute[] anyAttrField;

        /// <remarks/>
        [XmlElement("IntervalOffsetType", typeof(string)), XmlChoiceIdentifier("ItemsElementName"), XmlElement("Interval", typeof(string)), XmlElement("Enabled", typeof(string)), XmlElement("Style", typeof(StyleType)), XmlElement("Length", typeof(string)), XmlElement("IntervalType", typeof(string)), XmlElement("Type", typeof(string)), XmlAnyElement, XmlElement("IntervalOffset", typeof(string))]
        public object[] Items
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
{
return this.itemsField;
}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
{
this.itemsField = value;
}
        }

        /// <remarks/>
        [XmlElement("ItemsElementName"), XmlIgnore]
        public ItemsChoiceType28[] ItemsElementName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
{
return this.itemsElementNameField;
}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
{
this.itemsElementNameField = value;
}
        }

        /// <remarks/>
        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
{
return this.anyAttrField;
}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
{
this.anyAttrField = value;
}
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitializeRuntime()
{
RuntimeLoader.Initializer.Run();
}
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ChartTickMarksType()
        {
            InitializeRuntime();
            InitializeInstance(this);
        }
}
}
