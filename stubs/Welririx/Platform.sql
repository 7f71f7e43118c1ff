-- Stand-in for the platform's own tables: users with their rights and employees.
CREATE TABLE Employee (EmployeeID TEXT PRIMARY KEY, Name TEXT, IsSupervisor INTEGER NOT NULL DEFAULT 0, HireDate TEXT, ExpireDate TEXT);
CREATE TABLE AccessUser (UserName TEXT PRIMARY KEY, PasswordHash TEXT, Employee TEXT REFERENCES Employee(EmployeeID));
CREATE TABLE AccessRight (UserName TEXT NOT NULL REFERENCES AccessUser(UserName), RightPath TEXT NOT NULL);
-- Contacts (names and contractor numbers) and the CDR application behind each licence.
CREATE TABLE Identity (IdentityKey INTEGER PRIMARY KEY, LastName TEXT, FirstName TEXT, CompanyName TEXT, ContractorId TEXT);
CREATE TABLE Contact (ContactKey INTEGER PRIMARY KEY, Identity INTEGER REFERENCES Identity(IdentityKey), Phone TEXT, Email TEXT, Address TEXT);
CREATE TABLE Application (ApplicationKey INTEGER PRIMARY KEY, Account INTEGER);
-- Reviews and inspections of an application (CommonApplication: the licence's key), with their result codes.
CREATE TABLE ReviewResult (Code TEXT PRIMARY KEY, Description TEXT, IsSuccessful INTEGER NOT NULL DEFAULT 0);
CREATE TABLE Review (ReviewKey INTEGER PRIMARY KEY, CommonApplication INTEGER NOT NULL, ReviewType TEXT, Description TEXT,
	AssignedTo TEXT REFERENCES Employee(EmployeeID), DueDate TEXT, ReviewResult TEXT REFERENCES ReviewResult(Code), ResultDate TEXT, Comments TEXT);
CREATE TABLE InspectionResult (Code TEXT PRIMARY KEY, Description TEXT, IsSuccessful INTEGER NOT NULL DEFAULT 0);
CREATE TABLE Inspection (InspectionKey INTEGER PRIMARY KEY, CommonApplication INTEGER NOT NULL, InspectionType TEXT, Description TEXT,
	Inspector TEXT REFERENCES Employee(EmployeeID), ScheduledDate TEXT, InspectionResult TEXT REFERENCES InspectionResult(Code), ResultDate TEXT, Comments TEXT);
-- The template setup of each product family (ProductFamily: CDRProductFamily; StartTab: CDRStartTab), and the files
-- attached to CDR applications.
CREATE TABLE TemplateSetup (ProductFamily INTEGER PRIMARY KEY, StartTab INTEGER NOT NULL DEFAULT 0, IsAutomaticConfirmationOn INTEGER NOT NULL DEFAULT 0);
CREATE TABLE Attachment (AttachmentKey INTEGER PRIMARY KEY, AttachmentID TEXT, FileName TEXT, Description TEXT);
CREATE TABLE ApplicationAttachment (ApplicationAttachmentKey INTEGER PRIMARY KEY, Application INTEGER NOT NULL REFERENCES Application(ApplicationKey),
	Attachment INTEGER REFERENCES Attachment(AttachmentKey));
-- Access items: the right paths that links and zooms refer to by number.
CREATE TABLE AccessItem (AccessId INTEGER PRIMARY KEY, Path TEXT NOT NULL UNIQUE);
-- Fees, payments and fee transactions of an application; an application kept for its fees after its last licence
-- was deleted is marked deleted.
ALTER TABLE Application ADD COLUMN IsDeleted INTEGER NOT NULL DEFAULT 0;
CREATE TABLE Fee (FeeKey INTEGER PRIMARY KEY, Application INTEGER NOT NULL REFERENCES Application(ApplicationKey), Description TEXT,
	Value NUMERIC NOT NULL DEFAULT 0, Quantity NUMERIC NOT NULL DEFAULT 1, Amount NUMERIC NOT NULL DEFAULT 0, AmountPaid NUMERIC NOT NULL DEFAULT 0,
	IsDeposit INTEGER NOT NULL DEFAULT 0, DepositBalance NUMERIC NOT NULL DEFAULT 0, FeeStatus TEXT, AppliedBy TEXT, AppliedDate TEXT);
CREATE TABLE FeePayment (PaymentKey INTEGER PRIMARY KEY, Application INTEGER NOT NULL REFERENCES Application(ApplicationKey),
	PaymentAmount NUMERIC NOT NULL DEFAULT 0, Overpayment NUMERIC NOT NULL DEFAULT 0, PaymentStatus INTEGER NOT NULL DEFAULT 0,
	PaymentMethod TEXT, PaymentDate TEXT, Comments TEXT);
CREATE TABLE FeeTransaction (FeeTransactionKey INTEGER PRIMARY KEY, Application INTEGER NOT NULL REFERENCES Application(ApplicationKey),
	Fee INTEGER REFERENCES Fee(FeeKey), Payment INTEGER REFERENCES FeePayment(PaymentKey), TransactionType TEXT,
	Amount NUMERIC NOT NULL DEFAULT 0, TransactionDate TEXT, Reason TEXT, EnteredBy TEXT);
-- The site of an application (CommonApplication: the licence's key): its addresses, parcels and properties.
CREATE TABLE SiteAddress (SiteAddressKey INTEGER PRIMARY KEY, CommonApplication INTEGER NOT NULL, Address TEXT);
CREATE TABLE SiteParcel (SiteParcelKey INTEGER PRIMARY KEY, CommonApplication INTEGER NOT NULL, ParcelID TEXT, ParcelName TEXT, ParcelType TEXT, Version INTEGER NOT NULL DEFAULT 1);
CREATE TABLE SiteProperty (SitePropertyKey INTEGER PRIMARY KEY, CommonApplication INTEGER NOT NULL, PropertyID TEXT, PropertyName TEXT, PropertyType TEXT);
-- Licences published to the licence register, and the application-specific information subgroups of an application.
CREATE TABLE LicenseNDR (LicenseNumber TEXT PRIMARY KEY, LicenseType TEXT, Status TEXT, HolderName TEXT, IssuedDate TEXT, ExpireDate TEXT);
CREATE TABLE AppSpecInfoSubgroup (AppSpecInfoSubgroupKey INTEGER PRIMARY KEY, Application INTEGER REFERENCES Application(ApplicationKey),
	SubgroupName TEXT, FieldName TEXT, FieldValue TEXT);
