<%@ Page Language="C#" AutoEventWireup="false" Inherits="Welririx.CDR.TradeLicense.TradeSiteParcelEdit" %>
<wx:GroupBox ID="GroupBox1" runat="server" GroupBoxTitle="Site">
	<wx:EditBox ID="APTypeEditBox" runat="server" Label="License Type" Bind="TradeLicense.LicenseType.LicenseType" ReadOnly="true" />
	<wx:DropDownBox ID="ddbSiteType" runat="server" Label="Site Type" Value="Parcel">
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
<wx:GroupBox ID="gbParcel" runat="server" GroupBoxTitle="Parcels">
	<wx:EditBox ID="ebParcelID" runat="server" Label="Parcel ID" Bind="NewParcel.ParcelID" />
	<wx:Button ID="btAddParcel" runat="server" Text="Add" Handler="OnAddParcel" />
	<wx:Grid ID="gParcelsGrid" runat="server" Bind="Parcels" PrimaryColumn="SiteParcel.SiteParcelKey" CanDelete="true" DeleteHandler="OnRemoveParcels">
		<wx:GridColumn ID="ParcelKey" runat="server" Bind="SiteParcel.SiteParcelKey" HideAlways="true" />
		<wx:GridColumn ID="ParcelID" runat="server" Title="Parcel ID" Bind="SiteParcel.ParcelID" />
		<wx:GridColumn ID="ParcelName" runat="server" Title="Name" Bind="SiteParcel.ParcelName" />
		<wx:GridColumn ID="ParcelType" runat="server" Title="Type" Bind="SiteParcel.ParcelType" />
		<wx:GridColumn ID="Version" runat="server" Title="Version" Bind="SiteParcel.Version" />
	</wx:Grid>
</wx:GroupBox>
<wx:GroupBox ID="GroupBox2" runat="server" GroupBoxTitle="Map">
	<wx:MapDrawer ID="mdAddressGIS" runat="server" />
</wx:GroupBox>
