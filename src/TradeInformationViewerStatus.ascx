<%@ Control Language="C#" AutoEventWireup="false" Inherits="Welririx.CDR.TradeLicense.TradeInformationViewerStatus" %>
<wx:GroupArea ID="GBLicenseStatusStatus" runat="server">
  <wx:Label ID="labelAppStat1" runat="server" />
  <wx:Label ID="labelAppStat2" runat="server" />
  <wx:Label ID="labelAppStat3" runat="server" />
<wx:Label ID="labelAppStatusLink" runat="server" Text="Change Status/Milestone" InfoViewer="OnChangeLicenseStatusState" />
<wx:Label ID="labelAppStatusPayFeesLink" runat="server" Text="Pay Fees" InfoViewer="OnPayFees" />
  <wx:Button ID="btCheckStatus" runat="server" Text="Check Status" Handler="OnCheckLicenseStatus" />
</wx:GroupArea>
<wx:GroupBox ID="gbStatusDates" runat="server" GroupBoxTitle="Dates">
  <wx:EditBox ID="ebIssuedDate" runat="server" Label="Issued" Bind="ViewTradeLicense.LicenseIssuedDateTime" ReadOnly="true" />
  <wx:EditBox ID="ebExpireDttm" runat="server" Label="Expires" Bind="ViewTradeLicense.ExpireDateTime" ReadOnly="true" />
</wx:GroupBox>
<wx:GroupArea ID="GBLicenseStatusLog" runat="server">
  <wx:UserControlContainer ID="uccAppStatusLog" runat="server" />
</wx:GroupArea>
<wx:GroupArea ID="gbEvent" runat="server">
  <wx:UserControlContainer ID="uccEventLog" runat="server" />
</wx:GroupArea>
