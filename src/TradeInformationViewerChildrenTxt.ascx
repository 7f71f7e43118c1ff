<%@ Control Language="C#" AutoEventWireup="false" %>
<wx:Label ID="labelChildren" runat="server" />
<wx:Label ID="labelChildrenAllLink" runat="server" Text="Review all" InfoViewer="OnReviewAllChildren" />
