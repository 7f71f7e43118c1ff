<%@ Page Language="C#" Inherits="Welririx.UI.Web.StartPage" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>Trade License</title></head>
<body>
<h1>Trade License</h1>
<ul>
  <li><a href="Default.aspx?start=Welririx.CDR.TradeLicense.SearchTradeLicenseApplet">Search Trade Licenses</a> (SearchTradeLicenseApplet)</li>
  <li><a href="Default.aspx?start=Welririx.CDR.TradeLicense.TradeLicenseApplet">Start License</a> (TradeLicenseApplet)</li>
  <li><a href="Default.aspx?start=Welririx.CDR.TradeLicense.TradeLicenseViewerApplet">View License</a> (TradeLicenseViewerApplet)</li>
  <li><a href="Default.aspx?start=Welririx.CDR.TradeLicense.TradeInformationViewerApplet">Information Viewer</a> (TradeInformationViewerApplet)</li>
</ul>
</body>
</html>
