// Rdl: the RDL 2008/01 report-definition schema classes (xsd.exe style) that WelleTor.RdlGenerator and
// TableRdlGenerator use. The first commit holds only some of the schema's enums (WelleTor.cs); these are the
// missing classes and choice enums, with only the members the two generators set, and the XmlElement /
// XmlChoiceIdentifier attributes that make XmlSerializer write valid RDL.
using System;
using System.Xml.Serialization;

namespace Rdl
{
    internal static class Ns
    {
        internal const string Rdl = "http://schemas.microsoft.com/sqlserver/reporting/2008/01/reportdefinition";
    }

    [Serializable]
    [XmlType(Namespace = Ns.Rdl)]
    [XmlRoot(Namespace = Ns.Rdl, IsNullable = false)]
    public partial class Report
    {
        [XmlElement("EmbeddedImages", typeof(EmbeddedImagesType))]
        [XmlElement("DataSources", typeof(DataSourcesType))]
        [XmlElement("Body", typeof(BodyType))]
        [XmlElement("DataSets", typeof(DataSetsType))]
        [XmlElement("Width", typeof(string))]
        [XmlElement("Page", typeof(PageType))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items;

        [XmlElement("ItemsElementName")]
        [XmlIgnore]
        public ItemsChoiceType80[] ItemsElementName;
    }

    [Serializable]
    [XmlType(Namespace = Ns.Rdl)]
    public partial class EmbeddedImagesType
    {
        [XmlElement("EmbeddedImage")]
        public EmbeddedImageType[] EmbeddedImage;
    }

    [Serializable]
    [XmlType(Namespace = Ns.Rdl)]
    public partial class EmbeddedImageType
    {
        [XmlAttribute(DataType = "normalizedString")]
        public string Name;

        [XmlElement("ImageData", typeof(string))]
        [XmlElement("MIMEType", typeof(string))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items;

        [XmlElement("ItemsElementName")]
        [XmlIgnore]
        public ItemsChoiceType78[] ItemsElementName;
    }

    [Serializable]
    [XmlType(Namespace = Ns.Rdl)]
    public partial class DataSourcesType
    {
        [XmlElement("DataSource")]
        public DataSourceType[] DataSource;
    }

    [Serializable]
    [XmlType(Namespace = Ns.Rdl)]
    public partial class DataSourceType
    {
        [XmlAttribute(DataType = "normalizedString")]
        public string Name;

        [XmlElement("ConnectionProperties", typeof(ConnectionPropertiesType))]
        [XmlElement("DataSourceReference", typeof(string))]
        public object[] Items;
    }

    [Serializable]
    [XmlType(Namespace = Ns.Rdl)]
    public partial class ConnectionPropertiesType
    {
        [XmlElement("ConnectString", typeof(string))]
        [XmlElement("DataProvider", typeof(string))]
        [XmlElement("IntegratedSecurity", typeof(bool))]
        [XmlElement("Prompt", typeof(string))]
        [XmlAnyElement]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items;

        [XmlElement("ItemsElementName")]
        [XmlIgnore]
        public ItemsChoiceType[] ItemsElementName;
    }

    [Serializable]
    [XmlType(Namespace = Ns.Rdl)]
    public partial class BodyType
    {
        [XmlElement("ReportItems", typeof(ReportItemsType))]
        [XmlElement("Height", typeof(string))]
        [XmlElement("Style", typeof(StyleType))]
        public object[] Items;
    }

    [Serializable]
    [XmlType(Namespace = Ns.Rdl)]
    public partial class StyleType
    {
        [XmlElement("BackgroundColor", typeof(string))]
        [XmlElement("BottomBorder", typeof(BorderType))]
        [XmlElement("Color", typeof(string))]
        [XmlElement("FontFamily", typeof(string))]
        [XmlElement("FontSize", typeof(string))]
        [XmlElement("FontWeight", typeof(string))]
        [XmlElement("LeftBorder", typeof(BorderType))]
        [XmlElement("RightBorder", typeof(BorderType))]
        [XmlElement("TextAlign", typeof(string))]
        [XmlElement("VerticalAlign", typeof(string))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items;

        [XmlElement("ItemsElementName")]
        [XmlIgnore]
        public ItemsChoiceType4[] ItemsElementName;
    }

