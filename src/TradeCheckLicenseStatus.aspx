<%@ Page Language="C#" AutoEventWireup="false" Inherits="Welririx.CDR.TradeLicense.TradeCheckLicenseStatus" %>
<wx:GroupBox ID="gbApInfo" runat="server" GroupBoxTitle="License">
  <wx:EditBox ID="ebAPNo" runat="server" Label="License #" Bind="TradeLicense.LicenseNumber" ReadOnly="true" />
  <wx:EditBox ID="ebLicenseType" runat="server" Label="License Type" Bind="TradeLicense.LicenseType.LicenseType" ReadOnly="true" />
  <wx:EditBox ID="ebApplTypeDesc" runat="server" Label="Description" Bind="TradeLicense.LicenseType.Description" ReadOnly="true" />
  <wx:EditBox ID="ebStatus" runat="server" Label="License Status" Bind="TradeLicense.TradeStatus.Code" ReadOnly="true" />
  <wx:EditBox ID="ebProcessState" runat="server" Label="Milestone" Bind="TradeLicense.ProcessState.Code" ReadOnly="true" />
  <wx:HTMLComments ID="hcComments" runat="server" Label="Milestone Comments" Bind="TradeLicense.ProcessState.Comments" ReadOnly="true" />
</wx:GroupBox>
<wx:CheckBox ID="cbShowAll" runat="server" Label="Show All" />
<wx:UserControlContainer ID="uccStatusGrids" runat="server" />
<wx:NavigationBar ID="nbTradeCheckApplStatus" runat="server">
  <wx:Button ID="btRefresh" runat="server" Text="Refresh" Handler="OnShowAllChecked" />
  <wx:Button ID="btClose" runat="server" Text="Close" Handler="CloseView" />
</wx:NavigationBar>
