<%@ Page Title="" Language="C#" MasterPageFile="~/Restrito/Comercio.Master" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="VendasComercio.Restrito.Financeiro.Default" %>

<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    Financeiro
</asp:Content>
