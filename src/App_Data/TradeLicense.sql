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

-- Deleting licences and fees.
-- Parent/child links between licences (a licence may have parents and children).
CREATE TABLE ParentChildRelationship (ParentChildRelationshipKey INTEGER PRIMARY KEY, ParentLicense INTEGER NOT NULL REFERENCES TradeLicense(TradeLicenseKey),
	ChildLicense INTEGER NOT NULL REFERENCES TradeLicense(TradeLicenseKey), Comments TEXT);

-- Reviews, inspections, site data and the bridges.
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

-- Starting licences and changing their contacts.
-- Starting licences: the numbering, the detail types of each licence type and the details of each licence, the
-- constraints of the types and milestones, the template setup of the trade licence family and the access items
-- of the links the after-save page shows.
-- A numbering row of a type (or, with no type, of every type without one of its own) gives the next licence number.
CREATE TABLE LicenseNumberSetup (LicenseNumberSetupKey INTEGER PRIMARY KEY, LicenseType INTEGER UNIQUE REFERENCES LicenseType(LicenseTypeKey),
	Prefix TEXT NOT NULL DEFAULT '', NextNumber INTEGER NOT NULL);
CREATE TABLE LicenseDetailType (LicenseDetailTypeKey INTEGER PRIMARY KEY, LicenseType INTEGER NOT NULL REFERENCES LicenseType(LicenseTypeKey),
	Description TEXT, ClassName TEXT, IsShownInStartLicense INTEGER NOT NULL DEFAULT 0, AddOnProcessState INTEGER REFERENCES LicenseProcessState(ProcessStateKey),
	AddOnConditionFormula INTEGER, AccessItem INTEGER REFERENCES AccessItem(AccessId), DisplayOrder INTEGER NOT NULL DEFAULT 0, EffectiveDate TEXT, ExpireDate TEXT);
CREATE TABLE LicenseDetail (LicenseDetailKey INTEGER PRIMARY KEY, TradeLicense INTEGER NOT NULL REFERENCES TradeLicense(TradeLicenseKey),
	LicenseDetailType INTEGER NOT NULL REFERENCES LicenseDetailType(LicenseDetailTypeKey));
-- ConstraintControlType: CDRConstraintControlEnum, Setting: CDRConstraintsEnum (as numbers); a constraint belongs to a
-- licence type (start) or to a milestone (changes).
CREATE TABLE "Constraint" (ConstraintKey INTEGER PRIMARY KEY, ConstraintControlType INTEGER NOT NULL, Setting INTEGER NOT NULL,
	Milestone INTEGER REFERENCES LicenseProcessState(ProcessStateKey), LicenseTypeKey INTEGER REFERENCES LicenseType(LicenseTypeKey));

INSERT INTO LicenseNumberSetup (LicenseType, Prefix, NextNumber) VALUES (NULL, 'TL-', 10001);
INSERT INTO LicenseDetailType (LicenseDetailTypeKey, LicenseType, Description, ClassName, IsShownInStartLicense, AddOnProcessState, DisplayOrder, EffectiveDate) VALUES
	(2, 3, 'Seating capacity', '', 1, NULL, 1, '2000-01-01 00:00:00'),
	(3, 3, 'Kitchen equipment', '', 1, NULL, 2, '2000-01-01 00:00:00'),
	(4, 2, 'Storage area', '', 0, 3, 1, '2000-01-01 00:00:00');
-- FOOD: a priority is required to start one (ValidatePriority, Required). RETAIL at REVIEW: priority mandatory,
-- category display only; FOOD at INSPECT: description hidden. Contacts at ISSUED: RETAIL read only, FOOD not allowed.
INSERT INTO "Constraint" (ConstraintControlType, Setting, Milestone, LicenseTypeKey) VALUES (10, 10, NULL, 3),
	(4, 4, 3, NULL), (3, 2, 3, NULL), (11, 3, 6, NULL), (0, 9, 4, NULL), (0, 7, 7, NULL);
