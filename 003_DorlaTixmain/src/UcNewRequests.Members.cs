// Members of UcNewRequests that its callers use and the first commit lacks: the constructor taking the logged-in
// help desk (COL/.../FormHDClient.cs:155/215; the name goes to HDProcessRequest) and EnableTimer (:78).
namespace HelpDeskClient
{
    public partial class UcNewRequests
    {
        public UcNewRequests(string helpDeskName) : this()
        {
            this.helpDeskName = helpDeskName;
        }

        /// <summary>After the new-request notification is acknowledged: show the current list.</summary>
        public void EnableTimer()
        {
            RefreshReports();
        }
    }
}
