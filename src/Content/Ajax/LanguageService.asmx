<%@ WebService Language="C#" Class="AlteLor.Modules.RalbeVik.Ajax.LanguageService" %>