-- CDRProductFamily 7 (TradeLicense) and 5 (CDR_TLIC) name the trade licence family; CDRStartTab 1: the Details tab.
INSERT INTO TemplateSetup (ProductFamily, StartTab, IsAutomaticConfirmationOn) VALUES (7, 1, 0), (5, 1, 0);
INSERT INTO AccessItem (Path) SELECT 'CDR/Trade License/License Types/' || LicenseType || '/License/View License/View License' FROM LicenseType;
INSERT INTO AccessItem (Path) SELECT 'CDR/Trade License/License Types/' || LicenseType || '/License/Start License/Pay Fees' FROM LicenseType;
INSERT INTO AccessItem (Path) SELECT 'CDR/Trade License/Status Codes/License/View License/View/Status/' || Code FROM TradeStatusCode;
INSERT INTO AccessItem (Path) SELECT 'CDR/Trade License/Status Codes/License/Start License/Pay Fees/Status/' || Code FROM TradeStatusCode;

-- Milestones, status checks, conditions and inspection schedules.
-- Status and conditions: the status log, the checks of each milestone, conditions with their types and approval
-- codes, supervisor approvals, and periodic inspection schedules with their set-ups.
CREATE TABLE StatusLog (StatusLogKey INTEGER PRIMARY KEY, TradeLicense INTEGER NOT NULL REFERENCES TradeLicense(TradeLicenseKey),
	ProcessState INTEGER REFERENCES LicenseProcessState(ProcessStateKey), TradeStatus TEXT REFERENCES TradeStatusCode(Code),
	State TEXT, Comments TEXT, ChangedBy TEXT REFERENCES AccessUser(UserName), ChangeDateTime TEXT);
-- CheckType: 0 conditions, 1 fees, 2 inspections, 3 manual conditions, 4 manual miscellaneous, 5 reviews.
CREATE TABLE ProcessStateStatusCheck (ProcessStateStatusCheckKey INTEGER PRIMARY KEY,
	ProcessState INTEGER NOT NULL REFERENCES LicenseProcessState(ProcessStateKey), CheckType INTEGER NOT NULL, Description TEXT,
	EffectiveDate TEXT, ExpireDate TEXT);
CREATE TABLE ApprovalCode (Code TEXT PRIMARY KEY, Description TEXT);
CREATE TABLE ConditionType (ConditionTypeKey INTEGER PRIMARY KEY, LicenseType INTEGER NOT NULL REFERENCES LicenseType(LicenseTypeKey),
	Code TEXT NOT NULL, Description TEXT, IsSupervisorApprovalRequired INTEGER NOT NULL DEFAULT 0, EffectiveDate TEXT, ExpireDate TEXT,
	UNIQUE (LicenseType, Code));
CREATE TABLE Condition (ConditionKey INTEGER PRIMARY KEY, TradeLicense INTEGER NOT NULL REFERENCES TradeLicense(TradeLicenseKey),
	ConditionType INTEGER REFERENCES ConditionType(ConditionTypeKey), ApprovalCode TEXT REFERENCES ApprovalCode(Code),
	IsApproved INTEGER NOT NULL DEFAULT 0, ApprovedBy TEXT REFERENCES Employee(EmployeeID), ApprovedDateTime TEXT,
	AppliedBy TEXT REFERENCES Employee(EmployeeID), AppliedDateTime TEXT, AssignedTo TEXT REFERENCES Employee(EmployeeID),
	IsSupervisorRequired INTEGER NOT NULL DEFAULT 0, Comments TEXT);
CREATE TABLE SupervisorApproval (SupervisorApprovalKey INTEGER PRIMARY KEY, TradeLicense INTEGER REFERENCES TradeLicense(TradeLicenseKey),
	Supervisor TEXT REFERENCES AccessUser(UserName), MilestoneFrom INTEGER REFERENCES LicenseProcessState(ProcessStateKey),
	MilestoneTo INTEGER REFERENCES LicenseProcessState(ProcessStateKey), ApprovalDateTime TEXT);
CREATE TABLE InspectionType (InspectionTypeKey INTEGER PRIMARY KEY, LicenseType INTEGER NOT NULL REFERENCES LicenseType(LicenseTypeKey),
	Code TEXT NOT NULL, Description TEXT, UNIQUE (LicenseType, Code));
