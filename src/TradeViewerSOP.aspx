<%@ Page Language="C#" AutoEventWireup="false" Inherits="Welririx.CDR.TradeLicense.TradeViewerSOP" %>
<wx:GroupBox ID="gbStdOpProc" runat="server" GroupBoxTitle="Standard Operating Procedure">
  <wx:HTMLPanel ID="spbStdOpProc" runat="server" />
</wx:GroupBox>
<wx:NavigationBar ID="nbSOP" runat="server">
  <wx:Button ID="btnClose" runat="server" Text="Close" Handler="CloseModalView" />
</wx:NavigationBar>
