/*
 * Thin untyped adapters for the report control: most methods take their arguments as object, cast
 * them to a concrete Windows Forms, data or text type, and forward to one property, event, method
 * or static call, handing results back as object. The helpers keep no state of their own; values
 * pass from one helper to the next instead, so a collection from GetToolStripItems or GetGridRows
 * goes back into AddToolStripItem, GetRowAt or GetRowCount. Enumerators from GetArrayEnumerator or
 * GetEnumerableEnumerator must be advanced with MoveNextEnumerator before GetEnumeratorCurrent is
 * read. An argument of the wrong type fails at the cast with InvalidCastException at run time, not
 * at compile time.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using WelleTor;
using ASN.Desktop.Controls;
using System.Drawing;
using System.Drawing.Imaging;

using DVL = System.Windows.Forms.DataVisualization.Charting;
using ValriRix;
using ASNDataGrid;
using SelfServiceComman;
using ADLibrary;
using DataGridViewControls;


namespace AdminConsole
{
    public partial class UCSelfServiceReport : UserControl
    {
        /// <summary>
        /// The navigator writes the bound list's total into this item, so the item must already be
        /// on a strip for the count to be seen.
        /// </summary>
        internal static void SetNavigatorCountItem(object navigator, object item)
        {
            ((BindingNavigator)navigator).CountItem = (ToolStripItem)item;
        }

        internal static void SetNavigatorDeleteItem(object navigator, object item)
        {
            ((BindingNavigator)navigator).DeleteItem = (ToolStripItem)item;
        }

        /// <summary>
        /// Returns the live ToolStripItemCollection, not a copy, typed as object;
        /// AddToolStripItemRange, AddToolStripItem, AddToolStripText and GetToolStripItemByKey cast
        /// it back.
        /// </summary>
        internal static object GetToolStripItems(object toolStrip)
        {
            return ((ToolStrip)toolStrip).Items;
        }

        /// <summary>
        /// The range must be an array whose element type is ToolStripItem or derives from it;
        /// through array covariance a ToolStripButton[] passes the cast, but an object[] throws.
        /// </summary>
        internal static void AddToolStripItemRange(object items, object range)
        {
            ((ToolStripItemCollection)items).AddRange((ToolStripItem[])range);
        }

        internal static void SetNavigatorMoveFirstItem(object navigator, object item)
        {
            ((BindingNavigator)navigator).MoveFirstItem = (ToolStripItem)item;
        }

        internal static void SetNavigatorMoveLastItem(object navigator, object item)
        {
            ((BindingNavigator)navigator).MoveLastItem = (ToolStripItem)item;
        }

        internal static void SetNavigatorMoveNextItem(object navigator, object item)
        {
            ((BindingNavigator)navigator).MoveNextItem = (ToolStripItem)item;
        }

        internal static void SetNavigatorMovePreviousItem(object navigator, object item)
        {
            ((BindingNavigator)navigator).MovePreviousItem = (ToolStripItem)item;
        }

        internal static void SetNavigatorPositionItem(object navigator, object item)
        {
            ((BindingNavigator)navigator).PositionItem = (ToolStripItem)item;
        }

        internal static void SetItemDisplayStyle(object item, ToolStripItemDisplayStyle style)
        {
            ((ToolStripItem)item).DisplayStyle = style;
        }

        internal static object GetDropDownItems(object item)
        {
            return ((ToolStripDropDownItem)item).DropDownItems;
        }

        /// <summary>
        /// ResourceManager.GetObject returns null when no resource has that name, so a later
        /// SetItemImage would set a null image without any error.
        /// </summary>
        internal static object GetResourceObject(object manager, object name)
        {
            return ((System.Resources.ResourceManager)manager).GetObject((string)name);
        }

        internal static void SetItemImage(object item, object image)
        {
            ((ToolStripItem)item).Image = (Image)image;
        }

        /// <summary>
        /// Pairs with SetItemImageTransparentColor, which makes pixels of this colour in the item's
        /// image draw as transparent.
        /// </summary>
        internal static Color GetMagentaColor()
        {
            return Color.Magenta;
        }

        internal static void SetItemImageTransparentColor(object item, Color color)
        {
            ((ToolStripItem)item).ImageTransparentColor = color;
        }

        internal static void SetItemMargin(object item, Padding margin)
        {
            ((ToolStripItem)item).Margin = margin;
        }

        internal static void SetItemName(object item, object name)
        {
            ((ToolStripItem)item).Name = (string)name;
        }

        internal static void SetItemSize(object item, Size size)
        {
            ((ToolStripItem)item).Size = size;
        }

        internal static void SetItemText(object item, object text)
        {
            ((ToolStripItem)item).Text = (string)text;
        }

        /// <summary>
        /// Each call adds another subscription, so registering the same handler twice makes it run
        /// twice per click.
        /// </summary>
        internal static void AddDropDownItemClickedHandler(object item, object handler)
        {
            ((ToolStripDropDownItem)item).DropDownItemClicked += (ToolStripItemClickedEventHandler)handler;
        }

        internal static void SetItemTag(object item, object tag)
        {
            ((ToolStripItem)item).Tag = tag;
        }

        /// <summary>
        /// Returned as object so it can go straight into SetItemImage, which casts it to Image.
        /// </summary>
        internal static object GetSearchImage()
        {
            return Properties.Resources.search;
        }

        internal static void AddItemClickHandler(object item, object handler)
        {
            ((ToolStripItem)item).Click += (EventHandler)handler;
        }

        internal static void SetItemAlignment(object item, ToolStripItemAlignment alignment)
        {
            ((ToolStripItem)item).Alignment = alignment;
        }

        internal static void SetControlFont(object control, object font)
        {
            ((Control)control).Font = (Font)font;
        }

        /// <summary>
        /// DoWork runs on a thread-pool thread, so the handler must not touch controls directly;
        /// InvokeOnControl is the route back to the UI thread.
        /// </summary>
        internal static void AddDoWorkHandler(object worker, object handler)
        {
            ((BackgroundWorker)worker).DoWork += (DoWorkEventHandler)handler;
        }

        /// <summary>
        /// Handlers must be attached before StartWorker, because a completion raised before
        /// subscription is not replayed.
        /// </summary>
        internal static void AddRunWorkerCompletedHandler(object worker, object handler)
        {
            ((BackgroundWorker)worker).RunWorkerCompleted += (RunWorkerCompletedEventHandler)handler;
        }

        /// <summary>
        /// AutoScaleDimensions is the baseline that AutoScaleMode scales against, so both are set
        /// together during initialization.
        /// </summary>
        internal static void SetAutoScaleDimensions(object control, SizeF dimensions)
        {
            ((ContainerControl)control).AutoScaleDimensions = dimensions;
        }

        internal static void SetAutoScaleMode(object control, AutoScaleMode mode)
        {
            ((ContainerControl)control).AutoScaleMode = mode;
        }

        internal static object GetControls(object control)
        {
            return ((Control)control).Controls;
        }

        internal static void SetControlName(object control, object name)
        {
            ((Control)control).Name = (string)name;
        }

        internal static void SetControlSize(object control, Size size)
        {
            ((Control)control).Size = size;
        }

        internal static void AddLoadHandler(object control, object handler)
        {
            ((UserControl)control).Load += (EventHandler)handler;
        }

        /// <summary>
        /// Passing false defers the pending layout; PerformControlLayout can then force it once all
        /// children are in place.
        /// </summary>
        internal static void ResumeControlLayout(object control, bool performLayout)
        {
            ((Control)control).ResumeLayout(performLayout);
        }

        internal static void PerformControlLayout(object control)
        {
            ((Control)control).PerformLayout();
        }

        /// <summary>
        /// Ends a batched initialization on components such as grids; the cast throws if the
        /// component does not implement ISupportInitialize.
        /// </summary>
        internal static void EndInitialize(object component)
        {
            ((ISupportInitialize)component).EndInit();
        }

        /// <summary>
        /// Same body as ResumeControlLayout; the separate name only tells apart the control being
        /// resumed.
        /// </summary>
        internal static void ResumeChildLayout(object control, bool performLayout)
        {
            ((Control)control).ResumeLayout(performLayout);
        }

        /// <summary>
        /// Returns the enum's values as an Array in ascending order of their underlying values,
        /// ready for GetArrayEnumerator.
        /// </summary>
        internal static object GetEnumValues(Type enumType)
        {
            return Enum.GetValues(enumType);
        }

        internal static object GetArrayEnumerator(object array)
        {
            return ((Array)array).GetEnumerator();
        }

        /// <summary>
        /// Reading Current before the first MoveNext, or after MoveNext has returned false, throws
        /// InvalidOperationException.
        /// </summary>
        internal static object GetEnumeratorCurrent(object enumerator)
        {
            return ((IEnumerator)enumerator).Current;
        }

        /// <summary>
        /// Only placeholder {0} is valid: with format "Page {0}" and argument 3 the result is "Page
        /// 3", while a {1} in the format throws FormatException.
        /// </summary>
        internal static object FormatString(object format, object argument)
        {
            return string.Format((string)format, argument);
        }

        internal static object GetItemText(object item)
        {
            return ((ToolStripItem)item).Text;
        }

        /// <summary>
        /// Returns a new string and leaves the input unchanged; an empty oldValue throws
        /// ArgumentException and a null one throws ArgumentNullException.
        /// </summary>
        internal static object ReplaceText(object text, object oldValue, object newValue)
        {
            return ((string)text).Replace((string)oldValue, (string)newValue);
        }

        /// <summary>
        /// Lower-casing follows the current culture, so the result can differ between machines with
        /// different culture settings.
        /// </summary>
        internal static object ToLowerText(object text)
        {
            return ((string)text).ToLower();
        }

        internal static object GetItemFont(object item)
        {
            return ((ToolStripItem)item).Font;
        }

        internal static void SetItemFont(object item, object font)
        {
            ((ToolStripItem)item).Font = (Font)font;
        }

        internal static void SetItemPadding(object item, Padding padding)
        {
            ((ToolStripItem)item).Padding = padding;
        }

        internal static void AddDropDownOpeningHandler(object item, object handler)
        {
            ((ToolStripDropDownItem)item).DropDownOpening += (EventHandler)handler;
        }

        /// <summary>
        /// Returns the index at which the item was placed.
        /// </summary>
        internal static int AddToolStripItem(object items, object item)
        {
            return ((ToolStripItemCollection)items).Add((ToolStripItem)item);
        }

        /// <summary>
        /// Returns false once the sequence is exhausted, which is the loop's stop condition; an
        /// array holding three values yields three true results, then false.
        /// </summary>
        internal static bool MoveNextEnumerator(object enumerator)
        {
            return ((IEnumerator)enumerator).MoveNext();
        }

        /// <summary>
        /// Builds a new item of the strip's default kind showing the text and returns that item, so
        /// the caller can set its tag, font or handlers afterwards.
        /// </summary>
        internal static object AddToolStripText(object items, object text)
        {
            return ((ToolStripItemCollection)items).Add((string)text);
        }

        internal static object GetFontFamily(object font)
        {
            return ((Font)font).FontFamily;
        }

        internal static float GetFontSize(object font)
        {
            // The size is expressed in the font's own Unit, which is not necessarily points.
            return ((Font)font).Size;
        }

        internal static object GetRunImage()
        {
            return Properties.Resources.run;
        }

        internal static void SetItemImageAlign(object item, ContentAlignment alignment)
        {
            ((ToolStripItem)item).ImageAlign = alignment;
        }

        internal static void SetItemEnabled(object item, bool enabled)
        {
            ((ToolStripItem)item).Enabled = enabled;
        }

        internal static void SetDateTimePickerFormat(object picker, DateTimePickerFormat format)
        {
            ((DateTimePicker)picker).Format = format;
        }

        internal static void SetControlWidth(object control, int width)
        {
            ((Control)control).Width = width;
        }

        /// <summary>
        /// Local time, not UTC.
        /// </summary>
        internal static DateTime GetNow()
        {
            return DateTime.Now;
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException when the value lies outside the picker's MinDate and
        /// MaxDate.
        /// </summary>
        internal static void SetDateTimePickerValue(object picker, DateTime value)
        {
            ((DateTimePicker)picker).Value = value;
        }

        internal static void SetAutoGenerateColumns(object grid, bool autoGenerate)
        {
            ((DataGridView)grid).AutoGenerateColumns = autoGenerate;
        }

        internal static object GetToolStripItemByKey(object items, object key)
        {
            // The lookup matches item Name, ignoring case, and returns null when no item matches,
            // so callers must check for null before using the result.
            return ((ToolStripItemCollection)items)[(string)key];
        }

        internal static object GetClickedItem(object args)
        {
            return ((ToolStripItemClickedEventArgs)args).ClickedItem;
        }

        internal static bool StringEquals(object first, object second)
        {
            // Ordinal comparison that is null-safe: two nulls compare equal, and a null against
            // any string compares unequal.
            return (string)first == (string)second;
        }

        internal static void SetItemVisible(object item, bool visible)
        {
            ((ToolStripItem)item).Visible = visible;
        }

        /// <summary>
        /// RunWorkerAsync throws InvalidOperationException if the worker is still busy with an
        /// earlier run.
        /// </summary>
        internal static void StartWorker(object worker)
        {
            ((BackgroundWorker)worker).RunWorkerAsync();
        }

        internal static DialogResult ShowFormDialog(object form)
        {
            // Modal: blocks the caller until the form closes, then returns the result the form
            // set.
            return ((Form)form).ShowDialog();
        }

        internal static object GetGridRows(object grid)
        {
            return ((DataGridView)grid).Rows;
        }

        internal static int GetRowCount(object rows)
        {
            return ((DataGridViewRowCollection)rows).Count;
        }

        internal static object GetItemTag(object item)
        {
            return ((ToolStripItem)item).Tag;
        }

        internal static object ParseEnum(Type enumType, object value, bool ignoreCase)
        {
            // Throws ArgumentException when the text matches no member name; with ignoreCase true,
            // "pdf" and "PDF" resolve to the same member.
            return Enum.Parse(enumType, (string)value, ignoreCase);
        }

        internal static object GetGridDataSource(object grid)
        {
            return ((DataGridView)grid).DataSource;
        }

        internal static object GetExportParameter(object name)
        {
            // Forwards the name unchanged and returns whatever the lookup returns.
            return ExportSettings.GetExportParameter((string)name);
        }

        internal static object ConcatValues(object values)
        {
            // Null elements add nothing; a string[] passes the cast through array covariance.
            return string.Concat((object[])values);
        }

        internal static void SetFileDialogFilter(object dialog, object filter)
        {
            ((FileDialog)dialog).Filter = (string)filter;
        }

        internal static DialogResult ShowCommonDialog(object dialog)
        {
            // Must return OK before GetFileDialogFileName gives a chosen path.
            return ((CommonDialog)dialog).ShowDialog();
        }

        internal static object GetFileDialogFileName(object dialog)
        {
            return ((FileDialog)dialog).FileName;
        }

        internal static DialogResult ShowMessage(object text, object caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show((string)text, (string)caption, buttons, icon);
        }

        internal static object ConcatTwo(object first, object second)
        {
            // Nulls count as empty and other objects contribute their ToString text; "Row " and 5
            // give "Row 5".
            return string.Concat(first, second);
        }

        internal static object ConcatThree(object first, object second, object third)
        {
            // Same rules as ConcatTwo, with three parts in order.
            return string.Concat(first, second, third);
        }

        internal static object GetBaseCollectionEnumerator(object collection)
        {
            return ((BaseCollection)collection).GetEnumerator();
        }

        internal static object GetTableColumns(object table)
        {
            return ((DataTable)table).Columns;
        }

        internal static object GetColumnName(object column)
        {
            // Returns the grid column's Name, not its HeaderText, which GetColumnHeaderText reads
            // instead.
            return ((DataGridViewColumn)column).Name;
        }

        internal static object AddTableColumn(object columns, object name)
        {
            // Creates a column of type string; a name already in the table throws
            // DuplicateNameException.
            return ((DataColumnCollection)columns).Add((string)name);
        }

        internal static object GetEnumerableEnumerator(object enumerable)
        {
            return ((IEnumerable)enumerable).GetEnumerator();
        }

        internal static object GetRowCells(object row)
        {
            return ((DataGridViewRow)row).Cells;
        }

        internal static object GetCellFormattedValue(object cell)
        {
            // FormattedValue applies the cell's display formatting, whereas GetCellValue returns
            // the stored value unformatted.
            return ((DataGridViewCell)cell).FormattedValue;
        }

        internal static object GetTableRows(object table)
        {
            return ((DataTable)table).Rows;
        }

        internal static object ListToArray(object list)
        {
            // ToArray copies the list, so later changes to the list do not reach the array, which
            // AddTableRow takes as its object[] through covariance.
            return ((List<string>)list).ToArray();
        }

        internal static object AddTableRow(object rows, object values)
        {
            // Values fill columns by position; passing more values than the table has columns
            // throws ArgumentException.
            return ((DataRowCollection)rows).Add((object[])values);
        }

        internal static void PaintHeader(object sender, object args)
        {
            // The sender is forwarded unchanged; only the event arguments are cast.
            FormBase.PaintHeaderLabel(sender, (PaintEventArgs)args);
        }

        internal static int GetCellRowIndex(object args)
        {
            // Row index is -1 when the event comes from the column header row, so callers must
            // check it before using it with GetRowAt.
            return ((DataGridViewCellEventArgs)args).RowIndex;
        }

        internal static void SetCurrentCell(object grid, object cell)
        {
            ((DataGridView)grid).CurrentCell = (DataGridViewCell)cell;
        }

        internal static bool IsNullOrEmptyText(object text)
        {
            return string.IsNullOrEmpty((string)text);
        }

        internal static object GetCellValue(object cell)
        {
            return ((DataGridViewCell)cell).Value;
        }

        internal static bool ContainsText(object text, object value)
        {
            // Ordinal and case-sensitive; a null value throws ArgumentNullException.
            return ((string)text).Contains((string)value);
        }

        internal static object InvokeOnControl(object control, object method)
        {
            // Runs the delegate on the thread that owns the control's handle and blocks until it
            // finishes, returning the delegate's result; this is how work started by StartWorker
            // can safely reach the UI.
            return ((Control)control).Invoke((Delegate)method);
        }

        internal static void CloseForm(object form)
        {
            ((Form)form).Close();
        }

        internal static void SetUseColumnTextForButtonValue(object column, bool useColumnText)
        {
            ((DataGridViewButtonColumn)column).UseColumnTextForButtonValue = useColumnText;
        }

        internal static int GetCellColumnIndex(object args)
        {
            return ((DataGridViewCellEventArgs)args).ColumnIndex;
        }

        internal static object GetColumnAt(object columns, int index)
        {
            // Throws ArgumentOutOfRangeException for an index outside the column count; the same
            // holds for GetRowAt.
            return ((DataGridViewColumnCollection)columns)[index];
        }

        internal static object GetColumnHeaderText(object column)
        {
            return ((DataGridViewColumn)column).HeaderText;
        }

        internal static object GetRowAt(object rows, int index)
        {
            return ((DataGridViewRowCollection)rows)[index];
        }

        internal static bool StringNotEquals(object first, object second)
        {
            return (string)first != (string)second;
        }

        internal static int GetCellOwnColumnIndex(object cell)
        {
            // Gives the cell's position among the row's columns, the same position GetColumnAt
            // accepts.
            return ((DataGridViewCell)cell).ColumnIndex;
        }

        internal static object GetCellByName(object cells, object name)
        {
            // Looks the cell up by column Name, and throws ArgumentException when the row has no
            // column of that name.
            return ((DataGridViewCellCollection)cells)[(string)name];
        }

        internal static object GetTokenMessage(object client, int token)
        {
            // Forwards the token unchanged and returns the client's reply as object.
            return ((ISSManager.IAdminClient)client).GetTokenMessage(token);
        }
    }
}
