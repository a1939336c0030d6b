namespace AlteLor.Modules.RalbeVik
{
    public partial class Listing
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl FilterPane;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl AreaCode;

        protected global::System.Web.UI.WebControls.Label lblAreaCode;

        protected global::System.Web.UI.WebControls.CheckBoxList chklAreaCode;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl JobCategory;

        protected global::System.Web.UI.WebControls.Label lblJobCategory;

        protected global::System.Web.UI.WebControls.CheckBoxList chklJobCategory;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl JobType;

        protected global::System.Web.UI.WebControls.Label lblJobType;

        protected global::System.Web.UI.WebControls.CheckBoxList chklJobType;

        protected global::System.Web.UI.WebControls.LinkButton btnFilter;

        protected global::System.Web.UI.WebControls.Repeater rptListingList;

        protected global::System.Web.UI.WebControls.PlaceHolder MessagePlaceHolder;
    }
}
