<%@ Control Language="C#" AutoEventWireup="true" Inherits="AlteLor.Modules.RalbeVik.RotatorSetting" %>
<%@ Register TagPrefix="dnn" TagName="Label" Src="~/controls/LabelControl.ascx" %>
<div class="RalbeVikRotatorSetting dnnForm">
    <fieldset>
        <div class="dnnFormItem">
            <dnn:Label ID="lblJobListingViewTab" runat="server" ResourceKey="lblJobListingViewTab" ControlName="ddlTabsForJobListingView" Suffix=":" />
            <asp:DropDownList ID="ddlTabsForJobListingView" runat="server" />
        </div>
        <div class="dnnFormItem">
            <dnn:Label ID="lblRotatorItems" runat="server" ResourceKey="lblRotatorItems" ControlName="ddlRotatorItems" Suffix=":" />
            <asp:DropDownList ID="ddlRotatorItems" runat="server" />
        </div>
        <div class="dnnFormItem">
            <dnn:Label ID="lblNumberOfItems" runat="server" ResourceKey="lblNumberOfItems" ControlName="txtNumberOfItems" Suffix=":" />
            <asp:TextBox ID="txtNumberOfItems" runat="server" />
        </div>
        <div class="dnnFormItem">
            <dnn:Label ID="lblDelay" runat="server" ResourceKey="lblDelay" ControlName="txtDelay" Suffix=":" />
            <asp:TextBox ID="txtDelay" runat="server" />
        </div>
        <div class="dnnFormItem">
            <dnn:Label ID="lblLinkText" runat="server" ResourceKey="lblLinkText" ControlName="txtLinkText" Suffix=":" />
            <asp:TextBox ID="txtLinkText" runat="server" />
        </div>
    </fieldset>
    <p class="dnnActions">
        <asp:LinkButton ID="btnSubmit" runat="server" CssClass="dnnPrimaryAction" resourcekey="btnSubmit" OnClick="btnSubmit_Click" />
        <asp:LinkButton ID="btnCancel" runat="server" CssClass="dnnSecondaryAction" resourcekey="btnCancel" OnClick="btnCancel_Click" CausesValidation="false" />
    </p>
</div>
