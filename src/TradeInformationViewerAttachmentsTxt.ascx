<%@ Control Language="C#" AutoEventWireup="false" %>
<wx:Label ID="labelAttachmentTxt" runat="server" />
<wx:Label ID="labelViewAttachmentLink" runat="server" Text="Review all" InfoViewer="OnReviewAllAttachments" />
