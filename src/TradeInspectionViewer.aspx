<%@ Page Language="C#" AutoEventWireup="false" Inherits="Welririx.UI.Web.Controls.Page" %>
<wx:GroupBox ID="gbInspection" runat="server" GroupBoxTitle="Inspection">
	<wx:EditBox ID="ebInspectionKey" runat="server" Label="Inspection #" Bind="Inspection.InspectionKey" ReadOnly="true" />
	<wx:EditBox ID="ebInspectionType" runat="server" Label="Inspection Type" Bind="Inspection.InspectionType" ReadOnly="true" />
	<wx:EditBox ID="ebDescription" runat="server" Label="Description" Bind="Inspection.Description" ReadOnly="true" />
	<wx:EditBox ID="ebInspector" runat="server" Label="Inspector" Bind="Inspection.Inspector" ReadOnly="true" />
	<wx:EditBox ID="ebScheduledDate" runat="server" Label="Scheduled Date" Bind="Inspection.ScheduledDate" ReadOnly="true" />
	<wx:EditBox ID="ebInspectionResult" runat="server" Label="Result" Bind="Inspection.InspectionResult" ReadOnly="true" />
	<wx:EditBox ID="ebResultDate" runat="server" Label="Result Date" Bind="Inspection.ResultDate" ReadOnly="true" />
	<wx:HTMLComments ID="hcComments" runat="server" Label="Comments" Bind="Inspection.Comments" ReadOnly="true" />
</wx:GroupBox>
<wx:NavigationBar ID="nbInspection" runat="server">
	<wx:Button ID="btnClose" runat="server" Text="Close" Handler="OnClose" />
</wx:NavigationBar>
