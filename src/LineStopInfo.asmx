<%@ WebService Language="C#" CodeBehind="LineStopInfo.asmx.cs" Class="SE.LineStopInfo" %>
