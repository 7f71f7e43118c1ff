<%@ Control Language="C#" AutoEventWireup="false" %>
<wx:AttachmentsCtl ID="AttachmentsCtl1" runat="server" Bind="ViewTradeLicense.Application" />
<wx:Label ID="labelReturnAllAttachmentsLink" runat="server" Text="Back" InfoViewer="OnReturnAllAttachments" />
