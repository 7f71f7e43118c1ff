<%@ Control Language="C#" AutoEventWireup="false" Inherits="Welririx.CDR.TradeLicense.TradeLicenseViewerDetailsTab" %>
<wx:EditBox ID="ebLicenseNumber" runat="server" Label="License #" Bind="LicenseDetail.TradeLicense.LicenseNumber" ReadOnly="true" />
<wx:EditBox ID="ebDetailType" runat="server" Label="Detail" Bind="LicenseDetail.LicenseDetailType.Description" ReadOnly="true" />
<wx:UserControlContainer ID="UserControlUcc" runat="server" />
