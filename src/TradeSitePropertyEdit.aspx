<%@ Page Language="C#" AutoEventWireup="false" Inherits="Welririx.CDR.TradeLicense.TradeSitePropertyEdit" %>
<wx:GroupBox ID="GroupBox1" runat="server" GroupBoxTitle="Site">
	<wx:EditBox ID="APTypeEditBox" runat="server" Label="License Type" Bind="TradeLicense.LicenseType.LicenseType" ReadOnly="true" />
	<wx:DropDownBox ID="ddbSiteType" runat="server" Label="Site Type" Value="Property">
		<wx:DropDownItem runat="server" Text="Parcel" Value="Parcel" />
		<wx:DropDownItem runat="server" Text="Property" Value="Property" />
	</wx:DropDownBox>
</wx:GroupBox>
<wx:NavigationBar ID="NavigationBar1" runat="server">
	<wx:Button ID="button1" runat="server" Text="Show" Handler="OnSiteTypeChange" />
	<wx:Button ID="btSave" runat="server" Text="Save" Handler="OnSave" />
	<wx:Button ID="btSummary" runat="server" Text="Close" Handler="OnClose" />
</wx:NavigationBar>
<wx:GroupBox ID="gbAddress" runat="server" GroupBoxTitle="Addresses">
	<wx:EditBox ID="ebLocation" runat="server" Label="Location" Bind="NewAddress.Address" />
	<wx:Button ID="btAddAddress" runat="server" Text="Add" Handler="OnAddAddress" />
	<wx:Grid ID="gAddressesGrid" runat="server" Bind="Addresses" CanDelete="true" DeleteHandler="OnRemoveAddresses">
		<wx:GridColumn ID="Address" runat="server" Title="Address" Bind="SiteAddress.Address" />
	</wx:Grid>
</wx:GroupBox>
<wx:GroupBox ID="gbParcel" runat="server" GroupBoxTitle="Properties">
	<wx:EditBox ID="ebPropertyID" runat="server" Label="Property ID" Bind="NewProperty.PropertyID" />
	<wx:Button ID="btAddProperty" runat="server" Text="Add" Handler="OnAddProperty" />
	<wx:Grid ID="gParcelsGrid" runat="server" Bind="Properties" PrimaryColumn="SiteProperty.SitePropertyKey" CanDelete="true" DeleteHandler="OnRemoveProperties">
		<wx:GridColumn ID="gcPropertyKey" runat="server" Bind="SiteProperty.SitePropertyKey" HideAlways="true" />
		<wx:GridColumn ID="gcPropertyID" runat="server" Title="Property ID" Bind="SiteProperty.PropertyID" />
		<wx:GridColumn ID="gcPropertyName" runat="server" Title="Name" Bind="SiteProperty.PropertyName" />
		<wx:GridColumn ID="gcPropertyType" runat="server" Title="Type" Bind="SiteProperty.PropertyType" />
	</wx:Grid>
</wx:GroupBox>
<wx:GroupBox ID="GroupBox2" runat="server" GroupBoxTitle="Map">
	<wx:MapDrawer ID="mdAddressGIS" runat="server" />
</wx:GroupBox>
