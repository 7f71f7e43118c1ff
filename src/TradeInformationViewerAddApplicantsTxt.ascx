<%@ Control Language="C#" AutoEventWireup="false" %>
<wx:Label ID="labelAdditionalContacts" runat="server" />
<wx:Label ID="labelAdditionalApplicantsAllLink" runat="server" Text="Review all" InfoViewer="OnReviewAllAdditionalContacts" />
