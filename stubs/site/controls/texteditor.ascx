<%@ Control Language="C#" Inherits="DotNetNuke.UI.UserControls.TextEditor" %>
<%-- The example site's stand-in for the DNN host's control (see README). --%>
