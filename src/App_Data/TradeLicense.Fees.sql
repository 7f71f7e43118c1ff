-- Parent/child links between licences (a licence may have parents and children).
CREATE TABLE ParentChildRelationship (ParentChildRelationshipKey INTEGER PRIMARY KEY, ParentLicense INTEGER NOT NULL REFERENCES TradeLicense(TradeLicenseKey),
	ChildLicense INTEGER NOT NULL REFERENCES TradeLicense(TradeLicenseKey), Comments TEXT);
