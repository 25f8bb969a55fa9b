-- Roles and the first SupAdmin login for the zenrino_vend database (loaded after schema-vend.sql and seed.sql).
-- Sign in with user name admin@zenrino.local and password Admin@123.
-- PasswordHash is in the OwinIdentity stand-in's format: PBKDF2$<iterations>$<salt base64>$<key base64>
-- (Rfc2898DeriveBytes, HMAC-SHA1, 16-byte salt, 32-byte key).

-- Roles the code assigns with AddToRoles: staff logins (UserLogin screen) and vendor logins.
INSERT INTO "dbo"."AspNetRoles" ("Id", "Name") VALUES
    ('1be7d797-d300-4a1b-bacd-1fec2911cd55', 'StfUser'),
    ('10e12cbe-5891-4dd6-8f31-8b294867d2b2', 'VenUser');

INSERT INTO "dbo"."AspNetUsers"
    ("Id", "Email", "EmailConfirmed", "PasswordHash", "SecurityStamp", "PhoneNumber", "PhoneNumberConfirmed",
     "TwoFactorEnabled", "LockoutEndDateUtc", "LockoutEnabled", "AccessFailedCount", "UserName")
VALUES
    ('47493241-9eeb-443f-862e-58f168aff116', 'admin@zenrino.local', true,
     'PBKDF2$1000$KntUvYQnDAebMZwaWEUfow==$MuaYKl/PdzND52NA9URBn33W/RH058JAH1g8agDyqVM=',
     'd8d05178-5263-4b91-a95d-50376262cc86', NULL, false,
     false, NULL, false, 0, 'admin@zenrino.local');

-- Its profile: EmpType "SupAdmin" (GetPageAccess lets it see every page), Status "1" (active, as the
-- profile lists filter it), LId = the AspNetUsers Id above.
INSERT INTO "dbo"."Tbl_UserProfiles"
    ("Id", "LId", "SVCode", "Name", "CompanyName", "Designation", "EmpType", "MobileNo1", "MobileNo2",
     "Email", "ProfileImage", "Status", "SysCreated", "SysCreator", "SysModified", "SysModifier")
VALUES
    ('832bc496-fd0a-4843-9ecd-7925caad0346', '47493241-9eeb-443f-862e-58f168aff116', 'SA0001', 'Super Admin',
     NULL, 'Administrator', 'SupAdmin', '9999999999', '9999999999',
     'admin@zenrino.local', 'default-avatar.png', '1', now(), '47493241-9eeb-443f-862e-58f168aff116',
     now(), '47493241-9eeb-443f-862e-58f168aff116');
