namespace AlteLor.Modules.RalbeVik
{
    public partial class ListListings
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl CountryLanguage;

        protected global::System.Web.UI.WebControls.Label lblCountryLanguage;

        protected global::System.Web.UI.WebControls.DropDownList ddlCountryLanguage;

        protected global::System.Web.UI.WebControls.LinkButton btnNew;

        protected global::System.Web.UI.WebControls.Repeater rptListingList;

        protected global::System.Web.UI.WebControls.LinkButton btnBack;
    }
}
