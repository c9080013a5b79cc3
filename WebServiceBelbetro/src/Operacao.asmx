<%@ WebService Language="C#" CodeBehind="Operacao.asmx.cs" Class="WebServiceBelbetro.Operacao" %>
