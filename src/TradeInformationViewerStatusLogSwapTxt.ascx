<%@ Control Language="C#" AutoEventWireup="false" %>
<wx:Label ID="labelAppStatLog1" runat="server" />
<wx:Label ID="labelReviewAllLogLink" runat="server" Text="Review all" InfoViewer="OnReviewAllLog" />
