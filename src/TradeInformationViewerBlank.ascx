<%@ Control Language="C#" AutoEventWireup="false" Inherits="Welririx.CDR.TradeLicense.TradeInformationViewerBlank" %>
<wx:GroupBox ID="GBInformation" runat="server" GroupBoxTitle="License" />
