<%@ Control Language="C#" AutoEventWireup="false" %>
<wx:GroupBox ID="GBInformation" runat="server" GroupBoxTitle="License">
  <wx:Label ID="labelNoAccess" runat="server" Text="You do not have access to view this license." />
</wx:GroupBox>
