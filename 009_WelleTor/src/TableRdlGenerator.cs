using System;
using System.Collections.Generic;
using System.Globalization;
using Rdl;
using ReportItemsChoiceType = Rdl.ItemsChoiceType15;
using TablixItemsChioceType = Rdl.ItemsChoiceType73;
using TablixMemberChoiceItem = Rdl.ItemsChoiceType72;
using CellContentsChoiceItem = Rdl.ItemsChoiceType71;
using TextboxChoiceItem = Rdl.ItemsChoiceType14;
using StyleChoiceItem = Rdl.ItemsChoiceType4;
using BorderChoiceItem = Rdl.ItemsChoiceType2;
using ParagraphsChoiceItem = Rdl.ItemsChoiceType13;
using ParagraphChoiceItem = Rdl.ItemsChoiceType12;
using TextRunsChoiceItem = Rdl.ItemsChoiceType11;

namespace WelleTor
{
    /// <summary>
    /// Builds an RDL tablix (one column per entry in Fields) as a tree of Rdl serialization
    /// objects: a header row of field names and a detail row of field-value expressions. Callers
    /// set Fields, and optionally PageWidth and Theme, then call CreateTable; every builder below
    /// reads these members when it runs, not at construction.
    /// </summary>
    class TableRdlGenerator
    {
        /// <summary>
        /// Must be assigned before CreateTable, because every column, member and cell loop sizes
        /// its array from this list's Count. All per-column arrays are built in list order, so
        /// index i refers to the same field everywhere.
        /// </summary>
        List<string> m_fields;
        public List<string> Fields { get => m_fields; set => m_fields = value; }
        /// <summary>
        /// Typed object, but CreateTablixColumns casts it to string and strips "in", so it must be
        /// a string such as "10in"; any other type throws InvalidCastException there.
        /// </summary>
        public object PageWidth;
        /// <summary>
        /// Matched in the colour getters by constant patterns, so only a string equal to one of the
        /// listed names selects a palette.
        /// </summary>
        public object Theme;
        /// <summary>
        /// Written by both colour getters as a side effect; for a Theme matching no case, each
        /// getter returns whatever either getter last stored here.
        /// </summary>
        object fontColor;

        #region Constructors

        public TableRdlGenerator()
        {
            // Defaults are a dark theme, black text and a 10-inch table width; the public fields
            // can be changed after construction and before CreateTable.
            if (Theme == null)
            {
                Theme = "dark";
            }
            fontColor = "#000000";
            PageWidth = "10in";
        }

        #endregion

        #region Graphics

        /// <summary>
        /// Each theme has two aliases, e.g. "ffcl" and "Blue" both give "#052335"; reading this
        /// property also overwrites fontColor.
        /// </summary>
        public string GetTextFontColor
        {
            get
            {
                switch (Theme)
                {
                    case "ffcl": case "Blue":
                        fontColor = "#052335";
                        break;
                    case "third-rock-theme": case "Green":
                        fontColor = "#009e71";
                        break;
                    case "dark": case "Gray":
                        fontColor = "#000000";
                        break;
                }

                return (string)fontColor;
            }
        }

        /// <summary>
        /// Despite its name, this also supplies the header background, the outer side borders and
        /// the detail bottom border. It stores into fontColor, so a later unmatched-theme read of
        /// GetTextFontColor returns this colour.
        /// </summary>
        public string GetAlterTableRowColor
        {
            get
            {
                switch (Theme)
                {
                    case "ffcl": case "Blue":
                        fontColor = "#0B4268";
                        break;
                    case "third-rock-theme": case "Green":
                        fontColor = "#04e5aa";
                        break;
                    case "dark": case "Gray":
                        fontColor = "#BFBFBFFF";
                        break;
                }

                return (string)fontColor;
            }
        }

        #endregion

        #region Table Area

        #region Tablix

        /// <summary>
        /// Items and ItemsElementName are parallel arrays: element i is serialized under the name
        /// at index i, so reordering one requires reordering the other. The two "0.25in" strings
        /// become Top and Left.
        /// </summary>
        public TablixType CreateTable()
        {
            var result = new TablixType();
            result.Name = "Table1";
            result.Items = new object[]
            {
                CreateTablixColumnHierarchy(),
                CreateTablixRowHierarchy(),
                CreateTablixBody(),
                "0.25in",
                "0.25in"            
            };

            result.ItemsElementName = new TablixItemsChioceType[]
                {
                    TablixItemsChioceType.TablixColumnHierarchy,
                    TablixItemsChioceType.TablixRowHierarchy,
                    TablixItemsChioceType.TablixBody,
                    TablixItemsChioceType.Top,
                    TablixItemsChioceType.Left
                };

            return result;
        }

