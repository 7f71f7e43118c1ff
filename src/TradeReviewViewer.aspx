<%@ Page Language="C#" AutoEventWireup="false" Inherits="Welririx.UI.Web.Controls.Page" %>
<wx:GroupBox ID="gbReview" runat="server" GroupBoxTitle="Review">
	<wx:EditBox ID="ebReviewKey" runat="server" Label="Review #" Bind="Review.ReviewKey" ReadOnly="true" />
	<wx:EditBox ID="ebReviewType" runat="server" Label="Review Type" Bind="Review.ReviewType" ReadOnly="true" />
	<wx:EditBox ID="ebDescription" runat="server" Label="Description" Bind="Review.Description" ReadOnly="true" />
	<wx:EditBox ID="ebAssignedTo" runat="server" Label="Assigned To" Bind="Review.AssignedTo" ReadOnly="true" />
	<wx:EditBox ID="ebDueDate" runat="server" Label="Due Date" Bind="Review.DueDate" ReadOnly="true" />
	<wx:EditBox ID="ebReviewResult" runat="server" Label="Result" Bind="Review.ReviewResult" ReadOnly="true" />
	<wx:EditBox ID="ebResultDate" runat="server" Label="Result Date" Bind="Review.ResultDate" ReadOnly="true" />
	<wx:HTMLComments ID="hcComments" runat="server" Label="Comments" Bind="Review.Comments" ReadOnly="true" />
</wx:GroupBox>
<wx:NavigationBar ID="nbReview" runat="server">
	<wx:Button ID="btnClose" runat="server" Text="Close" Handler="OnClose" />
</wx:NavigationBar>
