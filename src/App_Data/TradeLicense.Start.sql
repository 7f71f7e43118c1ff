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
