<%@ Page Language="C#" AutoEventWireup="false" Inherits="Welririx.CDR.TradeLicense.TradeLicenseDetailLog" %>
<wx:GroupBox ID="GroupBox1" runat="server" GroupBoxTitle="License Detail Log">
  <wx:EditBox ID="ebDescription" runat="server" Label="Detail" Bind="Detail.LicenseDetailType.Description" ReadOnly="true" />
  <wx:Grid ID="gDetailsLog" runat="server" Bind="DetailLog" PrimaryColumn="LicenseDetailLog.LicenseDetailLogKey">
    <wx:GridColumn ID="gridColumn1" runat="server" Bind="LicenseDetailLog.ChangeDateTime" Title="Changed" />
    <wx:GridColumn ID="gridColumn2" runat="server" Bind="LicenseDetailLog.ChangedBy" Title="By" />
    <wx:GridColumn ID="gridColumn3" runat="server" Bind="LicenseDetailLog.Description" Title="Change" />
  </wx:Grid>
</wx:GroupBox>
<wx:NavigationBar ID="nbDetail" runat="server">
  <wx:Button ID="btnClose" runat="server" Text="Close" Handler="CloseView" />
</wx:NavigationBar>
