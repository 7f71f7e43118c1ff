<%@ Control Language="C#" AutoEventWireup="false" %>
<wx:Grid ID="gReviews" runat="server" Bind="ViewTradeLicense.Reviews" PrimaryColumn="Review.ReviewKey" Title="Reviews">
  <wx:GridColumn ID="gcReviewKey" runat="server" Bind="Review.ReviewKey" HideAlways="true" />
  <wx:GridColumn ID="gcReviewType" runat="server" Bind="Review.ReviewType" Title="Type" Zoom="OnZoomReview" />
  <wx:GridColumn ID="gcReviewDue" runat="server" Bind="Review.DueDate" Title="Due" />
  <wx:GridColumn ID="gcReviewResult" runat="server" Bind="Review.ReviewResult.Code" Title="Result" />
</wx:Grid>
<wx:Label ID="labelCreateReviewLink" runat="server" Text="Create Review" InfoViewer="OnCreateReview" />
<wx:Label ID="labelRecordReviewLink" runat="server" Text="Record Results" InfoViewer="OnRecordRev" />
<wx:Label ID="labelReturnFromAllReviewLink" runat="server" Text="Back" InfoViewer="OnReturnFromAllReview" />
