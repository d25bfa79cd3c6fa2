/*
 * Converts between comma-separated text files and DataTable objects in both directions, with no
 * state shared between the two static methods. Reading takes column names from the first line and
 * fills one row per non-blank later line. Lines with a double quote go through a
 * character-by-character parser, and the rest are split plainly on commas. Writing emits a header
 * line, then one line per row, quoting fields that contain commas or quotes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;

namespace GeneralLib.Export
{
    public class CSVUtil
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static DataTable GetDatatableFromCSV(string FileName)
        {
            // An empty file returns this table with no columns and no rows.
            DataTable dt = new DataTable("query");
            try
            {
                string[] st = File.ReadAllLines(FileName);
                if (st.Length == 0)
                {
                    return dt;
                }

                // The header is split without regard to quotes, and each name is trimmed; a
                // repeated name makes Columns.Add throw.
                string[] colmn = st[0].Split(new char[] { ',' });
                foreach (var item in colmn)
                {
                    dt.Columns.Add(item.Trim());
                }

                for (int rowcount = 1; rowcount < st.Length; rowcount++)
                {
                    string num = st[rowcount];
                    // Blank lines are skipped, so row indexes do not match file line numbers.
                    if (string.IsNullOrWhiteSpace(num))
                    {
                        continue;
                    }

                    DataRow dr = dt.NewRow();
                    // ifBetweenQuotes keeps commas as text inside a quoted field. paraEnds marks a
                    // quoted field that has just closed, so the comma after it is consumed instead
                    // of adding an extra empty value.
                    if (num.Contains('"'))
                    {
                        List<string> lstVal = new List<string>();
                        var ifBetweenQuotes = false;
                        var paraEnds = false;
                        string val = string.Empty;
                        char[] chars = num.ToCharArray();
                        for (var i = 0; i < chars.Length; i++)
                        {
                            var c = chars[i];
                            if (c == ',')
                            {
                                if (ifBetweenQuotes)
                                {
                                    val = val + c;
                                }
                                else if (paraEnds)
                                {
                                    paraEnds = false;
                                }
                                else
                                {
                                    lstVal.Add(val.Trim());
                                    val = string.Empty;
                                }
                            }
                            else if (c == '"')
                            {
                                if (ifBetweenQuotes == true)
                                {
                                    // A doubled quote inside quotes yields one literal quote, and
                                    // i++ skips its partner, so "a""b" gives a"b.
                                    if (i + 1 < chars.Length && chars[i + 1] == '"')
                                    {
                                        val = val + c;
                                        i++;
                                        continue;
                                    }
                                    // The closing quote stores the field at once; any text between
                                    // it and the next comma is carried into the following field.
                                    ifBetweenQuotes = false;
                                    lstVal.Add(val.Trim());
                                    val = string.Empty;
                                    paraEnds = true;
                                    continue;
                                }

                                ifBetweenQuotes = true;
                                paraEnds = false;
                            }
                            else
                                val = val + c;
                        }
                        // The last field has no trailing comma, so it is added only when exactly
                        // one value is missing. For 3 columns, a,"b",c stores a and b, then
                        // appends c here.
                        if (lstVal.Count == dt.Columns.Count - 1)
                        {
                            lstVal.Add(val.Trim());
                        }
                        dr.ItemArray = lstVal.ToArray();
                    }
                    else
                    {
                        // Unquoted values are not trimmed, unlike header names and quoted-path
                        // values.
                        dr.ItemArray = num.Split(new char[] { ',' });
                    }
                    dt.Rows.Add(dr);
                }
            }
            catch (Exception ex)
            {
                // The message is printed, and then the same exception propagates with its original
                // stack trace.
                Console.WriteLine(ex.Message.ToString());
                throw;
            }
            return dt;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void CreateCsvFile(string filePath, DataTable dataTable)
        {
            // Passing false overwrites any existing file.
            StreamWriter sw = new StreamWriter(filePath, false);

            try
            {
                //headers    
                StringBuilder sb = new StringBuilder();
                foreach (DataColumn dc in dataTable.Columns)
                {
                    if (sb.Length > 0)
                        sb.Append(EAConstants.COMMA);
                    sb.Append(dc.ColumnName.Replace(Environment.NewLine, string.Empty));
                }
                sb.AppendLine();

                foreach (DataRow dr in dataTable.Rows)
                {
                    List<string> fields = new List<string>();
                    object[] arrayofObjectItems = dr.ItemArray;
                    string field = string.Empty;
                    foreach (object item in arrayofObjectItems)
                    {
                        // Values containing a comma or quote have inner quotes doubled before
                        // EAConstants.DOUBLEQUOTED is applied, matching the reader's doubled-quote
                        // rule.
                        if (item.ToString().Contains(',') || item.ToString().Contains('"'))
                            field = string.Format(EAConstants.DOUBLEQUOTED, item.ToString().Replace("\"", "\"\""));
                        else
                            field = item.ToString();
                        // Line breaks are removed after quoting, so they are dropped rather than
                        // kept inside quotes.
                        if (field.Contains(Environment.NewLine))
                            field = field.Replace(Environment.NewLine, string.Empty);
                        fields.Add(field);
                    }

                    sb.Append(string.Join(EAConstants.COMMA, fields.ToArray()));
                    sb.AppendLine();
                }
                // WriteLine adds one more terminator after the last AppendLine, giving a trailing
                // blank line that the reader skips.
                sw.WriteLine(sb.ToString());
                sw.Close();
            }
            finally
            {
                // Dispose runs even if building the text throws, so the file handle is released;
                // it follows the earlier Close on success.
                sw.Dispose();
            }
        }
    }
}
