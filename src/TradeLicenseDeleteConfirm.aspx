<%@ Page Language="C#" AutoEventWireup="false" Inherits="Welririx.CDR.TradeLicense.TradeLicenseDeleteConfirm" %>
<wx:GroupBox ID="GroupBox1" runat="server" GroupBoxTitle="Delete License">
  <wx:TextButton ID="tbTradeDeleteConfirm" runat="server" Text="Delete this license?" />
</wx:GroupBox>
<wx:NavigationBar ID="NavigationBar1" runat="server">
  <wx:Button ID="btOK" runat="server" Text="OK" Handler="OnDeleteConfirmOK" />
  <wx:Button ID="btCancel" runat="server" Text="Cancel" Handler="OnDeleteConfirmCancel" />
</wx:NavigationBar>