CREATE TABLE PeriodicInspectionScheduleSetup (PeriodicInspectionScheduleSetupKey INTEGER PRIMARY KEY,
	LicenseType INTEGER NOT NULL REFERENCES LicenseType(LicenseTypeKey), InspectionType INTEGER NOT NULL REFERENCES InspectionType(InspectionTypeKey),
	EffectiveDate TEXT, ExpireDate TEXT);
-- Stand-in for the platform's time schedules: a recurrence (every Interval days, weeks, months or years) from a start date.
CREATE TABLE TimeSchedule (TimeScheduleKey INTEGER PRIMARY KEY, StartingDate TEXT, EndingDate TEXT, Frequency TEXT, Interval INTEGER NOT NULL DEFAULT 1,
	NextScheduleDate TEXT);
CREATE TABLE PeriodicInspectionSchedule (PeriodicInspectionScheduleKey INTEGER PRIMARY KEY,
	TradeLicense INTEGER NOT NULL REFERENCES TradeLicense(TradeLicenseKey), InspectionType INTEGER REFERENCES InspectionType(InspectionTypeKey),
	PeriodicInspectionScheduleSetup INTEGER REFERENCES PeriodicInspectionScheduleSetup(PeriodicInspectionScheduleSetupKey),
	TimeSchedule INTEGER REFERENCES TimeSchedule(TimeScheduleKey), NextScheduled TEXT, EffectiveDate TEXT, ExpireDate TEXT,
	AssignedTo TEXT REFERENCES Employee(EmployeeID), IsAutoAssign INTEGER NOT NULL DEFAULT 0, IsOnHold INTEGER NOT NULL DEFAULT 0, Comments TEXT);

-- RETAIL leaves APPLIED once its conditions are approved, and REVIEW once its conditions, fees and reviews are done;
-- FOOD leaves APPLIED once its conditions are approved and its fees paid, and INSPECT once its reviews are done.
INSERT INTO ProcessStateStatusCheck (ProcessState, CheckType, Description, EffectiveDate) VALUES
	(2, 0, 'All conditions approved', '2000-01-01 00:00:00'),
	(3, 0, 'All conditions approved', '2000-01-01 00:00:00'), (3, 1, 'All fees paid', '2000-01-01 00:00:00'),
	(3, 5, 'All reviews passed', '2000-01-01 00:00:00'),
	(5, 0, 'All conditions approved', '2000-01-01 00:00:00'), (5, 1, 'All fees paid', '2000-01-01 00:00:00'),
	(6, 5, 'All reviews passed', '2000-01-01 00:00:00');
INSERT INTO ApprovalCode (Code, Description) VALUES ('MET', 'Condition met'), ('WAIVED', 'Condition waived');
-- SITEPLAN and HEALTH need a supervisor's approval.
INSERT INTO ConditionType (ConditionTypeKey, LicenseType, Code, Description, IsSupervisorApprovalRequired, EffectiveDate) VALUES
	(2, 2, 'SIGNAGE', 'Signage meets the by-law', 0, '2000-01-01 00:00:00'),
	(3, 2, 'SITEPLAN', 'Site plan approved', 1, '2000-01-01 00:00:00'),
	(4, 3, 'HEALTH', 'Health certificate on file', 1, '2000-01-01 00:00:00'),
	(5, 3, 'WASTE', 'Waste disposal contract', 0, '2000-01-01 00:00:00');
INSERT INTO InspectionType (InspectionTypeKey, LicenseType, Code, Description) VALUES
	(2, 2, 'FIRE', 'Fire safety'), (3, 3, 'FIRE', 'Fire safety'), (4, 3, 'HEALTH', 'Health inspection');
-- FIRE is set up for retail licences; FOOD has HEALTH only, so FIRE is refused there.
INSERT INTO PeriodicInspectionScheduleSetup (PeriodicInspectionScheduleSetupKey, LicenseType, InspectionType, EffectiveDate) VALUES
	(2, 2, 2, '2000-01-01 00:00:00'), (3, 3, 4, '2000-01-01 00:00:00');

-- The viewers.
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
