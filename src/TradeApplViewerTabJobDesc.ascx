<%@ Control Language="C#" AutoEventWireup="false" %>
<wx:EditBox ID="ebLicenseTypeDesc" runat="server" Label="License Type" Bind="TradeLicense.LicenseType.Description" ReadOnly="true" />
<wx:EditBox ID="ebLicenseCategory" runat="server" Label="Category" Bind="TradeLicense.LicenseCategory.Code" ReadOnly="true" />
<wx:EditBox ID="PriorityEditBox" runat="server" Label="Priority" Bind="TradeLicense.Priority.Code" ReadOnly="true" />
<wx:EditBox ID="ebExpires" runat="server" Label="Expires" Bind="TradeLicense.ExpireDateTime" ReadOnly="true" />
<wx:Label ID="lblComments" runat="server" Text="Description of work" />
<wx:HTMLComments ID="ebComments" runat="server" Label="" Bind="TradeLicense.Comments" ReadOnly="true" />
