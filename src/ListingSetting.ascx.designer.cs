namespace AlteLor.Modules.RalbeVik
{
    public partial class ListingSetting
    {
        protected global::System.Web.UI.WebControls.Label lblLanguageTab;

        protected global::System.Web.UI.WebControls.Label lblListingCategoryTab;

        protected global::System.Web.UI.WebControls.Label lblJobTypeTab;

        protected global::System.Web.UI.WebControls.Label lblJobCategoryTab;

        protected global::System.Web.UI.WebControls.Label lblAreaCodeTab;

        protected global::System.Web.UI.WebControls.Label lblGeneralInfoTab;

        protected global::System.Web.UI.WebControls.Label lblLanguageName;

        protected global::System.Web.UI.WebControls.TextBox txtLanguageName;

        protected global::System.Web.UI.WebControls.Label lblLanguageCountry;

        protected global::System.Web.UI.WebControls.DropDownList ddlLanguage;

        protected global::System.Web.UI.WebControls.LinkButton btnAddLanguage;

        protected global::System.Web.UI.WebControls.LinkButton btnUpdateLanguage;

        protected global::System.Web.UI.WebControls.LinkButton btnDeleteLanguage;

        protected global::System.Web.UI.WebControls.Repeater rptLanguageList;

        protected global::System.Web.UI.WebControls.Label lblLanguageNote;

        protected global::System.Web.UI.WebControls.Label lblCategory;

        protected global::System.Web.UI.WebControls.TextBox txtCategory;

        protected global::System.Web.UI.WebControls.Label lblListingCategoryLanguage;

        protected global::System.Web.UI.WebControls.DropDownList ddlListingCategoryLanguage;

        protected global::System.Web.UI.WebControls.Label lblListingCategorySortOrder;

        protected global::System.Web.UI.WebControls.TextBox txtListingCategorySortOrder;

        protected global::System.Web.UI.WebControls.LinkButton btnAddListingCategory;

        protected global::System.Web.UI.WebControls.LinkButton btnUpdateListingCategory;

        protected global::System.Web.UI.WebControls.LinkButton btnDeleteListingCategory;

        protected global::System.Web.UI.WebControls.Repeater rptListingCategoryList;

        protected global::System.Web.UI.WebControls.Label lblJobType;

        protected global::System.Web.UI.WebControls.TextBox txtJobType;

        protected global::System.Web.UI.WebControls.Label lblJobTypeLanguage;

        protected global::System.Web.UI.WebControls.DropDownList ddlJobTypeLanguage;

        protected global::System.Web.UI.WebControls.LinkButton btnAddJobType;

        protected global::System.Web.UI.WebControls.LinkButton btnUpdateJobType;

        protected global::System.Web.UI.WebControls.LinkButton btnDeleteJobType;

        protected global::System.Web.UI.WebControls.Repeater rptJobTypeList;

        protected global::System.Web.UI.WebControls.Label lblJobCategory;

        protected global::System.Web.UI.WebControls.TextBox txtJobCategory;

        protected global::System.Web.UI.WebControls.Label lblJobCategoryLanguage;

        protected global::System.Web.UI.WebControls.DropDownList ddlJobCategoryLanguage;

        protected global::System.Web.UI.WebControls.LinkButton btnAddJobCategory;

        protected global::System.Web.UI.WebControls.LinkButton btnUpdateJobCategory;

        protected global::System.Web.UI.WebControls.LinkButton btnDeleteJobCategory;

        protected global::System.Web.UI.WebControls.Repeater rptJobCategoryList;

        protected global::System.Web.UI.WebControls.Label lblAreaCode;

        protected global::System.Web.UI.WebControls.TextBox txtAreaCode;

        protected global::System.Web.UI.WebControls.Label lblAreaCodeLanguage;

        protected global::System.Web.UI.WebControls.DropDownList ddlAreaCodeLanguage;

        protected global::System.Web.UI.WebControls.LinkButton btnAddAreaCode;

        protected global::System.Web.UI.WebControls.LinkButton btnUpdateAreaCode;

        protected global::System.Web.UI.WebControls.LinkButton btnDeleteAreaCode;

        protected global::System.Web.UI.WebControls.Repeater rptAreaCodeList;

        protected global::System.Web.UI.WebControls.Label lblListingGeneralLanguage;

        protected global::System.Web.UI.WebControls.DropDownList ddlListingGeneralLanguage;

        protected global::System.Web.UI.WebControls.LinkButton btnSaveListingGeneral;

        protected global::System.Web.UI.WebControls.PlaceHolder MessagePlaceHolder;

        protected global::System.Web.UI.WebControls.Label lblError;

        protected global::System.Web.UI.WebControls.LinkButton lbCancel;

        protected global::System.Web.UI.WebControls.HiddenField hidLanguageId;

        protected global::System.Web.UI.WebControls.HiddenField hidListingCategoryId;

        protected global::System.Web.UI.WebControls.HiddenField hidJobTypeId;

        protected global::System.Web.UI.WebControls.HiddenField hidJobCategoryId;

        protected global::System.Web.UI.WebControls.HiddenField hidAreaCodeId;

        protected global::System.Web.UI.WebControls.HiddenField hidGeneralInfo;
    }
}
