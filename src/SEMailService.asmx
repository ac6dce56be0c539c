<%@ WebService Language="C#" CodeBehind="SEMailService.asmx.cs" Class="SE.MailService" %>
