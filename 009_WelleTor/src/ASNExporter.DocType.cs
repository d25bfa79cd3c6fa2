// Other half of the partial class ASNExporter (first commit: ASNExporter.cs), missing from the first commit.
namespace WelleTor
{
    public partial class ASNExporter
    {
        /// <summary>
        /// Starts the export parameter with its default document type (PDF); both constructors call it before
        /// they fill the parameter.
        /// </summary>
        private void initializeDocType()
        {
            exportParameter = new ExportParameter();
            exportParameter.FileType = FileType.PDF;
        }
    }
}
