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
  <li><a href="Default.aspx?start=Welririx.CDR.TradeLicense.TradeLicenseCategoryPopupApplet&amp;arg=RETAIL&amp;arg=">License Categories of a type</a> (TradeLicenseCategoryPopupApplet, type RETAIL)</li>
  <li><form action="Default.aspx">Change Contractor License (TradeChangeContractorLicenseApplet): license key <input name="arg" value="2" size="4" />
    <input type="hidden" name="start" value="Welririx.CDR.TradeLicense.TradeChangeContractorLicenseApplet" /><button>Open</button></form></li>
  <li>Hosted parts, started as their hosts start them:
    <form action="Default.aspx">License status panel (TradeLicBrowserInfoApplet.InitViewEx, a browser panel): license key <input name="arg" value="2" size="4" />
      <input type="hidden" name="arg" value="SearchEdit" /><input type="hidden" name="arg" value="View" />
      <input type="hidden" name="start" value="Welririx.CDR.TradeLicense.TradeLicBrowserInfoApplet" /><input type="hidden" name="init" value="InitViewEx" /><button>Open</button></form>
    <form action="Default.aspx">Contractor's licenses (TradeAPInfoExternalApplet.DMTabTradeAppContractor, another module's tab): <input type="hidden" name="arg" value="SearchEdit" />contractor ID <input name="arg" value="C-1001" size="8" />
      <input type="hidden" name="start" value="Welririx.CDR.TradeLicense.TradeAPInfoExternalApplet" /><input type="hidden" name="init" value="DMTabTradeAppContractor" /><button>Open</button></form>
    <a href="Default.aspx?start=Welririx.CDR.TradeLicense.TaskScheduleControlApplet&amp;init=InitViewEx&amp;arg=2&amp;arg=SearchEdit&amp;arg=%3CTradeLicenseBatchConfig%3E%3CLicenseType%3ERETAIL%3C/LicenseType%3E%3CLicenseCategory%3EGENERAL%3C/LicenseCategory%3E%3CPriority%3ENORMAL%3C/Priority%3E%3CLicensee%3E%3C/Licensee%3E%3CnNumOfDays%3E30%3C/nNumOfDays%3E%3CnNumOfRecsToCommit%3E100%3C/nNumOfRecsToCommit%3E%3C/TradeLicenseBatchConfig%3E">Batch task settings</a>
      (TaskScheduleControlApplet.InitViewEx, the batch scheduler, with a saved TradeLicenseBatchConfig)
    <form action="Default.aspx">Conditions of a license on a review's result page (TradeConditionGridApplet, in another module's page):
      <input type="hidden" name="arg" value="Welririx.CDR.TradeLicense.TradeConditionGridApplet" />license key <input name="arg" value="2" size="4" />
      <input type="hidden" name="arg" value="CDR/Trade License/License Types/RETAIL/Review/Record Review Results/" /><input type="hidden" name="arg" value="RecordReviewResult" />
      <input type="hidden" name="start" value="Welririx.UI.Web.HostPageApplet" /><button>Open</button></form></li>
</ul>
</body>
</html>
