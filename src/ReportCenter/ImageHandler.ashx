<%@ WebHandler Language="C#" CodeBehind="ImageHandler.ashx.cs" Class="SE.ReportCenter.ImageHandler" %>
