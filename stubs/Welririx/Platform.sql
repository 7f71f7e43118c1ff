-- Stand-in for the platform's own tables: users with their rights and employees.
CREATE TABLE Employee (EmployeeID TEXT PRIMARY KEY, Name TEXT, IsSupervisor INTEGER NOT NULL DEFAULT 0, HireDate TEXT, ExpireDate TEXT);
CREATE TABLE AccessUser (UserName TEXT PRIMARY KEY, PasswordHash TEXT, Employee TEXT REFERENCES Employee(EmployeeID));
CREATE TABLE AccessRight (UserName TEXT NOT NULL REFERENCES AccessUser(UserName), RightPath TEXT NOT NULL);
-- Contacts (names and contractor numbers) and the CDR application behind each licence.
CREATE TABLE Identity (IdentityKey INTEGER PRIMARY KEY, LastName TEXT, FirstName TEXT, CompanyName TEXT, ContractorId TEXT);
CREATE TABLE Contact (ContactKey INTEGER PRIMARY KEY, Identity INTEGER REFERENCES Identity(IdentityKey), Phone TEXT, Email TEXT, Address TEXT);
CREATE TABLE Application (ApplicationKey INTEGER PRIMARY KEY, Account INTEGER);
