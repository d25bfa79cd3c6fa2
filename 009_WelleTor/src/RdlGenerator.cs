/*
 * Builds a report definition as an object tree of Rdl types and serializes it to a stream with
 * XmlSerializer. WriteXml calls CreateReport, which assembles the embedded image, data source,
 * body, data set, width and page sections in that order. Each section comes from small factory
 * methods that fill parallel Items and ItemsElementName arrays. Settings come from
 * exportParameter, cast to ExportParameter wherever it is read, and the field lists come from
 * AllFields and SelectedFields. The order matters because ImageData clears availableImage on a
 * load failure before the body reads it, and CreateReportItems creates the TableRdlGenerator in
 * tableGen that the body and footer textboxes then use to build their paragraphs.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections.Generic;
using System.Globalization;
using Rdl;

namespace WelleTor
{
    /// <summary>
    /// This class generates a RDL file and fills it with data.
    /// </summary>
    internal class RdlGenerator
    {
        /// <summary>
        /// Names that become the data set's field definitions, one FieldType per entry. It must be
        /// set before WriteXml, because CreateFields reads its Count.
        /// </summary>
        private List<string> m_allFields;
        /// <summary>
        /// Handed to the table generator as its Fields, so only the body table uses this list.
        /// </summary>
        private List<string> m_selectedFields;
        /// <summary>
        /// Must hold an ExportParameter. Every read casts it, so any other type makes the cast
        /// throw InvalidCastException during WriteXml.
        /// </summary>
        public object exportParameter;
        /// <summary>
        /// Last colour picked by GetTextFontColor. A theme the switch does not list leaves it at
        /// its previous value, which is "Black" from the constructor on a fresh instance.
        /// </summary>
        private Object fontColor;
        /// <summary>
        /// TableRdlGenerator created in CreateReportItems. The textbox builders cast and use it, so
        /// they depend on the body having been built first.
        /// </summary>
        private Object tableGen;
        /// <summary>
        /// Starts true and is set false when ImageData cannot load or encode the image. Both the
        /// logo visibility and the textbox left offset read it.
        /// </summary>
        private bool availableImage;

        public string GetTextFontColor
        {
            get
            {
                string theme = ((ExportParameter)exportParameter).Theme;

                switch (theme)
                {
                    case "Light": case "Gray":
                        fontColor = "Black";
                        break;
                    case "Lilac": case "Blue":
                        fontColor = "#4F1E68";
                        break;
                    case "Orange County": case "Red":
                        fontColor = "#593224";
                        break;
                    case "Dark Blue": case "Green":
                        fontColor = "#243227";
                        break;
                    // An unknown theme changes nothing, so the colour returned is whatever
                    // fontColor already held.
                    default:
                        break;
                }

                return (String)fontColor;
            }
        }

        public List<string> AllFields
        {
            get { return m_allFields; }
            set { m_allFields = value; }
        }

        public List<string> SelectedFields
        {
            get { return m_selectedFields; }
            set { m_selectedFields = value; }
        }

        /// <summary>
        /// Creates the report.
        /// </summary>
        private Report CreateReport()
        {
            // Items and ItemsElementName are parallel, so index i of one names the element for
            // index i of the other, and both must keep the same length and order. C# evaluates the
            // initializer left to right. CreateImageSource therefore runs before CreateBody, so
            // availableImage is settled when the logo is built. CreateBody runs before CreatePage,
            // so tableGen exists for the footer textboxes. "6.75in" is the report width.
            Report report = new Report();
            report.Items =
                new object[]
					{
						CreateImageSource(),
						CreateDataSources(),
						CreateBody(),
						CreateDataSets(),
						"6.75in",
						CreatePage()
					};
            report.ItemsElementName =
                new ItemsChoiceType80[]
					{
						ItemsChoiceType80.EmbeddedImages,
						ItemsChoiceType80.DataSources,
						ItemsChoiceType80.Body,
						ItemsChoiceType80.DataSets,
						ItemsChoiceType80.Width,
						ItemsChoiceType80.Page,
					};

            return report;
        }//CreateReport

        #region images
        /// <summary>
        /// Wraps the single logo image so the report carries it inline, whether or not it loaded.
        /// </summary>
        private EmbeddedImagesType CreateImageSource()
        {
            EmbeddedImagesType embeddedImages = new EmbeddedImagesType();
            embeddedImages.EmbeddedImage =
                new EmbeddedImageType[]
					{
						CreateImage()
					};
            return embeddedImages;
        }//CreateImageSource
        private EmbeddedImageType CreateImage()
        {
            EmbeddedImageType embeddedImage = new EmbeddedImageType();
            // SetImageToReport refers to this key as an embedded source, so renaming one requires
            // renaming the other.
            embeddedImage.Name = "ImageName";
            embeddedImage.Items = new object[] { ImageData(), "image/png" };
            embeddedImage.ItemsElementName = new ItemsChoiceType78[] 
            { 
                ItemsChoiceType78.ImageData, 
                ItemsChoiceType78.MIMEType 
            };
            return embeddedImage;

        }//CreateImage
        /// <summary>
        /// Loads the file named by ImageName, re-encodes it as PNG whatever its source format, and
        /// returns the bytes as Base64 to match the "image/png" MIME type. Any exception, such as a
        /// missing file, is caught, clears availableImage and yields an empty string. The report
        /// still serializes, and the logo is hidden instead.
        /// </summary>
        private string ImageData()
        {
            try
            {
                Image image = Image.FromFile(((ExportParameter)exportParameter).ImageName);
                MemoryStream ms = new MemoryStream();
                image.Save(ms, ImageFormat.Png);
                String base64String = Convert.ToBase64String(ms.ToArray());
                return base64String;
            }
            catch
            {
                availableImage = false;
                return string.Empty;
            }
            
        }
        private DataSourcesType CreateDataSources()
        {
            DataSourcesType dataSources = new DataSourcesType();
            dataSources.DataSource =
                new DataSourceType[]
					{
						CreateDataSource()
					};
            return dataSources;
        }//CreateDataSources
        private DataSourceType CreateDataSource()
        {
            DataSourceType dataSource = new DataSourceType();
            // CreateQuery names this data source, so the two strings must match.
            dataSource.Name = "DummyDataSource";
            dataSource.Items =
                new object[]
					{
						CreateConnectionProperties()
					};
            return dataSource;
        }//CreateDataSource

        private ConnectionPropertiesType CreateConnectionProperties()
        {
            ConnectionPropertiesType connectionProperties = new ConnectionPropertiesType();
            // The connect string is empty and is paired with the data provider name.
            connectionProperties.Items =
                new object[]
					{
						"",
						"MD.NET MyMeterData"
					};
            connectionProperties.ItemsElementName =
                new ItemsChoiceType[]
					{
						ItemsChoiceType.ConnectString,
						ItemsChoiceType.DataProvider
					};
            return connectionProperties;
        }
        private BodyType CreateBody()
        {
            BodyType body = new BodyType();
            // Report items, a body height of 2in, and a style setting Arial as the body font
            // family.
            body.Items =
                new object[]
					{
						CreateReportItems(),
						"2in",
						new StyleType()

                        {
                            Items = new object[] { "Arial" },
                            ItemsElementName = new ItemsChoiceType4[] 
                            {
                                ItemsChoiceType4.FontFamily 
                            }
                        }
					};
            return body;
        }//CreateBody
        private ReportItemsType CreateReportItems()
        {
            // Built anew for each report, so every WriteXml gets a fresh table generator carrying
            // the current theme and selected fields.
            tableGen = new TableRdlGenerator();

            ((TableRdlGenerator)tableGen).Theme = ((ExportParameter)exportParameter).Theme;
            ((TableRdlGenerator)tableGen).Fields = m_selectedFields;
            // Table width is the page width minus one inch. For example, "8.5in" strips to "8.5",
            // parses as 8.5 with the invariant culture, becomes 7.5 and is written back as
            // "7.5in". A PageWidth that is not a number followed by "in", such as "20cm", makes
            // double.Parse throw.
            double difference = double.Parse(((ExportParameter)exportParameter).PageWidth.Replace("in", ""), CultureInfo.InvariantCulture) - 1;
            ((TableRdlGenerator)tableGen).PageWidth = difference.ToString(CultureInfo.InvariantCulture) + "in";
            ReportItemsType reportItems = new ReportItemsType();
            // Each optional line gets its label only when its value is non-empty. An empty or null
            // value is passed through unchanged, and CreateTextbox hides a textbox whose text is
            // empty. Only the title is a header, placed at top 0.2in. The date uses DateTime.Now
            // formatted by the current culture.
            reportItems.Items =
                new object[]
					{
						((TableRdlGenerator)tableGen).CreateTable(),
                        SetImageToReport(),
                        CreateTextbox(((ExportParameter)exportParameter).ReportTitle, "Textbox0", true, "0.2in"),
						CreateTextbox("Report Date : " + DateTime.Now, "Textbox1", false, "0in"),
						CreateTextbox(!string.IsNullOrEmpty(((ExportParameter)exportParameter).ReportScope) ? "Report Scope : " + ((ExportParameter)exportParameter).ReportScope : ((ExportParameter)exportParameter).ReportScope, "Textbox2",
                        false, "0in"),
                        CreateTextbox(!string.IsNullOrEmpty(((ExportParameter)exportParameter).RecordCount) ? "Record Count : " + ((ExportParameter)exportParameter).RecordCount : ((ExportParameter)exportParameter).RecordCount, "Textbox3",
                        false, "0in"),
                        CreateTextbox(!string.IsNullOrEmpty(((ExportParameter)exportParameter).Description) ? "Description : " + ((ExportParameter)exportParameter).Description : ((ExportParameter)exportParameter).Description, "Textbox4",
                        false, "0in")
					};
            return reportItems;
        }//CreateReportItems
        private DataSetsType CreateDataSets()
        {
            DataSetsType dataSets = new DataSetsType();
            dataSets.DataSet =
                new DataSetType[]
					{
						CreateDataSet()
					};
            return dataSets;
        }//CreateDataSets
        private DataSetType CreateDataSet()
        {
            DataSetType dataSet = new DataSetType();
            // The data set pairs the query on DummyDataSource with the field list built from
            // AllFields.
            dataSet.Name = "ReportData";
            dataSet.Items =
                new object[]
					{
						CreateQuery(),
						CreateFields()
					};
            return dataSet;
        }//CreateDataSet
        private QueryType CreateQuery()
        {
            QueryType query = new QueryType();
            // The command text is empty.
            query.Items =
                new object[]
					{
						"DummyDataSource",
						""
					};
            query.ItemsElementName =
                new ItemsChoiceType1[]
					{
						ItemsChoiceType1.DataSourceName,
						ItemsChoiceType1.CommandText
					};
            return query;
        }//CreateQuery
        private FieldsType CreateFields()
        {
            FieldsType fields = new FieldsType();
            int i = 0;
            // One FieldType per entry of m_allFields, in the same order. An empty list yields an
            // empty array, and a null list throws when Count is read.
            fields.Field = new FieldType[m_allFields.Count];

            for (i = 0; i < m_allFields.Count; i += 1)
            {
                fields.Field[i] = CreateField(m_allFields[i]);
            }

            return fields;
        }//CreateFields
        private FieldType CreateField(string fieldName)
        {
            FieldType field = new FieldType();
            // The same string serves as the field's name and as its only item.
            field.Name = fieldName;
            field.Items =
                new object[]
					{
						fieldName
					};
            return field;
        }//CreateField
        private PageType CreatePage()
        {
            PageType page = new PageType();
            // Page size comes straight from the PageWidth and PageHeight strings of the export
            // parameter, placed after the footer.
            page.Items =
                new object[]
					{
						CreatePageFooter(),
						((ExportParameter)exportParameter).PageWidth,
						((ExportParameter)exportParameter).PageHeight
					};
            page.ItemsElementName =
                new ItemsChoiceType77[]
					{
						ItemsChoiceType77.PageFooter,
						ItemsChoiceType77.PageWidth,
						ItemsChoiceType77.PageHeight
					};
            return page;
        }//CreatePage
        private PageSectionType CreatePageFooter()
        {
            PageSectionType pageSection = new PageSectionType();
            pageSection.Items =
                new object[]
					{
						"0.5in",
						FooterTexts(),
						true,
						true
					};
            pageSection.ItemsElementName =
                new ItemsChoiceType76[]
					{
						ItemsChoiceType76.Height,
						ItemsChoiceType76.ReportItems,
						ItemsChoiceType76.PrintOnFirstPage,
						ItemsChoiceType76.PrintOnLastPage
					};
            return pageSection;
        }//CreatePageFooter
        private StyleType CreateTextStyle(bool header)
        {
            StyleType textStyle = new StyleType();
            // Header text is 12pt bold and other text 10pt normal. Both use Arial and the theme
            // colour.
            textStyle.Items =
                new object[]
					{
						GetTextFontColor,
						header ? "12pt" : "10pt",
						header ? "Bold" : "Normal",
						"Arial"
					};
            textStyle.ItemsElementName =
                new ItemsChoiceType4[]
					{
						ItemsChoiceType4.Color,
						ItemsChoiceType4.FontSize,
						ItemsChoiceType4.FontWeight,
						ItemsChoiceType4.FontFamily
					};
            return textStyle;
        }//CreateTextStyle
        /// <summary>
        /// Places the logo at the top-left corner, 2in high and 6.7in wide, scaled to fit. It is
        /// hidden when no image path is given, when ImageData failed, or when needLogo is false.
        /// CreateTextbox uses the same three-part test to shift textboxes 2in right only while the
        /// logo is visible, so both tests must change together.
        /// </summary>
        private ImageType SetImageToReport()
        {
            ImageType imageType = new ImageType();
            imageType.Name = "ReportLogo";
            imageType.Items =
                new object[]
					{
                        "0in", "0in",
						"ImageName",
						ImageTypeSource.Embedded,
						ImageTypeSizing.Fit,
						"2in",
						"6.7in",
						new VisibilityType()
						{
							Items = new string[] { (string.IsNullOrEmpty(((ExportParameter)exportParameter).ImageName) || !availableImage || !((ExportParameter)exportParameter).needLogo) ? "True" : "False" },
                            ItemsElementName = new ItemsChoiceType7[] 
							{ 
								ItemsChoiceType7.Hidden
							}
						}
					};
            imageType.ItemsElementName =
                new ItemsChoiceType15[]
					{
                        ItemsChoiceType15.Left,
						ItemsChoiceType15.Top,
						ItemsChoiceType15.Value,
						ItemsChoiceType15.Source,
						ItemsChoiceType15.Sizing,
						ItemsChoiceType15.Height,
						ItemsChoiceType15.Width,
						ItemsChoiceType15.Visibility
					};
            return imageType;
        }//SetImageToReport

        /// <summary>
        /// Builds a textbox named "txt" plus name, taking its paragraphs from the table generator.
        /// With header true the height is 0.8in and the text 12pt bold; with false it is 0.2in and
        /// 10pt. The top comes from topMargin. The left is "0" without a logo and "2in" beside it.
        /// Empty or null text hides the textbox.
        /// </summary>
        private TextboxType CreateTextbox(string text, string name, bool header, string topMargin)
        {
            TextboxType textBox = new TextboxType();
            textBox.Name = "txt" + name;
            textBox.Items =
                new object[]
					{
						((TableRdlGenerator)tableGen).CreateTextParagraphs(text, header ? TextMode.Header : TextMode.Textbox),
						header ? "0.8in" : "0.2in",
						CreateTextStyle(header),
						true,
						topMargin,
                        (string.IsNullOrEmpty(((ExportParameter)exportParameter).ImageName) || !availableImage || !((ExportParameter)exportParameter).needLogo) ? "0" : "2in",

						new VisibilityType()
						{
							Items = new string[] { string.IsNullOrEmpty(text) ? "True" : "False" },
                            ItemsElementName = new ItemsChoiceType7[] 
							{ 
								ItemsChoiceType7.Hidden
							}
						}
					};
            // This order must follow the Items above one for one.
            textBox.ItemsElementName =
                new ItemsChoiceType14[]
					{
						ItemsChoiceType14.Paragraphs,
						ItemsChoiceType14.Height,
						ItemsChoiceType14.Style,
						ItemsChoiceType14.CanGrow,
						ItemsChoiceType14.Top,
                        ItemsChoiceType14.Left,
						ItemsChoiceType14.Visibility
					};
            return textBox;
        }//CreateTextbox
        private ReportItemsType FooterTexts()
        {
            ReportItemsType reportItems = new ReportItemsType();
            reportItems.Items =
                new object[]
					{
						CreateCopyRightsText(),
						CreatePageNumber()
					};
            return reportItems;

        }//FooterTexts
        private TextboxType CreateCopyRightsText()
        {
            TextboxType textBox = new TextboxType();
            textBox.Name = "Textbox5";
            textBox.Items =
                new object[]
					{
						"0.2in",
						((TableRdlGenerator)tableGen).CreateTextParagraphs("Copyrights By : " + ((ExportParameter)exportParameter).FooterText, TextMode.Textbox),
						true,
						CopyRightsStyle(),
						"0in",
                        "0in",
						new VisibilityType()
						{
                            Items = new string[] { (string.IsNullOrEmpty(((ExportParameter)exportParameter).FooterText) || !((ExportParameter)exportParameter).needFooter) ? "True" : "False" },
                            ItemsElementName = new ItemsChoiceType7[] 
							{ 
								ItemsChoiceType7.Hidden
							}
						}
					};
            textBox.ItemsElementName =
                new ItemsChoiceType14[]
					{
						ItemsChoiceType14.Height,
						ItemsChoiceType14.Paragraphs,
						ItemsChoiceType14.CanGrow,
						ItemsChoiceType14.Style,
						ItemsChoiceType14.Left,
                        ItemsChoiceType14.Top,
						ItemsChoiceType14.Visibility
					};
            return textBox;
        }//CreateCopyRightsText
        /// <summary>
        /// Page number label with a fixed text from the table generator, hidden only when
        /// needPageNumber is false.
        /// </summary>
        private TextboxType CreatePageNumber()
        {
            TextboxType textBox = new TextboxType();
            textBox.Name = "Textbox6";
            textBox.Items =
                new object[]
					{
						"0.2in",
						((TableRdlGenerator)tableGen).CreateTextParagraphs("Page Number : ", TextMode.Textbox),
						true,
						CopyRightsStyle(),
						"0in",
						"0.17in",
						new VisibilityType()
						{
							Items = new string[] { (!((ExportParameter)exportParameter).needPageNumber) ? "True" : "False" },
                            ItemsElementName = new ItemsChoiceType7[] 
							{ 
								ItemsChoiceType7.Hidden
							}
						}
					};
            textBox.ItemsElementName =
                new ItemsChoiceType14[]
					{
						ItemsChoiceType14.Height,
						ItemsChoiceType14.Paragraphs,
						ItemsChoiceType14.CanGrow,
						ItemsChoiceType14.Style,
                        ItemsChoiceType14.Top,
						ItemsChoiceType14.Left,
						ItemsChoiceType14.Visibility
					};
            return textBox;

        }//CreatePageNumber
        /// <summary>
        /// Footer text style, 9pt in the theme colour.
        /// </summary>
        private StyleType CopyRightsStyle()
        {
            StyleType textStyle = null;
            textStyle = new StyleType();
            textStyle.Items = new object[] { "9pt", GetTextFontColor };
            textStyle.ItemsElementName = new ItemsChoiceType4[] { ItemsChoiceType4.FontSize, ItemsChoiceType4.Color };
            return textStyle;
        }
        #endregion

        /// <summary>
        /// Writes the report to the specified stream.
        /// </summary>
        /// <param name="stream">The stream.</param>
        public void WriteXml(Stream stream)
        {
            // Every call rebuilds the whole report tree, so changes to the export parameter or the
            // field lists between calls appear in the next output. The caller keeps ownership of
            // the stream.
            XmlSerializer serializer = new XmlSerializer(typeof(Report));
            serializer.Serialize(stream, CreateReport());
        }//WriteXml

        public RdlGenerator()
        {
            // "Black" is the colour used for themes that GetTextFontColor does not list.
            // availableImage starts true, so the logo shows unless ImageData fails.
            fontColor = "Black";
            availableImage = true;
        }//RdlGenerator
    }
}
