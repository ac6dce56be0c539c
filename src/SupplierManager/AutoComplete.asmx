<%@ WebService Language="C#" CodeBehind="AutoComplete.cs" Class="SE.SupplierManager.AutoComplete" %>
