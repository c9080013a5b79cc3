<%@ Page Title="" Language="C#" MasterPageFile="~/Restrito/Comercio.Master" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="VendasComercio.Restrito.Default" %>

<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    Cor do botão Entrar:
    <asp:DropDownList ID="DropDownListCor" runat="server">
        <asp:ListItem Value="red">Vermelho</asp:ListItem>
        <asp:ListItem Value="green">Verde</asp:ListItem>
        <asp:ListItem Value="blue">Azul</asp:ListItem>
        <asp:ListItem Value="orange">Laranja</asp:ListItem>
    </asp:DropDownList>
    <asp:Button ID="ButtonGravar" runat="server" Text="Gravar" OnClick="ButtonGravar_Click" />
</asp:Content>
