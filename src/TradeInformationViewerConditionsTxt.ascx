<%@ Control Language="C#" AutoEventWireup="false" %>
<wx:Label ID="labelNumOfConditionsTxt" runat="server" />
<wx:Label ID="labelReviewAllConditionsLink" runat="server" Text="Review all" InfoViewer="OnReviewAllConditions" />
