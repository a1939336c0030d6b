namespace AlteLor.Modules.RalbeVik
{
    public partial class EditListing
    {
        protected global::System.Web.UI.WebControls.PlaceHolder MessagePlaceHolder;
        protected global::DotNetNuke.UI.UserControls.LabelControl lblListingPosition;
        protected global::System.Web.UI.WebControls.TextBox txtListingPosition;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator valRequiredListingPosition;
        protected global::DotNetNuke.UI.UserControls.LabelControl lblShortInfo;
        protected global::System.Web.UI.WebControls.TextBox txtShortInfo;
        protected global::DotNetNuke.UI.UserControls.LabelControl lblJobListingNumber;
        protected global::System.Web.UI.WebControls.TextBox txtJobListingNumber;
        protected global::DotNetNuke.UI.UserControls.LabelControl lblJobCategory;
        protected global::System.Web.UI.WebControls.DropDownList ddlJobCategory;
        protected global::DotNetNuke.UI.UserControls.LabelControl lblJobType;
        protected global::System.Web.UI.WebControls.DropDownList ddlJobType;
        protected global::DotNetNuke.UI.UserControls.LabelControl lblAreaCode;
        protected global::System.Web.UI.WebControls.DropDownList ddlAreaCode;
        protected global::DotNetNuke.UI.UserControls.LabelControl lblUseInRotator;
        protected global::System.Web.UI.WebControls.CheckBox chkUseInRotator;
        protected global::DotNetNuke.UI.UserControls.LabelControl lblActive;
        protected global::System.Web.UI.WebControls.CheckBox chkActive;
        protected global::System.Web.UI.WebControls.Label lblPublished;
        protected global::System.Web.UI.WebControls.TextBox txtPublished;
        protected global::DotNetNuke.UI.UserControls.LabelControl lblExpirationDate;
        protected global::System.Web.UI.WebControls.TextBox txtExpirationDate;
        protected global::System.Web.UI.WebControls.Label lblComment;
        protected global::DotNetNuke.UI.UserControls.TextEditor txtComment;
        protected global::System.Web.UI.WebControls.PlaceHolder phEditListing;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl JobListingFiles;
        protected global::System.Web.UI.WebControls.Label lblJobListingFiles;
        protected global::System.Web.UI.WebControls.Label lblUpload;
        protected global::System.Web.UI.WebControls.Label lblFileDisplayName;
        protected global::System.Web.UI.WebControls.TextBox txtListingFileName;
        protected global::System.Web.UI.WebControls.LinkButton btnAddFile;
        protected global::System.Web.UI.WebControls.Repeater rptFiles;
        protected global::System.Web.UI.WebControls.LinkButton btnSave;
        protected global::System.Web.UI.WebControls.LinkButton btnDelete;
        protected global::System.Web.UI.WebControls.LinkButton btnCancel;
        protected global::System.Web.UI.WebControls.HiddenField hidListingId;
        protected global::System.Web.UI.WebControls.HiddenField hidListingFileId;
    }
}
