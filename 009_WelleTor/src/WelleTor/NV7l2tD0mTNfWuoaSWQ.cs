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
    public partial class ChartCategoryAxesType
    {
        private object[] itemsField;

        private XmlAttribute[] anyAttrField;

        /// <remarks/>
        [XmlAnyElement, XmlElement("ChartAxis", typeof(ChartAxisType))]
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
        public ChartCategoryAxesType()
        {
            InitializeRuntime();
            InitializeInstance(this);
        }
}
}
