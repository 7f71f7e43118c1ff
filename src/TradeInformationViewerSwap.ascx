<%@ Control Language="C#" AutoEventWireup="false" %>
<wx:GroupBox ID="GBInformation" runat="server" GroupBoxTitle="License">
  <wx:UserControlContainer ID="uccHeader" runat="server" RemoteSource="/TradeInformationViewerHeader.ascx" />
  <wx:UserControlContainer ID="uccTabPages" runat="server" RemoteSource="/TradeInformationViewerTabs.ascx" />
</wx:GroupBox>
