<%@ Control Language="C#" AutoEventWireup="false" %>
<wx:Label ID="labelNumOfReviewsTxt" runat="server" />
<wx:Label ID="labelReviewAllReviewsLink" runat="server" Text="Review all" InfoViewer="OnReviewAllReviews" />
<wx:Label ID="labelCreateReviewLink" runat="server" Text="Create Review" InfoViewer="OnCreateReview" />
