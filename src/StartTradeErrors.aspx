<%@ Page Language="C#" AutoEventWireup="false" Inherits="Welririx.UI.Web.Controls.Page" %>
<wx:Grid ID="gErrors" runat="server" Title="The license cannot be saved">
  <wx:GridColumn ID="gcError" runat="server" Title="Error" />
  <wx:GridColumn ID="gcMessage" runat="server" Title="Message" />
  <wx:GridColumn ID="gcDescription" runat="server" Title="Description" />
</wx:Grid>
<wx:NavigationBar ID="nbErrors" runat="server">
  <wx:Button ID="btnOk" runat="server" Text="OK" Handler="OnClose" />
</wx:NavigationBar>
