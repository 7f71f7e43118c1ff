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
