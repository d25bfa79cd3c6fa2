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
    public partial class ChartFormulaParameterType
    {
        private object itemField;

        private ItemChoiceType itemElementNameField;

        private string nameField;

        private XmlAttribute[] anyAttrField;

        /// <remarks/>
        [XmlElement("Value", typeof(string)), XmlAnyElement, XmlChoiceIdentifier("ItemElementName"), XmlElement("Source", typeof(string))]
        public object Item
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
{
return this.itemField;
}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
{
this.itemField = value;
}
        }

        /// <remarks/>
        [XmlIgnore]
        public ItemChoiceType ItemElementName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
{
return this.itemElementNameField;
}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
{
this.itemElementNameField = value;
}
        }

        /// <remarks/>
        [XmlAttribute]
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
        public ChartFormulaParameterType()
        {
            InitializeRuntime();
            InitializeInstance(this);
        }
}
}