        #region Column Hierarchy

        /// <summary>
        /// The column hierarchy needs one member per body column, so its count must stay equal to
        /// the column and cell counts built from the same list.
        /// </summary>
        TablixHierarchyType CreateTablixColumnHierarchy()
        {
            var result = new TablixHierarchyType();
            result.Items = new object[]
            {
                CreateTablixColumnMembers()
            };

            return result;
        }

        TablixMembersType CreateTablixColumnMembers()
        {
            var result = new TablixMembersType();
            int count;

            // Members are empty leaves; with an empty Fields list the hierarchy has zero members.
            result.TablixMember = new TablixMemberType[m_fields.Count];

            for (count = 0; count < m_fields.Count; count++)
            {
                result.TablixMember[count] = new TablixMemberType();
            }

            return result;
        }

        #endregion

        #region Row Hierarchy

        TablixHierarchyType CreateTablixRowHierarchy()
        {
            var result = new TablixHierarchyType();
            result.Items = new object[]
            {
                CreateTablixRowMembers()
            };

            return result;
        }

        /// <summary>
        /// Row members map to body rows by position: member 0 to the header row and member 1 to the
        /// detail row, matching the order in CreateTablixRows.
        /// </summary>
        TablixMembersType CreateTablixRowMembers()
        {
            var result = new TablixMembersType();

            result.TablixMember = new TablixMemberType[2];

            // TablixHeaderRow
            result.TablixMember[0] = new TablixMemberType()
            {
                Items = new object[] 
                { 
                   Rdl.TablixMemberTypeKeepWithGroup.After,
                    true
                },
                ItemsElementName = new TablixMemberChoiceItem[]
                {
                    TablixMemberChoiceItem.KeepWithGroup,
                    TablixMemberChoiceItem.RepeatOnNewPage
                }
            };

            // TablixContentsRow
            result.TablixMember[1] = new TablixMemberType()
            {
                Items = new object[] { new GroupType { Name = "Details" } },
                ItemsElementName = new TablixMemberChoiceItem[] {TablixMemberChoiceItem.Group}
            };

            return result;
        }

        #endregion

        #region Body

        TablixBodyType CreateTablixBody()
        {
            var result = new TablixBodyType();
            result.Items = new object[] { CreateTablixColumns(), CreateTablixRows() };

            return result;
        }

        #region Columns

        TablixColumnsType CreateTablixColumns()
        {
            var result = new TablixColumnsType();
            // Splits the page width evenly, e.g. "10in" with 4 fields gives 10 / 4 = 2.5, written
            // as "2.5in". Invariant culture keeps "." as the decimal separator whatever the
            // machine locale.
            var columnWidth = double.Parse(((string)PageWidth).Replace("in", ""), CultureInfo.InvariantCulture) / double.Parse(m_fields.Count.ToString(), CultureInfo.InvariantCulture);
            int count;

            result.Items = new object[m_fields.Count];

            for (count = 0; count < m_fields.Count; count++)
            {
                // The width string is passed into every column, so all columns share the same
                // width.
                result.Items[count] = new TablixColumnType { Items = new object[] { columnWidth.ToString(CultureInfo.InvariantCulture) + "in" } };
            }

            return result;
        }

        #endregion

        #region Rows

        TablixRowsType CreateTablixRows()
        {
            var result = new TablixRowsType();
            result.Items = new object[] { CreateTablixHeaderRow(), CreateTablixContentRow() };

            return result;
        }

        #region Header

        TablixRowType CreateTablixHeaderRow()
        {
            var result = new TablixRowType();
            // Fixed 0.5in header height precedes the cells.
            result.Items = new object[] { "0.5in", CreateTablixHeaderCells() };

            return result;
        }

        TablixCellsType CreateTablixHeaderCells()
        {
            var result = new TablixCellsType();
            int count;

            result.Items = new object[m_fields.Count];

            for (count = 0; count < m_fields.Count; count++)
            {
                // The index is passed down so the border logic can tell the first and last columns
                // from inner ones.
                result.Items[count] = CreateTablixHeaderCell(m_fields[count], count);
            }

            return result;
        }

        TablixCellType CreateTablixHeaderCell(string fieldName, int count)
        {
            return new TablixCellType { Items = new object[] { CreateTablixHeaderCellContent(fieldName, count) } };
        }

        CellContentsType CreateTablixHeaderCellContent(string fieldName, int count)
        {
            var result = new CellContentsType();
            result.Items = new object[] { CreateTablixHeaderCellTextbox(fieldName, count) };
            result.ItemsElementName = new CellContentsChoiceItem[] { CellContentsChoiceItem.Textbox };

            return result;
        }

