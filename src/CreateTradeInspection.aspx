<%@ Page Language="C#" AutoEventWireup="false" Inherits="Welririx.UI.Web.Controls.Page" %>
<wx:GroupBox ID="gbInspection" runat="server" GroupBoxTitle="New Inspection">
	<wx:EditBox ID="ebLicenseNumber" runat="server" Label="License #" Bind="TradeLicense.LicenseNumber" ReadOnly="true" />
	<wx:EditBox ID="ebInspectionType" runat="server" Label="Inspection Type" Bind="Inspection.InspectionType" Required="true" />
	<wx:EditBox ID="ebDescription" runat="server" Label="Description" Bind="Inspection.Description" />
	<wx:EditBox ID="ebInspector" runat="server" Label="Inspector" Bind="Inspection.Inspector" />
	<wx:EditBox ID="ebScheduledDate" runat="server" Label="Scheduled Date" Bind="Inspection.ScheduledDate" />
	<wx:HTMLComments ID="hcComments" runat="server" Label="Comments" Bind="Inspection.Comments" />
</wx:GroupBox>
<wx:NavigationBar ID="nbInspection" runat="server">
	<wx:Button ID="btnSave" runat="server" Text="Save" Handler="OnSave" />
	<wx:Button ID="btnCancel" runat="server" Text="Cancel" Handler="OnCancel" />
</wx:NavigationBar>
