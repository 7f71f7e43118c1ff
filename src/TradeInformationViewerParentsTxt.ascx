<%@ Control Language="C#" AutoEventWireup="false" %>
<wx:Label ID="labelParents" runat="server" />
<wx:Label ID="labelParentsAllLink" runat="server" Text="Review all" InfoViewer="OnReviewAllParents" />
