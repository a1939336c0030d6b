<%@ Control Language="C#" AutoEventWireup="true" Inherits="AlteLor.Modules.RalbeVik.Setting" %>
<%@ Register TagPrefix="dnn" TagName="Label" Src="~/controls/LabelControl.ascx" %>
<div class="RalbeVikSetting dnnForm">
    <fieldset>
        <div class="dnnFormItem">
            <dnn:Label ID="lblDefaultLanguage" runat="server" ResourceKey="lblDefaultLanguage" ControlName="ddlLanguage" Suffix=":" />
            <asp:DropDownList ID="ddlLanguage" runat="server" />
        </div>
        <div class="dnnFormItem">
            <dnn:Label ID="lblJobListingViewTab" runat="server" ResourceKey="lblJobListingViewTab" ControlName="ddlTabsForJobListingView" Suffix=":" />
            <asp:DropDownList ID="ddlTabsForJobListingView" runat="server" />
        </div>
        <div class="dnnFormItem">
            <dnn:Label ID="lblCompanyName" runat="server" ResourceKey="lblCompanyName" ControlName="txtCompanyName" Suffix=":" />
            <asp:TextBox ID="txtCompanyName" runat="server" />
        </div>
        <div class="dnnFormItem">
            <dnn:Label ID="lblAddress" runat="server" ResourceKey="lblAddress" ControlName="txtAddress" Suffix=":" />
            <asp:TextBox ID="txtAddress" runat="server" />
        </div>
        <div class="dnnFormItem">
            <dnn:Label ID="lblPhone" runat="server" ResourceKey="lblPhone" ControlName="txtPhone" Suffix=":" />
            <asp:TextBox ID="txtPhone" runat="server" />
        </div>
        <div class="dnnFormItem">
            <dnn:Label ID="lblSendEmailTo" runat="server" ResourceKey="lblSendEmailTo" ControlName="txtSendEmailTo" Suffix=":" />
            <asp:TextBox ID="txtSendEmailTo" runat="server" />
        </div>
        <div class="dnnFormItem">
            <dnn:Label ID="lblDateFormat" runat="server" ResourceKey="lblDateFormat" ControlName="txtDateFormat" Suffix=":" />
            <asp:TextBox ID="txtDateFormat" runat="server" />
        </div>
        <div class="dnnFormItem">
            <dnn:Label ID="lblActivateAreaCodeSearch" runat="server" ResourceKey="lblActivateAreaCodeSearch" ControlName="chkActivateAreaCodeSearch" Suffix=":" />
            <asp:CheckBox ID="chkActivateAreaCodeSearch" runat="server" />
        </div>
        <div class="dnnFormItem">
            <dnn:Label ID="lblActivateJobCategorySearch" runat="server" ResourceKey="lblActivateJobCategorySearch" ControlName="chkActivateJobCategorySearch" Suffix=":" />
            <asp:CheckBox ID="chkActivateJobCategorySearch" runat="server" />
        </div>
        <div class="dnnFormItem">
            <dnn:Label ID="lblActivateJobTypeSearch" runat="server" ResourceKey="lblActivateJobTypeSearch" ControlName="chkActivateJobTypeSearch" Suffix=":" />
            <asp:CheckBox ID="chkActivateJobTypeSearch" runat="server" />
        </div>
        <div class="dnnFormItem">
            <dnn:Label ID="lblShowSocialMedia" runat="server" ResourceKey="lblShowSocialMedia" ControlName="chkShowSocialMedia" Suffix=":" />
            <asp:CheckBox ID="chkShowSocialMedia" runat="server" />
        </div>
        <div class="dnnFormItem">
            <dnn:Label ID="lblAllowToPrintListing" runat="server" ResourceKey="lblAllowToPrintListing" ControlName="chkAllowToPrintListing" Suffix=":" />
            <asp:CheckBox ID="chkAllowToPrintListing" runat="server" />
        </div>
        <div class="dnnFormItem">
            <dnn:Label ID="lblAllowToRecommend" runat="server" ResourceKey="lblAllowToRecommend" ControlName="chkAllowToRecommend" Suffix=":" />
            <asp:CheckBox ID="chkAllowToRecommend" runat="server" />
        </div>
        <div class="dnnFormItem">
            <dnn:Label ID="lblAllowToUploadFile" runat="server" ResourceKey="lblAllowToUploadFile" ControlName="chkAllowToUploadFile" Suffix=":" />
            <asp:CheckBox ID="chkAllowToUploadFile" runat="server" />
        </div>
        <div class="dnnFormItem">
            <dnn:Label ID="lblSaveCandidatesToDatabase" runat="server" ResourceKey="lblSaveCandidatesToDatabase" ControlName="chkSaveCandidatesToDatabase" Suffix=":" />
            <asp:CheckBox ID="chkSaveCandidatesToDatabase" runat="server" />
        </div>
    </fieldset>
    <p class="dnnActions">
        <asp:LinkButton ID="btnSubmit" runat="server" CssClass="dnnPrimaryAction" resourcekey="btnSubmit" OnClick="btnSubmit_Click" />
        <asp:LinkButton ID="btnCancel" runat="server" CssClass="dnnSecondaryAction" resourcekey="btnCancel" OnClick="btnCancel_Click" CausesValidation="false" />
    </p>
</div>
