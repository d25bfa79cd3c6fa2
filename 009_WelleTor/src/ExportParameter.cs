/*
 * Holds the settings for a report export, including a data table whose row count is exposed as
 * text. Setting PageSize looks the name up among the printer's paper sizes and fills PageWidth and
 * PageHeight in inches. The constructor seeds Letter at 8.5 by 11.
 */
using System.Globalization;
using System.Data;


namespace WelleTor
{
    public class ExportParameter
    {   
        public string ReportTitle;
        public string ReportScope;
        public string Description;
        public string Theme;
        public string ImageName;
        public bool needFooter;
        public bool needPageNumber;
        public bool needLogo;
        public DataTable tableDataSource;
        public string FooterText;
        public string FileName;
        public FileType FileType;

        private string pagesize;
        private string pagewidth;
        private string pageheight;
      
        public string RecordCount
        {
            get { return tableDataSource.Rows.Count.ToString(); }
        }

        public string PageSize
        {
            get { return pagesize; }
            set { 
                pagesize = value;
                System.Collections.IEnumerable paperSizes;
                // If no paper name matches, or the printer settings can't be read, width and
                // height keep their earlier values although pagesize has changed.
                try { paperSizes = new System.Drawing.Printing.PrinterSettings().PaperSizes; } catch (System.Exception) { return; } // no printer (Mono without CUPS queue): keep the default width/height
                foreach (System.Drawing.Printing.PaperSize e in paperSizes)
                {
                    // PaperSize gives hundredths of an inch, so a width of 850 becomes "8.5"; the
                    // invariant culture keeps the dot as the decimal separator.
                    if (e.PaperName == pagesize)
                    {
                        //get paper width
                        pagewidth = (e.Width / 100.0).ToString(CultureInfo.InvariantCulture);
                        //get paper height
                        pageheight = (e.Height / 100.0).ToString(CultureInfo.InvariantCulture);
                        break;
                    }
                }
            }
        }

        public string PageWidth
        {
            get { return pagewidth; }
        }

        public string PageHeight
        {
            get { return pageheight; }
        }

        public ExportParameter()
        {
            Theme = "";
            needFooter = true;
            FooterText = "";
            needPageNumber = true;
            tableDataSource = new DataTable();
            // These three defaults must agree, since only the PageSize setter changes width and
            // height.
            pagesize = "Letter";
            pagewidth = "8.5";
            pageheight = "11";
        }



    }
}
