<%@ Control Language="C#" AutoEventWireup="false" %>
<wx:Label ID="labelAppEventLog1" runat="server" />
<wx:Label ID="labelReviewAllEventLogLink" runat="server" Text="Review all" InfoViewer="OnReviewAllEventLog" />
