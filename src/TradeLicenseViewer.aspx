<%@ Page Language="C#" AutoEventWireup="false" Inherits="Welririx.CDR.TradeLicense.TradeLicenseViewer" %>
<wx:GroupBox ID="GBInformation" runat="server" GroupBoxTitle="License">
  <wx:UserControlContainer ID="uccHeader" runat="server" />
  <wx:UserControlContainer ID="uccTabPages" runat="server" />
</wx:GroupBox>
