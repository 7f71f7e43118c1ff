-- Viewers: the event log, the employees of each licence and the change log of licence details; the milestone
-- constraints the viewer's tabs follow; a user who may look licences up but not view them, and employees who are
-- no longer (or not yet) employed.
CREATE TABLE Log (LogKey INTEGER PRIMARY KEY, TradeLicense INTEGER NOT NULL REFERENCES TradeLicense(TradeLicenseKey), LogType TEXT,
	FromDate TEXT, ToDate TEXT, TotalTime TEXT, StartedBy TEXT, StoppedBy TEXT, Comments TEXT);
CREATE TABLE LicenseEmployee (LicenseEmployeeKey INTEGER PRIMARY KEY, TradeLicense INTEGER NOT NULL REFERENCES TradeLicense(TradeLicenseKey),
	Employee TEXT REFERENCES Employee(EmployeeID));
CREATE TABLE LicenseDetailLog (LicenseDetailLogKey INTEGER PRIMARY KEY, LicenseDetail INTEGER NOT NULL REFERENCES LicenseDetail(LicenseDetailKey),
	ChangedBy TEXT, ChangeDateTime TEXT, Description TEXT);

-- RETAIL at REVIEW: comments required; FOOD at INSPECT: priority hidden and the contacts read only
-- (CDRConstraintControlEnum 5 TradeLicense_Comments, 7 TradeLicense_Priority, 1 ApplicationViewer_Applicants;
-- CDRConstraintsEnum 10 Required, 3 Hide, 8 Readonly).
INSERT INTO "Constraint" (ConstraintControlType, Setting, Milestone, LicenseTypeKey) VALUES (5, 10, 3, NULL), (7, 3, 6, NULL), (1, 8, 6, NULL);
-- "visitor" (password "visitor") may look licences up but not view them.
INSERT INTO AccessUser (UserName, PasswordHash, Employee) VALUES ('visitor', '5f14f9e6d80f802a65269804f2552ef9889f2c7ccec5067214e58a1e48e0b3ff', NULL);
INSERT INTO AccessRight (UserName, RightPath) VALUES ('visitor', 'CDR/Trade License/License Types/*'),
	('visitor', 'CDR/Trade License/Status Codes/License/Lookup Licenses/*');
INSERT INTO Employee (EmployeeID, Name, IsSupervisor, HireDate, ExpireDate) VALUES ('E300', 'Pat Former', 0, '2005-01-01 00:00:00', '2012-06-30 00:00:00'),
	('E400', 'Sam Future', 0, '2099-01-01 00:00:00', NULL);
-- A detail's comments (its detail window), and the right path of each detail type (ending in the action: View,
-- Update, Delete).
ALTER TABLE LicenseDetail ADD COLUMN Comments TEXT;
INSERT INTO AccessItem (AccessId, Path) SELECT 2000 + d.LicenseDetailTypeKey, 'CDR/Trade License/License Types/' || t.LicenseType
	|| '/License/View License/View License Details/' || d.Description || '/View' FROM LicenseDetailType d JOIN LicenseType t ON t.LicenseTypeKey = d.LicenseType;
UPDATE LicenseDetailType SET AccessItem = 2000 + LicenseDetailTypeKey WHERE AccessItem IS NULL;
-- The grids of the information viewer take their add, update and delete rights from these access items (numbers above
-- 999: items of the viewer's own).
INSERT INTO AccessItem (AccessId, Path) SELECT 3000 + t.LicenseTypeKey * 10 + g.n, 'CDR/Trade License/License Types/' || t.LicenseType
	|| '/License/View License/' || g.path FROM LicenseType t, (SELECT 1 AS n, 'View Supplementary/View Employees/View Employees' AS path
	UNION SELECT 2, 'View Activities/View Conditions/View Conditions' UNION SELECT 3, 'View Related Records/View Parents/View Parents'
	UNION SELECT 4, 'View Related Records/View Children/View Children') g;
