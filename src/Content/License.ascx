<%@ Control Language="C#" AutoEventWireup="true" Inherits="AlteLor.Modules.RalbeVik.License" %>
<div class="RalbeVikLicense">
    <asp:PlaceHolder ID="MessagePlaceHolder" runat="server" />
    <p><asp:Label ID="lblDomain" runat="server" resourcekey="lblDomain" /> <asp:Label ID="lblDomainData" runat="server" /></p>
    <p><asp:Label ID="lblStatus" runat="server" resourcekey="lblStatus" /> <asp:Label ID="lblStatusData" runat="server" /></p>
</div>
