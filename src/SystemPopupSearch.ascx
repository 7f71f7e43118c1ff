<%@ Control Language="C#" AutoEventWireup="false" Inherits="System.Web.UI.UserControl" %>
<wx:Grid ID="gdSearch" runat="server" Title="Select an Entry" />
<wx:NavigationBar ID="nbSelect" runat="server">
  <wx:Button ID="button1" runat="server" Text="Select" Handler="OnSelect" />
  <wx:Button ID="button2" runat="server" Text="Cancel" Handler="OnCancel" />
</wx:NavigationBar>
