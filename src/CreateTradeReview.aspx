<%@ Page Language="C#" AutoEventWireup="false" Inherits="Welririx.UI.Web.Controls.Page" %>
<wx:GroupBox ID="gbReview" runat="server" GroupBoxTitle="New Review">
	<wx:EditBox ID="ebLicenseNumber" runat="server" Label="License #" Bind="TradeLicense.LicenseNumber" ReadOnly="true" />
	<wx:EditBox ID="ebReviewType" runat="server" Label="Review Type" Bind="Review.ReviewType" Required="true" />
	<wx:EditBox ID="ebDescription" runat="server" Label="Description" Bind="Review.Description" />
	<wx:EditBox ID="ebAssignedTo" runat="server" Label="Assigned To" Bind="Review.AssignedTo" />
	<wx:EditBox ID="ebDueDate" runat="server" Label="Due Date" Bind="Review.DueDate" />
	<wx:HTMLComments ID="hcComments" runat="server" Label="Comments" Bind="Review.Comments" />
</wx:GroupBox>
<wx:NavigationBar ID="nbReview" runat="server">
	<wx:Button ID="btnSave" runat="server" Text="Save" Handler="OnSave" />
	<wx:Button ID="btnCancel" runat="server" Text="Cancel" Handler="OnCancel" />
</wx:NavigationBar>
