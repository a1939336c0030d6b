<%@ Page Language="C#" AutoEventWireup="true" Inherits="DotNetNuke.Framework.CDefault" %>
<%-- The DNN page of the example site (see README): shows the page's module or one module control. --%>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>RalbeVik</title>
    <script src="/DesktopModules/RalbeVik/js/ralbevik.js"></script>
</head>
<body>
    <p class="Pages"><a href="/Default.aspx?tabid=51">Jobs</a> | <a href="/Default.aspx?tabid=52">Job</a> | <a href="/Default.aspx?tabid=53">Home</a></p>
    <form id="Form" runat="server" enctype="multipart/form-data">
        <asp:PlaceHolder ID="ContentPane" runat="server" />
    </form>
</body>
</html>
