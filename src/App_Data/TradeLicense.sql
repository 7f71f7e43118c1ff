-- The Trade License module's tables and lookup data; the database is created from this file on first use.
CREATE TABLE TradeStatusCode (Code TEXT PRIMARY KEY, Description TEXT, EffectiveDate TEXT, ExpireDate TEXT);
CREATE TABLE LicenseType (LicenseTypeKey INTEGER PRIMARY KEY, LicenseType TEXT NOT NULL UNIQUE, Description TEXT, StandardOperatingProcedure TEXT,
	EffectiveDate TEXT, ExpireDate TEXT, HasSupervisorOverride INTEGER NOT NULL DEFAULT 0, RespAccountHolder INTEGER NOT NULL DEFAULT 0, AccountType INTEGER NOT NULL DEFAULT 0);
CREATE TABLE LicenseProcessState (ProcessStateKey INTEGER PRIMARY KEY, LicenseType INTEGER NOT NULL REFERENCES LicenseType(LicenseTypeKey), Code TEXT NOT NULL,
	Description TEXT, TradeStatus TEXT REFERENCES TradeStatusCode(Code), Comments TEXT, Sequence INTEGER NOT NULL,
	IsInitialProcessState INTEGER NOT NULL DEFAULT 0, IsCompletedProcessState INTEGER NOT NULL DEFAULT 0, UNIQUE (LicenseType, Code));
CREATE TABLE LicenseCategory (Code TEXT PRIMARY KEY, Description TEXT, DPDescription TEXT, EffectiveDate TEXT, ExpireDate TEXT);
CREATE TABLE LicenseTypeCatLink (LicenseTypeCatLinkKey INTEGER PRIMARY KEY, LicenseType INTEGER NOT NULL REFERENCES LicenseType(LicenseTypeKey),
	LicenseCategory TEXT NOT NULL REFERENCES LicenseCategory(Code));
CREATE TABLE StatusCodeLink (StatusCodeLinkKey INTEGER PRIMARY KEY, LicenseTypeKey INTEGER NOT NULL REFERENCES LicenseType(LicenseTypeKey),
	TradeStatusCode TEXT NOT NULL REFERENCES TradeStatusCode(Code));
CREATE TABLE Priority (Code TEXT PRIMARY KEY, Description TEXT);
CREATE TABLE Capacity (Code TEXT PRIMARY KEY, Description TEXT);
CREATE TABLE TradeLicense (TradeLicenseKey INTEGER PRIMARY KEY, LicenseNumber TEXT NOT NULL UNIQUE, LicenseType INTEGER REFERENCES LicenseType(LicenseTypeKey),
	TradeStatus TEXT REFERENCES TradeStatusCode(Code), ProcessState INTEGER REFERENCES LicenseProcessState(ProcessStateKey),
	LicenseCategory TEXT REFERENCES LicenseCategory(Code), Priority TEXT REFERENCES Priority(Code), Licensee INTEGER REFERENCES Contact(ContactKey),
	Application INTEGER REFERENCES Application(ApplicationKey), Comments TEXT, LicenseIssuedDateTime TEXT, ExpireDateTime TEXT, IsInactive INTEGER NOT NULL DEFAULT 0);
CREATE TABLE LicenseContact (ApplicantKey INTEGER PRIMARY KEY, TradeLicense INTEGER NOT NULL REFERENCES TradeLicense(TradeLicenseKey),
	Contact INTEGER REFERENCES Contact(ContactKey), Capacity TEXT REFERENCES Capacity(Code), ContactType INTEGER NOT NULL DEFAULT 0,
	IsLicensee INTEGER NOT NULL DEFAULT 0, IsPrimary INTEGER NOT NULL DEFAULT 0, IsRespAccountHolder INTEGER NOT NULL DEFAULT 0,
	EffectiveDate TEXT, ExpireDate TEXT, Comments TEXT);

INSERT INTO TradeStatusCode (Code, Description) VALUES ('PENDING', 'Pending'), ('ACTIVE', 'Active'), ('SUSPENDED', 'Suspended'),
	('EXPIRED', 'Expired'), ('REVOKED', 'Revoked');
