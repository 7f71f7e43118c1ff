<%@ Control Language="C#" AutoEventWireup="false" %>
<wx:Label ID="labelNumOfDetailsTxt" runat="server" />
<wx:Label ID="labelReviewAllDetailsLink" runat="server" Text="Review all" InfoViewer="OnReviewAllDetails" />