    [Serializable]
    [XmlType(Namespace = Ns.Rdl)]
    public partial class BorderType
    {
        [XmlElement("Color", typeof(string))]
        [XmlElement("Style", typeof(string))]
        [XmlElement("Width", typeof(string))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items;

        [XmlElement("ItemsElementName")]
        [XmlIgnore]
        public ItemsChoiceType2[] ItemsElementName;
    }

    [Serializable]
    [XmlType(Namespace = Ns.Rdl)]
    public partial class ReportItemsType
    {
        [XmlElement("Image", typeof(ImageType))]
        [XmlElement("Tablix", typeof(TablixType))]
        [XmlElement("Textbox", typeof(TextboxType))]
        public object[] Items;
    }

    [Serializable]
    [XmlType(Namespace = Ns.Rdl)]
    public partial class DataSetsType
    {
        [XmlElement("DataSet")]
        public DataSetType[] DataSet;
    }

    [Serializable]
    [XmlType(Namespace = Ns.Rdl)]
    public partial class DataSetType
    {
        [XmlAttribute(DataType = "normalizedString")]
        public string Name;

        [XmlElement("Fields", typeof(FieldsType))]
        [XmlElement("Query", typeof(QueryType))]
        public object[] Items;
    }

    [Serializable]
    [XmlType(Namespace = Ns.Rdl)]
    public partial class QueryType
    {
        [XmlElement("CommandText", typeof(string))]
        [XmlElement("CommandType", typeof(string))]
        [XmlElement("DataSourceName", typeof(string))]
        [XmlElement("Timeout", typeof(uint))]
        [XmlAnyElement]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items;

        [XmlElement("ItemsElementName")]
        [XmlIgnore]
        public ItemsChoiceType1[] ItemsElementName;
    }

    [Serializable]
    [XmlType(Namespace = Ns.Rdl)]
    public partial class FieldsType
    {
        [XmlElement("Field")]
        public FieldType[] Field;
    }

    [Serializable]
    [XmlType(Namespace = Ns.Rdl)]
    public partial class FieldType
    {
        [XmlAttribute(DataType = "normalizedString")]
        public string Name;

        [XmlElement("DataField", typeof(string))]
        public object[] Items;
    }

    [Serializable]
    [XmlType(Namespace = Ns.Rdl)]
    public partial class PageType
    {
        [XmlElement("PageFooter", typeof(PageSectionType))]
        [XmlElement("PageHeader", typeof(PageSectionType))]
        [XmlElement("PageHeight", typeof(string))]
        [XmlElement("PageWidth", typeof(string))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items;

        [XmlElement("ItemsElementName")]
        [XmlIgnore]
        public ItemsChoiceType77[] ItemsElementName;
    }

    [Serializable]
    [XmlType(Namespace = Ns.Rdl)]
    public partial class PageSectionType
    {
        [XmlElement("Height", typeof(string))]
        [XmlElement("PrintOnFirstPage", typeof(bool))]
        [XmlElement("PrintOnLastPage", typeof(bool))]
        [XmlElement("ReportItems", typeof(ReportItemsType))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items;

        [XmlElement("ItemsElementName")]
        [XmlIgnore]
        public ItemsChoiceType76[] ItemsElementName;
    }

    [Serializable]
    [XmlType(Namespace = Ns.Rdl)]
    public partial class ImageType
    {
        [XmlAttribute(DataType = "normalizedString")]
        public string Name;

        [XmlElement("Height", typeof(string))]
        [XmlElement("Left", typeof(string))]
        [XmlElement("Sizing", typeof(ImageTypeSizing))]
        [XmlElement("Source", typeof(ImageTypeSource))]
        [XmlElement("Top", typeof(string))]
        [XmlElement("Value", typeof(string))]
        [XmlElement("Visibility", typeof(VisibilityType))]
        [XmlElement("Width", typeof(string))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items;

        [XmlElement("ItemsElementName")]
        [XmlIgnore]
        public ItemsChoiceType15[] ItemsElementName;
    }

    [Serializable]
    [XmlType(Namespace = Ns.Rdl)]
    public partial class VisibilityType
    {
        [XmlElement("Hidden", typeof(string))]
        [XmlElement("ToggleItem", typeof(string))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items;

        [XmlElement("ItemsElementName")]
        [XmlIgnore]
        public ItemsChoiceType7[] ItemsElementName;
    }

    [Serializable]
    [XmlType(Namespace = Ns.Rdl)]
    public partial class TextboxType
    {
        [XmlAttribute(DataType = "normalizedString")]
        public string Name;

