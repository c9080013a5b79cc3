<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="VendasComercio._Default" %>

<!DOCTYPE html>
<html>
<head>
    <title>VendasComercio</title>
</head>
<body>
    <form id="form1" runat="server">
    <div>
        Login: <asp:TextBox ID="TextBoxLogin" runat="server"></asp:TextBox>
        Senha: <asp:TextBox ID="TextBoxSenha" runat="server" TextMode="Password"></asp:TextBox>
        <asp:Button ID="ButtonEntrar" runat="server" Text="Entrar" OnClick="ButtonEntrar_Click" />
        <%-- Mono's FormsAuthentication ignores defaultUrl and sends a user who signs in to ReturnUrl;
             this field gives it the default page (a ReturnUrl in the query string comes first). --%>
        <input type="hidden" name="ReturnUrl" value="Restrito/Default.aspx" />
    </div>
    </form>
</body>
</html>
