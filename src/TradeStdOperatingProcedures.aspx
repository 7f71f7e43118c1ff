<%@ Page Language="C#" AutoEventWireup="false" Inherits="Welririx.CDR.TradeLicense.TradeStdOperatingProcedures" %>
<wx:GroupBox ID="gbStdOpProc" runat="server" GroupBoxTitle="Start Instructions">
  <wx:HTMLPanel ID="spbStdOpProc" runat="server" />
</wx:GroupBox>
<wx:NavigationBar ID="nbStdOpProc" runat="server">
  <wx:Button ID="btnClose" runat="server" Text="Close" Handler="CloseView" />
</wx:NavigationBar>
