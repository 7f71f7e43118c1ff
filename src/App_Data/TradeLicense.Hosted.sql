-- Reviews, inspections and the parts other modules host: result codes, the bridges' views.
INSERT INTO ReviewResult (Code, Description, IsSuccessful) VALUES ('APPROVED', 'Approved', 1), ('REVISE', 'Revisions required', 0), ('DENIED', 'Denied', 0);
INSERT INTO InspectionResult (Code, Description, IsSuccessful) VALUES ('PASSED', 'Passed', 1), ('FAILED', 'Failed', 0);
-- The licences in the shape of the licence register (TradePublishPermitBridge), and the application-specific
-- information subgroups of each licence (ApAppSpecificInfoBridge).
CREATE VIEW TRD_LICENSENDR AS SELECT t.LicenseNumber, lt.LicenseType, t.TradeStatus AS Status,
	TRIM(COALESCE(i.FirstName, '') || ' ' || COALESCE(i.LastName, '')) AS HolderName, t.LicenseIssuedDateTime AS IssuedDate, t.ExpireDateTime AS ExpireDate
	FROM TradeLicense t LEFT JOIN LicenseType lt ON lt.LicenseTypeKey = t.LicenseType LEFT JOIN Contact c ON c.ContactKey = t.Licensee
	LEFT JOIN Identity i ON i.IdentityKey = c.Identity;
CREATE VIEW V_ADDR_TRADE_APAPINFOSUBGRP AS SELECT t.TradeLicenseKey, t.LicenseNumber, s.SubgroupName, s.FieldName, s.FieldValue
	FROM TradeLicense t JOIN AppSpecInfoSubgroup s ON s.Application = t.Application;
-- The licences with their licensee's contractor ID (a contractor's licences, LicenseContact.LoadTradeLicenseInfoByLicensee).
CREATE VIEW trade_lic_apt_info_appl_all_na AS SELECT t.TradeLicenseKey AS TRADELICENSEKEY, t.LicenseNumber AS LICENSENUMBER,
	lt.LicenseType AS LICENSETYPE, t.TradeStatus AS TRADELICSTATUS, SUBSTR(t.ExpireDateTime, 1, 10) AS EXPIREDATETIME, i.ContractorId AS CONTRACTORID
	FROM TradeLicense t LEFT JOIN LicenseType lt ON lt.LicenseTypeKey = t.LicenseType JOIN Contact c ON c.ContactKey = t.Licensee
	JOIN Identity i ON i.IdentityKey = c.Identity;
