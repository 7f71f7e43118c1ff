<%@ Control Language="C#" AutoEventWireup="false" Inherits="System.Web.UI.UserControl" %>
<wx:EditBox ID="ebStartingDate" runat="server" Label="Starting Date" Bind="TimeSchedule.StartingDate" DataType="Date" Required="true" />
<wx:EditBox ID="ebEndingDate" runat="server" Label="Ending Date" Bind="TimeSchedule.EndingDate" DataType="Date" />
<wx:EditBox ID="ebInterval" runat="server" Label="Every" Bind="TimeSchedule.Interval" DataType="Long" />
<wx:DropDownBox ID="ddbFrequency" runat="server" Label="Period" Bind="TimeSchedule.Frequency">
  <wx:DropDownItem runat="server" Text="Days" Value="Days" />
  <wx:DropDownItem runat="server" Text="Weeks" Value="Weeks" />
  <wx:DropDownItem runat="server" Text="Months" Value="Months" />
  <wx:DropDownItem runat="server" Text="Years" Value="Years" />
</wx:DropDownBox>
