<%@ Control Language="C#" Inherits="DotNetNuke.UI.UserControls.LabelControl" %>
<%-- The example site's stand-in for the DNN host's control (see README). --%>
