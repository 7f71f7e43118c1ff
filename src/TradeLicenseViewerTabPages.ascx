<%@ Control Language="C#" AutoEventWireup="false" Inherits="Welririx.CDR.TradeLicense.TradeLicenseViewerTabPages" %>
<wx:TabPane ID="tpApplInfo" runat="server" />
