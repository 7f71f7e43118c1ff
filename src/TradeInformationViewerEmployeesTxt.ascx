<%@ Control Language="C#" AutoEventWireup="false" %>
<wx:Label ID="labelNumOfEmployeesTxt" runat="server" />
<wx:Label ID="labelReviewAllEmployeesLink" runat="server" Text="Review all" InfoViewer="OnReviewAllEmployees" />
