<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="WebApplication1._Default" %>
<html>
<body>
    <form id="form1" runat="server">
        <asp:Button ID="Button1" runat="server" Text="Read serial number" OnClick="Button1_Click" />
        <asp:TextBox ID="TextBox1" runat="server" />
    </form>
</body>
</html>
