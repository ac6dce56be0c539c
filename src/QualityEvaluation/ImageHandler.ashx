<%@ WebHandler Language="C#" CodeBehind="ImageHandler.cs" Class="SE.QualityEvaluation.ImageHandler" %>
