<%@ Page Language="C#" Inherits="Welririx.UI.Web.Controls.Page" %>
<wx:UserControlContainer ID="SearchEdit" runat="server" />
