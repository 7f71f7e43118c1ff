<%@ Control Language="C#" AutoEventWireup="false" Inherits="Welririx.CDR.TradeLicense.TradeApplViewerTabAttachments" %>
<wx:AttachmentsCtl ID="AttachmentsCtl1" runat="server" Bind="TradeLicense.Application" />
