<%@ Page Language="C#" AutoEventWireup="false" Inherits="Welririx.CDR.TradeLicense.TradeLicenseCategoryPopup" %>
<wx:GroupBox ID="gbSearch" runat="server" GroupBoxTitle="License Category">
	<wx:EditBox ID="ebLicenseType" runat="server" Label="License Type" PopupHandler="OnLicenseTypePopup" />
	<wx:EditBox ID="ebCode" runat="server" Label="Code" />
	<wx:EditBox ID="ebDesc" runat="server" Label="Description" />
	<wx:CheckBox ID="cbEffectiveOnly" runat="server" Label="Effective only" Checked="true" />
</wx:GroupBox>
<wx:NavigationBar ID="nbSearch" runat="server">
	<wx:Button ID="btnSearch" runat="server" Text="Search" Handler="OnSearch" />
	<wx:Button ID="btnClear" runat="server" Text="Clear" Handler="OnClear" />
	<wx:Button ID="btnSelect" runat="server" Text="Select" Handler="OnSelect" />
</wx:NavigationBar>
<wx:Grid ID="gLicenseCategory" runat="server" Title="Categories" Bind="LicenseType.LicenseCategories" PrimaryColumn="LicenseCategory.Code"
	AddHandler="OnRowAdd" EditHandler="OnRowChange" DeleteHandler="OnRowDelete" CanAdd="true" CanDelete="true">
	<wx:GridColumn ID="gcCode" runat="server" Title="Code" Bind="LicenseCategory.Code" />
	<wx:GridColumn ID="gcDescription" runat="server" Title="Description" Bind="LicenseCategory.Description" />
	<wx:GridColumn ID="gcDPDescription" runat="server" Title="Display Description" Bind="LicenseCategory.DPDescription" />
	<wx:GridColumn ID="gcEffectiveDate" runat="server" Title="Effective" Bind="LicenseCategory.EffectiveDate" />
	<wx:GridColumn ID="gcExpireDate" runat="server" Title="Expires" Bind="LicenseCategory.ExpireDate" />
</wx:Grid>