        TextboxType CreateTablixHeaderCellTextbox(string fieldName, int count)
        {
            var result = new TextboxType();
            // The header text is the raw field name, not an expression; CanGrow true lets the box
            // grow taller for long names.
            result.Items = new object[] { CreateTextParagraphs(fieldName, TextMode.TablixHeaderRowCell), CreateTablixHeaderCellTextboxStyle(count), true };
            result.ItemsElementName = new TextboxChoiceItem[] { TextboxChoiceItem.Paragraphs, TextboxChoiceItem.Style, TextboxChoiceItem.CanGrow };
            // Spaces are removed and hyphens become underscores, e.g. "Order-Id Total" becomes
            // "Order_IdTotal_Header". Two fields differing only in those characters yield the same
            // textbox name.
            result.Name = fieldName.Replace(" ", "").Replace("-", "_") + "_Header";
            return result;
        }

        StyleType CreateTablixHeaderCellTextboxStyle(int count)
        {
            // White 10pt text on the theme's alternate colour, centred both ways, with side
            // borders from CreateCellRightBorder.
            var result = new StyleType
            {
                Items = new object[]
                {
                    "White",
                    GetAlterTableRowColor,
                    "10pt",
                    CreateCellRightBorder(count, "Right"),
                    CreateCellRightBorder(count, "Left"),
                    "Center",
                    "Middle"
                },
                ItemsElementName = new StyleChoiceItem[] 
                {
                    StyleChoiceItem.Color,
                    StyleChoiceItem.BackgroundColor,
                    StyleChoiceItem.FontSize,
                    StyleChoiceItem.RightBorder,
                    StyleChoiceItem.LeftBorder,
                    StyleChoiceItem.TextAlign,
                    StyleChoiceItem.VerticalAlign
                }
            };

            return result;
        }

        #endregion

        #region Content

        TablixRowType CreateTablixContentRow()
        {
            var result = new TablixRowType();
            // Detail rows are 0.3in high.
            result.Items = new object[] { CreateTablixCells(), "0.3in" };

            return result;
        }

        TablixCellsType CreateTablixCells()
        {
            var result = new TablixCellsType();
            int count;

            result.Items = new object[m_fields.Count];

            for (count = 0; count < m_fields.Count; count++)
            {
                result.Items[count] = CreateTablixCell(m_fields[count], count);
            }

            return result;
        }

        TablixCellType CreateTablixCell(string fieldName, int count)
        {
            return new TablixCellType { Items = new object[] { CreateTablixCellContent(fieldName, count) } };
        }

        CellContentsType CreateTablixCellContent(string fieldName, int count)
        {
            var result = new CellContentsType();
            result.Items = new object[] { CreateTablixCellTextbox(fieldName, count) };
            result.ItemsElementName = new CellContentsChoiceItem[] { CellContentsChoiceItem.Textbox };

            return result;
        }

        TextboxType CreateTablixCellTextbox(string fieldName, int count)
        {
            var result = new TextboxType();
            // The value is an expression built by concatenation, e.g. field "Amount" gives
            // "=Fields!Amount.Value", so the field name must be usable as-is in that expression.
            result.Items = new object[] { CreateTextParagraphs("=Fields!" + fieldName + ".Value", TextMode.TablixRowCell), CreateTableCellTextboxStyle(count), true };
            result.ItemsElementName = new TextboxChoiceItem[] { TextboxChoiceItem.Paragraphs, TextboxChoiceItem.Style, TextboxChoiceItem.CanGrow };
            // Same sanitising as the header but without the suffix, keeping header and detail
            // names distinct for the same field.
            result.Name = fieldName.Replace(" ", "").Replace("-", "_");

            return result;
        }

        #endregion

        #endregion

        #region Styles

        /// <summary>
        /// Used for both sides despite its name. Outer edges (left of the first column, right of
        /// the last) get the theme colour and Solid style; every inner edge gets Black with Default
        /// style. Example with 3 fields: column 0 Left is themed, column 0 Right is black, column 2
        /// Right is themed. With one field both edges of column 0 are outer.
        /// </summary>
        BorderType CreateCellRightBorder(int count, string position)
        {
            var result = new BorderType
            {
                Items = new object[]
                {
                    (count == 0 && position.Equals("Left")) || (count == m_fields.Count - 1 && position.Equals("Right")) ? (object)GetAlterTableRowColor : "Black",
                    "0.5pt",
                    (count == 0 && position.Equals("Left")) || (count == m_fields.Count - 1 && position.Equals("Right")) ? (object)"Solid" : "Default"
                },
                ItemsElementName = new BorderChoiceItem[] { BorderChoiceItem.Color, BorderChoiceItem.Width, BorderChoiceItem.Style }
            };

            return result;
        }

