<%@ Page Language="C#" AutoEventWireup="false" Inherits="Welririx.UI.Web.Controls.Page" %>
<wx:Grid ID="gInspections" runat="server" Title="Inspections" Bind="Inspections" PrimaryColumn="InspectionKey">
	<wx:GridColumn ID="gcInspectionKey" runat="server" Title="Inspection #" Bind="InspectionKey" />
	<wx:GridColumn ID="gcInspectionType" runat="server" Title="Type" Bind="Inspection.InspectionType" />
	<wx:GridColumn ID="gcDescription" runat="server" Title="Description" Bind="Inspection.Description" />
	<wx:GridColumn ID="gcInspector" runat="server" Title="Inspector" Bind="Inspection.Inspector" />
	<wx:GridColumn ID="gcScheduledDate" runat="server" Title="Scheduled" Bind="Inspection.ScheduledDate" />
	<wx:GridColumn ID="gcInspectionResult" runat="server" Title="Result" Bind="Inspection.InspectionResult" />
</wx:Grid>
<wx:GroupBox ID="gbResult" runat="server" GroupBoxTitle="Result">
	<wx:DropDownBox ID="ddbInspectionResult" runat="server" Label="Result" Bind="Entry.InspectionResult" Required="true">
		<wx:DropDownItem runat="server" Text="" Value="" />
		<wx:DropDownItem runat="server" Text="Passed" Value="PASSED" />
		<wx:DropDownItem runat="server" Text="Failed" Value="FAILED" />
	</wx:DropDownBox>
	<wx:EditBox ID="ebResultDate" runat="server" Label="Result Date" Bind="Entry.ResultDate" Required="true" />
	<wx:HTMLComments ID="hcComments" runat="server" Label="Comments" Bind="Entry.Comments" />
</wx:GroupBox>
<wx:NavigationBar ID="nbResult" runat="server">
	<wx:Button ID="btnRecord" runat="server" Text="Record Results" Handler="OnRecordResults" />
	<wx:Button ID="btnCancel" runat="server" Text="Cancel" Handler="OnCancel" />
</wx:NavigationBar>
