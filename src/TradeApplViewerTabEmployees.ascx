<%@ Control Language="C#" AutoEventWireup="false" %>
<wx:Grid ID="gEmployees" runat="server" Bind="TradeLicense.LicenseEmployees" PrimaryColumn="LicenseEmployee.LicenseEmployeeKey" Title="Employees" AddHandler="AddGridRows" EditHandler="UpdateGridRows" DeleteHandler="DeleteGridRows">
  <wx:GridColumn ID="gcLicenseEmployeeKey" runat="server" Bind="LicenseEmployee.LicenseEmployeeKey" HideAlways="true" />
  <wx:GridColumn ID="gcEmpID" runat="server" Bind="LicenseEmployee.Employee.EmployeeID" Title="Employee ID" PopupHandler="OnEmployeePopup" />
  <wx:GridColumn ID="gcEmpName" runat="server" Bind="LicenseEmployee.Employee.Name" Title="Name" />
</wx:Grid>