        /// <summary>
        /// Each detail cell gets a thin themed underline, separating consecutive records.
        /// </summary>
        BorderType CreateCellBottomBorderStyle()
        {
            var result = new BorderType
            {
                Items = new object[]
                {
                    GetAlterTableRowColor,
                    "0.50pt",
                    "Solid"
                },
                ItemsElementName = new BorderChoiceItem[] { BorderChoiceItem.Color, BorderChoiceItem.Width, BorderChoiceItem.Style }
            };

            return result;
        }

        /// <summary>
        /// Detail cells have a white background and centred text, plus the same outer/inner
        /// side-border rule as the header.
        /// </summary>
        StyleType CreateTableCellTextboxStyle(int count)
        {
            var result = new StyleType
            {
                Items = new object[]
                {
                    "#ffffff",
                    "Center",
                    CreateCellBottomBorderStyle(),
                    CreateCellRightBorder(count, "Right"),
                    CreateCellRightBorder(count, "Left")
                },
                ItemsElementName = new StyleChoiceItem[] { StyleChoiceItem.BackgroundColor, StyleChoiceItem.TextAlign, StyleChoiceItem.BottomBorder, StyleChoiceItem.RightBorder, StyleChoiceItem.LeftBorder }
            };

            return result;
        }

        /// <summary>
        /// Wraps a single paragraph holding a single text run; textMode decides both paragraph
        /// alignment and run font.
        /// </summary>
        public ParagraphsType CreateTextParagraphs(string fieldName, TextMode textMode)
        {
            var result = new ParagraphsType();
            result.Paragraph = new ParagraphType[] { CreateTextParagraph(fieldName, textMode) };

            return result;
        }

        ParagraphType CreateTextParagraph(string fieldName, TextMode textMode)
        {
            var result = new ParagraphType();
            // Paragraph alignment is Center only for tablix header cells; every other mode is
            // Left.
            result.Items = new object[] { CreateTextRuns(fieldName, textMode), new StyleType { Items = new object[] { textMode == TextMode.TablixHeaderRowCell ? "Center" : "Left" }, ItemsElementName = new StyleChoiceItem[] { StyleChoiceItem.TextAlign } } };
            result.ItemsElementName = new ParagraphChoiceItem[] { ParagraphChoiceItem.TextRuns, ParagraphChoiceItem.Style };

            return result;
        }

        TextRunsType CreateTextRuns(string fieldName, TextMode textMode)
        {
            var result = new TextRunsType();
            result.TextRun = new TextRunType[] { CreateTextRun(fieldName, textMode) };

            return result;
        }

        TextRunType CreateTextRun(string fieldName, TextMode textMode)
        {
            var result = new TextRunType();
            // The same string is used as both Label and Value, so for detail cells the label is
            // the expression text.
            result.Items = new object[] { fieldName, new LocIDStringWithDataTypeAttribute { Value = fieldName }, CreateTextRunStyle(textMode) };
            result.ItemsElementName = new TextRunsChoiceItem[] { TextRunsChoiceItem.Label, TextRunsChoiceItem.Value, TextRunsChoiceItem.Style };

            return result;
        }

        StyleType CreateTextRunStyle(TextMode textMode)
        {
            var result = new StyleType();
            // This local fontColor shadows the field, but calling GetTextFontColor still updates
            // the field as a side effect.
            string fontFamily = "Verdana", fontColor = GetTextFontColor, fontSize = "10pt", fontWeight = "Normal", txtAlign = "Left";
            // Modes without a case, such as TablixRowCell, keep the defaults: Verdana, theme text
            // colour, 10pt, Normal, Left.
            switch (textMode)
            {
                case TextMode.Textbox:
                    break;

                case TextMode.HeaderTextbox:
                    fontSize = "12pt";
                    fontWeight = "Bold";
                    break;

                case TextMode.TablixHeaderRowCell:
                    // Header cells use white bold centred text, contrasting with the themed header
                    // background.
                    fontColor = "White";
                    fontWeight = "Bold";
                    txtAlign = "Center";
                    break;
            }

            result.Items = new object[]
            {
                fontFamily,
                fontColor,
                fontSize,
                fontWeight,
                txtAlign
            };
            result.ItemsElementName = new StyleChoiceItem[]
            {
                StyleChoiceItem.FontFamily,
                StyleChoiceItem.Color,
                StyleChoiceItem.FontSize,
                StyleChoiceItem.FontWeight,
                StyleChoiceItem.TextAlign
            };

            return result;
        }

        #endregion

        #endregion

        #endregion

        #endregion
    }
}
