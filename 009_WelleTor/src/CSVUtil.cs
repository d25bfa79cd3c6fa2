/*
 * Reads a comma-separated file into a DataTable and writes a DataTable back to such a file, using
 * two static methods that share no state. The reader takes column names from the first line. It
 * splits lines that contain no double quote on plain commas, and walks lines that do contain one
 * character by character, so quoted commas and doubled quotes stay in the field. The writer quotes
 * fields in the same form, so a written file can be read back.
 */
namespace WelleTor
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Text;

    public class CSVUtil
    {
        // read csv file to data table
        public static DataTable GetDatatableFromCSV(string FileName)
        {
            // The table stays empty, with no columns, when the file has no lines.
            DataTable dataTable = new DataTable("CSV_Data");
            try
            {
                string[] csvLines = File.ReadAllLines(FileName, Encoding.Default);
                if (csvLines.Length == 0)
                    return dataTable;

                // Header names are trimmed but not quote-parsed, so a quoted header keeps its
                // quote characters.
                string[] headers = csvLines[0].Split(',');
                foreach (string header in headers)
                {
                    dataTable.Columns.Add(header.Trim());
                }

                for (int i = 1; i < csvLines.Length; i++)
                {
                    // Whitespace-only lines, such as the blank line CreateCsvFile leaves at the
                    // end, are skipped instead of becoming empty rows.
                    if (!string.IsNullOrWhiteSpace(csvLines[i]))
                    {
                        DataRow dataRow = dataTable.NewRow();
                        if (csvLines[i].Contains('"'))
                        {
                            char[] csvCharArray = csvLines[i].ToCharArray();
                            string strField = string.Empty;
                            List<string> listCsvValues = new List<string>();
                            // validate is set right after a closing quote, so the comma that
                            // follows ends nothing; the field was already added when the quote
                            // closed.
                            bool insideQuotes = false, validate = false;
                            for (int j = 0; j < csvCharArray.Length; j++)
                            {
                                char csvchar = csvCharArray[j];
                                if (csvchar.Equals('"'))
                                {
                                    // Inside quotes, a doubled quote becomes one literal quote and
                                    // the second is skipped, so "a""b" yields a"b.
                                    if (insideQuotes && j + 1 < csvCharArray.Length && csvCharArray[j + 1] == '"')
                                    {
                                        strField = strField + csvchar;
                                        j++;
                                        continue;
                                    }
                                    if (insideQuotes)
                                    {
                                        insideQuotes = false;
                                        listCsvValues.Add(strField.Trim());
                                        strField = string.Empty;
                                        validate = true;
                                    }
                                    else
                                    {
                                        insideQuotes = true;
                                        validate = false;
                                    }
                                    continue;
                                }
                                // Example with three columns, a,"x,y",b: the first comma adds a,
                                // the quoted comma stays in x,y, the closing quote adds x,y, the
                                // next comma only clears validate, and b is left in strField.
                                if (csvchar.Equals(','))
                                {
                                    if (insideQuotes)
                                    {
                                        strField = strField + csvchar;
                                    }
                                    else if (validate)
                                    {
                                        validate = false;
                                    }
                                    else
                                    {
                                        listCsvValues.Add(strField.Trim());
                                        strField = string.Empty;
                                        insideQuotes = false;
                                    }
                                    continue;
                                }
                                strField = strField + csvchar;
                            }
                            // The trailing field still in strField is added only when exactly one
                            // column is unfilled, as with b above; after a closing quote at the
                            // end of the line, strField is already empty and the list is full.
                            if (listCsvValues.Count == dataTable.Columns.Count - 1)
                            {
                                listCsvValues.Add(strField.Trim());
                            }
                            dataRow.ItemArray = listCsvValues.ToArray();
                        }
                        else if (!string.IsNullOrEmpty(csvLines[i]))
                        {
                            // Setting ItemArray with more values than columns throws, which the
                            // catch rethrows; fewer values leave the rest of the row at its
                            // defaults.
                            dataRow.ItemArray = csvLines[i].Split(',');
                        }
                        dataTable.Rows.Add(dataRow);
                    }
                }
            }
            catch (Exception exp)
            {
                // The message is logged and the original exception is rethrown, so callers still
                // see the failure.
                Console.WriteLine(exp.Message.ToString());
                throw;
            }
            return dataTable;
        }

        public static void CreateCsvFile(string filePath, DataTable dataTable)
        {
            using (StreamWriter streamWrite = new StreamWriter(filePath, false))
            {
                StringBuilder builderString = new StringBuilder();

                foreach (DataColumn column in dataTable.Columns)
                {
                    if (builderString.Length > 0)
                    {
                        builderString.Append(",");
                    }
                    // Commas are removed from column names rather than quoted, so the header
                    // always splits into one name per column.
                    builderString.Append(column.ColumnName.Replace(",", string.Empty));
                }
                builderString.AppendLine();

                foreach (DataRow row in dataTable.Rows)
                {
                    object[] tempItemArray = row.ItemArray;
                    int index = 0;
                    foreach (var obj in tempItemArray)
                    {
                        string field = obj.ToString();
                        // Fields with a comma or quote are wrapped and inner quotes doubled: say
                        // "hi", ok becomes "say ""hi"", ok".
                        if (field.Contains(",") || field.Contains("\""))
                        {
                            field = string.Format("\"{0}\"", field.Replace("\"", "\"\""));
                        }

                        // Newlines are removed after quoting, so each row stays on one line for
                        // the line-based reader.
                        field = field.Replace(Environment.NewLine, string.Empty);

                        builderString.Append(field);
                        if (index != tempItemArray.Length - 1)
                        {
                            builderString.Append(",");
                        }

                        index++;
                    }

                    builderString.AppendLine();
                }
                // The text already ends with a line break, so WriteLine leaves one blank line at
                // the end of the file.
                streamWrite.WriteLine(builderString.ToString());
                streamWrite.Close();
            }
        }
    }
}