        [XmlElement("CanGrow", typeof(bool))]
        [XmlElement("CanShrink", typeof(bool))]
        [XmlElement("Height", typeof(string))]
        [XmlElement("Left", typeof(string))]
        [XmlElement("Paragraphs", typeof(ParagraphsType))]
        [XmlElement("Style", typeof(StyleType))]
        [XmlElement("Top", typeof(string))]
        [XmlElement("Visibility", typeof(VisibilityType))]
        [XmlElement("Width", typeof(string))]
        [XmlAnyElement]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items;

        [XmlElement("ItemsElementName")]
        [XmlIgnore]
        public ItemsChoiceType14[] ItemsElementName;
    }

    [Serializable]
    [XmlType(Namespace = Ns.Rdl)]
    public partial class ParagraphsType
    {
        [XmlElement("Paragraph")]
        public ParagraphType[] Paragraph;
    }

    [Serializable]
    [XmlType(Namespace = Ns.Rdl)]
    public partial class ParagraphType
    {
        [XmlElement("Style", typeof(StyleType))]
        [XmlElement("TextRuns", typeof(TextRunsType))]
        [XmlAnyElement]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items;

        [XmlElement("ItemsElementName")]
        [XmlIgnore]
        public ItemsChoiceType12[] ItemsElementName;
    }

    [Serializable]
    [XmlType(Namespace = Ns.Rdl)]
    public partial class TextRunsType
    {
        [XmlElement("TextRun")]
        public TextRunType[] TextRun;
    }

    [Serializable]
    [XmlType(Namespace = Ns.Rdl)]
    public partial class TextRunType
    {
        [XmlElement("Label", typeof(string))]
        [XmlElement("Style", typeof(StyleType))]
        [XmlElement("Value", typeof(LocIDStringWithDataTypeAttribute))]
        [XmlAnyElement]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items;

        [XmlElement("ItemsElementName")]
        [XmlIgnore]
        public ItemsChoiceType11[] ItemsElementName;
    }

    [Serializable]
    [XmlType(Namespace = Ns.Rdl)]
    public partial class LocIDStringWithDataTypeAttribute
    {
        [XmlText]
        public string Value;
    }

    [Serializable]
    [XmlType(Namespace = Ns.Rdl)]
    public partial class TablixType
    {
        [XmlAttribute(DataType = "normalizedString")]
        public string Name;

        [XmlElement("Left", typeof(string))]
        [XmlElement("TablixBody", typeof(TablixBodyType))]
        [XmlElement("TablixColumnHierarchy", typeof(TablixHierarchyType))]
        [XmlElement("TablixRowHierarchy", typeof(TablixHierarchyType))]
        [XmlElement("Top", typeof(string))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items;

        [XmlElement("ItemsElementName")]
        [XmlIgnore]
        public ItemsChoiceType73[] ItemsElementName;
    }

    [Serializable]
    [XmlType(Namespace = Ns.Rdl)]
    public partial class TablixHierarchyType
    {
        [XmlElement("TablixMembers", typeof(TablixMembersType))]
        public object[] Items;
    }

    [Serializable]
    [XmlType(Namespace = Ns.Rdl)]
    public partial class TablixMembersType
    {
        [XmlElement("TablixMember")]
        public TablixMemberType[] TablixMember;
    }

    [Serializable]
    [XmlType(Namespace = Ns.Rdl)]
    public partial class TablixMemberType
    {
        [XmlElement("Group", typeof(GroupType))]
        [XmlElement("KeepWithGroup", typeof(TablixMemberTypeKeepWithGroup))]
        [XmlElement("RepeatOnNewPage", typeof(bool))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items;

        [XmlElement("ItemsElementName")]
        [XmlIgnore]
        public ItemsChoiceType72[] ItemsElementName;
    }

    [Serializable]
    [XmlType(Namespace = Ns.Rdl)]
    public partial class GroupType
    {
        [XmlAttribute(DataType = "normalizedString")]
        public string Name;

    }

    [Serializable]
    [XmlType(Namespace = Ns.Rdl)]
    public partial class TablixBodyType
    {
        [XmlElement("TablixColumns", typeof(TablixColumnsType))]
        [XmlElement("TablixRows", typeof(TablixRowsType))]
        public object[] Items;
    }

