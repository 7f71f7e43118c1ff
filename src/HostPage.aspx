<%@ Page Language="C#" AutoEventWireup="false" Inherits="Welririx.UI.Web.Controls.Page" %>
<wx:UserControlContainer ID="uccHosted" runat="server" />
