<%@ Control Language="C#" AutoEventWireup="false" %>
<wx:TabPane ID="tpInformation" runat="server">
  <wx:TabPage ID="tpgStatus" runat="server" Title="Status" Method="Rule_swpStatus" />
  <wx:TabPage ID="tpgLicenseInfo" runat="server" Title="License Info" Method="Rule_swpLicenseInfo" />
  <wx:TabPage ID="tpgActAndFees" runat="server" Title="Activities and Fees" Method="Rule_swpActAndFees" />
  <wx:TabPage ID="tpgMaint" runat="server" Title="Maintenance" Method="Rule_swpMaint" />
  <wx:TabPage ID="tpgOtherCDR" runat="server" Title="Other" Method="Rule_swpOtherCDR" />
</wx:TabPane>
