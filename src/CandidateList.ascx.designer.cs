namespace AlteLor.Modules.RalbeVik
{
    public partial class CandidateList
    {
        protected global::System.Web.UI.WebControls.Label lblCandidatesTab;
        protected global::System.Web.UI.WebControls.Label lblJobListings;
        protected global::System.Web.UI.WebControls.DropDownList ddlJobListing;
        protected global::System.Web.UI.WebControls.LinkButton btnExportCandidate;
        protected global::System.Web.UI.WebControls.Label lblNoteLinks;
        protected global::System.Web.UI.WebControls.Repeater rptCandidateList;
        protected global::System.Web.UI.WebControls.LinkButton lbCancel;
        protected global::System.Web.UI.WebControls.HiddenField hidCandidateId;
    }
}
