<%@ Control Language="C#" AutoEventWireup="false" %>
<wx:EditBox ID="ebEmployeeName" runat="server" Label="Name" Bind="Employee.Name" />
<wx:NavigationBar ID="nbSearch" runat="server">
  <wx:Button ID="btnSearch" runat="server" Text="Search" Handler="PerformSearch" />
</wx:NavigationBar>
<wx:Grid ID="gEmployeePopup" runat="server" Bind="Employee" PrimaryColumn="Employee.EmployeeID" Title="Employees">
  <wx:GridColumn ID="gcEmployeeID" runat="server" Bind="Employee.EmployeeID" Title="Employee ID" />
  <wx:GridColumn ID="gcEmployeeName" runat="server" Bind="Employee.Name" Title="Name" />
  <wx:GridColumn ID="gcHireDate" runat="server" Bind="Employee.HireDate" Title="Hired" />
  <wx:GridColumn ID="gcExpireDate" runat="server" Bind="Employee.ExpireDate" Title="Left" />
</wx:Grid>
<wx:NavigationBar ID="nbSelect" runat="server">
  <wx:Button ID="btnSelect" runat="server" Text="Select" Handler="OnSelect" />
  <wx:Button ID="btnCancel" runat="server" Text="Cancel" Handler="OnCancel" />
</wx:NavigationBar>