    [Serializable]
    [XmlType(Namespace = Ns.Rdl)]
    public partial class TablixColumnsType
    {
        [XmlElement("TablixColumn", typeof(TablixColumnType))]
        public object[] Items;
    }

    [Serializable]
    [XmlType(Namespace = Ns.Rdl)]
    public partial class TablixColumnType
    {
        [XmlElement("Width", typeof(string))]
        public object[] Items;
    }

    [Serializable]
    [XmlType(Namespace = Ns.Rdl)]
    public partial class TablixRowsType
    {
        [XmlElement("TablixRow", typeof(TablixRowType))]
        public object[] Items;
    }

    [Serializable]
    [XmlType(Namespace = Ns.Rdl)]
    public partial class TablixRowType
    {
        [XmlElement("Height", typeof(string))]
        [XmlElement("TablixCells", typeof(TablixCellsType))]
        public object[] Items;
    }

    [Serializable]
    [XmlType(Namespace = Ns.Rdl)]
    public partial class TablixCellsType
    {
        [XmlElement("TablixCell", typeof(TablixCellType))]
        public object[] Items;
    }

    [Serializable]
    [XmlType(Namespace = Ns.Rdl)]
    public partial class TablixCellType
    {
        [XmlElement("CellContents", typeof(CellContentsType))]
        public object[] Items;
    }

    [Serializable]
    [XmlType(Namespace = Ns.Rdl)]
    public partial class CellContentsType
    {
        [XmlElement("Textbox", typeof(TextboxType))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items;

        [XmlElement("ItemsElementName")]
        [XmlIgnore]
        public ItemsChoiceType71[] ItemsElementName;
    }

    [Serializable]
    [XmlType(Namespace = Ns.Rdl, IncludeInSchema = false)]
    public enum ItemsChoiceType80
    {
        Body,
        DataSets,
        DataSources,
        EmbeddedImages,
        Page,
        Width
    }

    [Serializable]
    [XmlType(Namespace = Ns.Rdl, IncludeInSchema = false)]
    public enum ItemsChoiceType78
    {
        ImageData,
        MIMEType
    }

    [Serializable]
    [XmlType(Namespace = Ns.Rdl, IncludeInSchema = false)]
    public enum ItemsChoiceType77
    {
        PageFooter,
        PageHeader,
        PageHeight,
        PageWidth
    }

    [Serializable]
    [XmlType(Namespace = Ns.Rdl, IncludeInSchema = false)]
    public enum ItemsChoiceType76
    {
        Height,
        PrintOnFirstPage,
        PrintOnLastPage,
        ReportItems
    }

    [Serializable]
    [XmlType(Namespace = Ns.Rdl, IncludeInSchema = false)]
    public enum ItemsChoiceType73
    {
        Left,
        TablixBody,
        TablixColumnHierarchy,
        TablixRowHierarchy,
        Top
    }

    [Serializable]
    [XmlType(Namespace = Ns.Rdl, IncludeInSchema = false)]
    public enum ItemsChoiceType72
    {
        Group,
        KeepWithGroup,
        RepeatOnNewPage
    }

    [Serializable]
    [XmlType(Namespace = Ns.Rdl, IncludeInSchema = false)]
    public enum ItemsChoiceType71
    {
        Textbox
    }

    [Serializable]
    [XmlType(Namespace = Ns.Rdl, IncludeInSchema = false)]
    public enum ItemsChoiceType15
    {
        Height,
        Left,
        Sizing,
        Source,
        Top,
        Value,
        Visibility,
        Width
    }

    [Serializable]
    [XmlType(Namespace = Ns.Rdl, IncludeInSchema = false)]
    public enum ItemsChoiceType7
    {
        Hidden,
        ToggleItem
    }

    [Serializable]
    [XmlType(Namespace = Ns.Rdl, IncludeInSchema = false)]
    public enum ItemsChoiceType4
    {
        BackgroundColor,
        BottomBorder,
        Color,
        FontFamily,
        FontSize,
        FontWeight,
        LeftBorder,
        RightBorder,
        TextAlign,
        VerticalAlign
    }

    [Serializable]
    [XmlType(Namespace = Ns.Rdl, IncludeInSchema = false)]
    public enum ItemsChoiceType2
    {
        Color,
        Style,
        Width
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = Ns.Rdl)]
    public enum TablixMemberTypeKeepWithGroup
    {
        None,
        Before,
        After
    }

}
