<%@ Page Language="C#" AutoEventWireup="false" Inherits="Welririx.UI.Web.Controls.Page" %>
<wx:Grid ID="gReviews" runat="server" Title="Reviews" Bind="Reviews" PrimaryColumn="ReviewKey">
	<wx:GridColumn ID="gcReviewKey" runat="server" Title="Review #" Bind="ReviewKey" />
	<wx:GridColumn ID="gcReviewType" runat="server" Title="Type" Bind="Review.ReviewType" />
	<wx:GridColumn ID="gcDescription" runat="server" Title="Description" Bind="Review.Description" />
	<wx:GridColumn ID="gcAssignedTo" runat="server" Title="Assigned To" Bind="Review.AssignedTo" />
	<wx:GridColumn ID="gcDueDate" runat="server" Title="Due Date" Bind="Review.DueDate" />
	<wx:GridColumn ID="gcReviewResult" runat="server" Title="Result" Bind="Review.ReviewResult" />
</wx:Grid>
<wx:GroupBox ID="gbResult" runat="server" GroupBoxTitle="Result">
	<wx:DropDownBox ID="ddbReviewResult" runat="server" Label="Result" Bind="Entry.ReviewResult" Required="true">
		<wx:DropDownItem runat="server" Text="" Value="" />
		<wx:DropDownItem runat="server" Text="Approved" Value="APPROVED" />
		<wx:DropDownItem runat="server" Text="Revisions required" Value="REVISE" />
		<wx:DropDownItem runat="server" Text="Denied" Value="DENIED" />
	</wx:DropDownBox>
	<wx:EditBox ID="ebResultDate" runat="server" Label="Result Date" Bind="Entry.ResultDate" Required="true" />
	<wx:HTMLComments ID="hcComments" runat="server" Label="Comments" Bind="Entry.Comments" />
</wx:GroupBox>
<wx:NavigationBar ID="nbResult" runat="server">
	<wx:Button ID="btnRecord" runat="server" Text="Record Results" Handler="OnRecordResults" />
	<wx:Button ID="btnCancel" runat="server" Text="Cancel" Handler="OnCancel" />
</wx:NavigationBar>
