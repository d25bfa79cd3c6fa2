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
    public partial class ChartAxisTitleType
    {
        private object[] itemsField;

        private ItemsChoiceType26[] itemsElementNameField;

        private XmlAttribute[] anyAttrField;

        /// <remarks/>
        [XmlChoiceIdentifier("ItemsElementName"), XmlAnyElement, XmlElement("Caption", typeof(StringLocIDType)), XmlElement("Position", typeof(string)), XmlElement("Style", typeof(StyleType)), XmlElement("TextOrientation", typeof(string))]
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
        [XmlIgnore, XmlElement("ItemsElementName")]
        public ItemsChoiceType26[] ItemsElementName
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
        public ChartAxisTitleType()
        {
            InitializeRuntime();
            InitializeInstance(this);
        }
}
}