INSERT INTO LicenseType (LicenseTypeKey, LicenseType, Description, StandardOperatingProcedure, EffectiveDate, ExpireDate, HasSupervisorOverride) VALUES
	(2, 'RETAIL', 'Retail Sales', '<p>Check the seller''s permit and the site address before issuing.</p>', '2000-01-01 00:00:00', NULL, 1),
	(3, 'FOOD', 'Food Service', '<p>A health inspection must pass before the licence is issued.</p>', '2000-01-01 00:00:00', NULL, 0),
	(4, 'PEDDLER', 'Street Peddler (discontinued)', '', '2000-01-01 00:00:00', '2020-01-01 00:00:00', 0);
INSERT INTO LicenseProcessState (ProcessStateKey, LicenseType, Code, Description, TradeStatus, Comments, Sequence, IsInitialProcessState, IsCompletedProcessState) VALUES
	(2, 2, 'APPLIED', 'Application received', 'PENDING', 'Check the application.', 1, 1, 0),
	(3, 2, 'REVIEW', 'Under review', 'PENDING', 'Review the conditions and fees.', 2, 0, 0),
	(4, 2, 'ISSUED', 'Licence issued', 'ACTIVE', '', 3, 0, 1),
	(5, 3, 'APPLIED', 'Application received', 'PENDING', 'Check the application.', 1, 1, 0),
	(6, 3, 'INSPECT', 'Health inspection', 'PENDING', 'Schedule the health inspection.', 2, 0, 0),
	(7, 3, 'ISSUED', 'Licence issued', 'ACTIVE', '', 3, 0, 1),
	(8, 4, 'APPLIED', 'Application received', 'PENDING', '', 1, 1, 0);
INSERT INTO LicenseCategory (Code, Description, DPDescription, EffectiveDate) VALUES ('GENERAL', 'General', 'General', '2000-01-01 00:00:00'),
	('SEASONAL', 'Seasonal', 'Seasonal', '2000-01-01 00:00:00'), ('MOBILE', 'Mobile unit', 'Mobile unit', '2000-01-01 00:00:00');
INSERT INTO LicenseTypeCatLink (LicenseType, LicenseCategory) VALUES (2, 'GENERAL'), (2, 'SEASONAL'), (3, 'GENERAL'), (3, 'MOBILE');
INSERT INTO StatusCodeLink (LicenseTypeKey, TradeStatusCode) SELECT t.LicenseTypeKey, s.Code FROM LicenseType t, TradeStatusCode s;
INSERT INTO Priority (Code, Description) VALUES ('NORMAL', 'Normal'), ('HIGH', 'High');
INSERT INTO Capacity (Code, Description) VALUES ('OWNER', 'Owner'), ('MANAGER', 'Manager'), ('AGENT', 'Agent');

-- Users: "clerk" holds every right; "limited" may not look up suspended or revoked licences.
-- Passwords (SHA-256): clerk "clerk", limited "limited".
INSERT INTO Employee (EmployeeID, Name, IsSupervisor, HireDate) VALUES ('E100', 'Chris Clerk', 1, '2010-01-01 00:00:00'),
	('E200', 'Lee Limited', 0, '2015-01-01 00:00:00');
INSERT INTO AccessUser (UserName, PasswordHash, Employee) VALUES
	('clerk', 'c40dc72b0228e5850d8b173ff861a48acfb4a15b37b2849cbb6584bbadbc7907', 'E100'),
	('limited', '7b508dace774f8adc1b121c1812b740904be6dfd37e3b5e3579bc81fbf6f5553', 'E200');
INSERT INTO AccessRight (UserName, RightPath) VALUES ('clerk', '*'),
	('limited', 'CDR/Trade License/License Types/*'),
	('limited', 'CDR/Trade License/Status Codes/License/View License/*'),
	('limited', 'CDR/Trade License/Status Codes/License/Lookup Licenses/Status/PENDING'),
	('limited', 'CDR/Trade License/Status Codes/License/Lookup Licenses/Status/ACTIVE'),
	('limited', 'CDR/Trade License/Status Codes/License/Lookup Licenses/Status/EXPIRED');
