<%@ WebHandler Language="C#" Class="AlteLor.Modules.RalbeVik.Ajax.UploadHandler" %>
