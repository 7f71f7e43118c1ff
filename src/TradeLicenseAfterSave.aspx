<%@ Page Language="C#" AutoEventWireup="false" Inherits="Welririx.CDR.TradeLicense.TradeLicenseAfterSave" %>
<wx:GroupBox ID="GroupBox1" runat="server" GroupBoxTitle="License Saved">
  <wx:TextTemplate ID="ttTitle" runat="server">
    <wx:Label ID="lblLicense" runat="server" Text="License # " />
    <wx:Label ID="lblNumber" runat="server" InfoViewer="OnLicenseInfoViewer" />
    <wx:Label ID="lblSaved" runat="server" Text=" has been saved." />
  </wx:TextTemplate>
  <wx:TextTemplate ID="Texttemplate3" runat="server">
    <wx:Label ID="lblPayFees" runat="server" Text="Pay the fees of the license" InfoViewer="PayFee" />
  </wx:TextTemplate>
  <wx:TextTemplate ID="Texttemplate4" runat="server">
    <wx:Label ID="lblViewer" runat="server" Text="View the license" InfoViewer="OnLicenseInfoViewer" />
  </wx:TextTemplate>
  <wx:Button ID="btCheckStatus" runat="server" Text="Check License Status" Handler="OnCheckLicenseStatus" />
</wx:GroupBox>
<wx:NavigationBar ID="NavigationBar1" runat="server">
  <wx:Button ID="btnNewApp" runat="server" Text="New" Handler="NewApp" />
  <wx:Button ID="btnNewAppSameInfo" runat="server" Text="New with Same Information" Handler="NewAppSameInfo" />
  <wx:Button ID="btnHome" runat="server" Text="Close" Handler="OnHomeClick" />
</wx:NavigationBar>
