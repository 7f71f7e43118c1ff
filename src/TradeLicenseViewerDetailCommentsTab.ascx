<%@ Control Language="C#" AutoEventWireup="false" Inherits="Welririx.CDR.TradeLicense.TradeLicenseViewerDetailCommentsTab" %>
<wx:HTMLComments ID="hcComments" runat="server" Label="Comments" Bind="LicenseDetail.Comments" />
