<%@ Control Language="C#" AutoEventWireup="false" Inherits="Welririx.CDR.TradeLicense.TaskScheduleControl" %>
<wx:EditBox ID="APTypeEditBox" runat="server" Label="License Type" Bind="TradeLicense.LicenseType.LicenseType" Required="true" />
<wx:EditBox ID="ebLicenseCategory" runat="server" Label="License Category" Bind="TradeLicense.LicenseCategory.Code" />
<wx:EditBox ID="ebPriority" runat="server" Label="Priority" Bind="TradeLicense.Priority.Code" />
<wx:EditBox ID="ebLicenseeLastName" runat="server" Label="Licensee Last Name" Bind="TradeLicense.Licensee.Identity.LastName" />
<wx:Label ID="lbRecordTitle" runat="server" Text="Records to commit at a time" />
<wx:EditBox ID="ebNumOfRec" runat="server" Label="Records" DataType="Long" />
<wx:Label ID="lbNumOfDays" runat="server" Text="Days ahead" />
<wx:EditBox ID="ebNumOfDays" runat="server" Label="Days" DataType="Long" />
<wx:Button ID="btnValidate" runat="server" Text="Save Settings" Handler="OnValidate" />
