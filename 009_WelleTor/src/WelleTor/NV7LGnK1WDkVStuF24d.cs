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
    public partial class ChartAreaType
    {
        private object[] itemsField;

        private ItemsChoiceType35[] itemsElementNameField;

        private string nameField;

        private XmlAttribute[] anyAttrField;

        /// <remarks/>
        [XmlElement("AlignOrientation", typeof(string)), XmlElement("Style", typeof(StyleType)), XmlChoiceIdentifier("ItemsElementName"), XmlElement("EquallySizedAxesFont", typeof(string)), XmlElement("ChartThreeDProperties", typeof(ChartThreeDPropertiesType)), XmlElement("ChartValueAxes", typeof(ChartValueAxesType)), XmlElement("ChartInnerPlotPosition", typeof(ChartElementPositionType)), XmlAnyElement, XmlElement("Hidden", typeof(string)), XmlElement("AlignWithChartArea", typeof(string)), XmlElement("ChartElementPosition", typeof(ChartElementPositionType)), XmlElement("ChartCategoryAxes", typeof(ChartCategoryAxesType)), XmlElement("ChartAlignType", typeof(ChartAlignTypeType))]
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
        public ItemsChoiceType35[] ItemsElementName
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
        [XmlAttribute(DataType="normalizedString")]
        public string Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
{
return this.nameField;
}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
{
this.nameField = value;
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
        public ChartAreaType()
        {
            InitializeRuntime();
            InitializeInstance(this);
        }
}
}
