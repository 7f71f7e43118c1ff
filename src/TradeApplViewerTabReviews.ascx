<%@ Control Language="C#" AutoEventWireup="false" %>
<wx:Grid ID="gReviews" runat="server" Bind="TradeLicense.Reviews" PrimaryColumn="ReviewKey" Title="Reviews" AddHandler="OnCreateReview">
  <wx:GridColumn ID="gcReviewKey" runat="server" Bind="ReviewKey" HideAlways="true" />
  <wx:GridColumn ID="gcReviewType" runat="server" Bind="Review.ReviewType" Title="Type" Zoom="OnZoomReview" />
  <wx:GridColumn ID="gcReviewDescription" runat="server" Bind="Review.Description" Title="Description" />
  <wx:GridColumn ID="gcReviewAssigned" runat="server" Bind="Review.AssignedTo" Title="Assigned To" />
  <wx:GridColumn ID="gcReviewDue" runat="server" Bind="Review.DueDate" Title="Due" />
  <wx:GridColumn ID="gcReviewResult" runat="server" Bind="Review.ReviewResult.Code" Title="Result" />
</wx:Grid>
<wx:Label ID="lbRecordReviewResults" runat="server" Text="Record Results" />
