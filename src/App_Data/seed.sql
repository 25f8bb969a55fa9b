-- Seed rows for the zenrino_vend database (ApplicationDbContext), loaded after schema-vend.sql.
--
-- Page groups and page names (Tbl_PageGroups, Tbl_PageNames) read by GetPageAccess and the menu:
-- one page for every name the controllers check with GetPageAccess("...", ...). GetPageAccess compares
-- the checked name with Tbl_PageNames.Name with its spaces removed, and the menu links a page to the
-- action of that spaces-removed name, so "Purchase Orders" is the page of "PurchaseOrders".
-- Status "1" is the active status the screens filter on. A SupAdmin profile sees every page; other
-- users need Tbl_UserPermissions rows (made on the UserPermission screen).
--
-- Settings (Tbl_Settings) read by the code-number generators GetSettingValue/SetSettingValue
-- (AdminController.Lookups.cs): StgValue holds the last code issued, and the next code is its letters plus
-- the number after its digits (Increment), e.g. "USR1000" gives "USR1001". The groups/names are those
-- of EMPSetting, USRSetting, VendorSetting, WOSetting and IUSetting (Extensions), plus
-- "AutoMail"/"ApproveMatter", which the vendor approval mail reads the same way (AdminController.RegisteredVendors.cs).
-- Starting values follow SetSettingValue's own ones where it has one (EMP1000, VEN1000, WO100).

-- Page groups
INSERT INTO "dbo"."Tbl_PageGroups" ("Id", "SeqNo", "Name", "GTitle", "Status", "SysCreated", "SysCreator", "SysModified", "SysModifier") VALUES
    (gen_random_uuid()::text, 1, 'Masters', 'Masters', '1', LOCALTIMESTAMP, 'seed', LOCALTIMESTAMP, 'seed'),
    (gen_random_uuid()::text, 2, 'Users', 'Users', '1', LOCALTIMESTAMP, 'seed', LOCALTIMESTAMP, 'seed'),
    (gen_random_uuid()::text, 3, 'Vendors', 'Vendors', '1', LOCALTIMESTAMP, 'seed', LOCALTIMESTAMP, 'seed'),
    (gen_random_uuid()::text, 4, 'Customers', 'Customers', '1', LOCALTIMESTAMP, 'seed', LOCALTIMESTAMP, 'seed'),
    (gen_random_uuid()::text, 5, 'Enquiries', 'Enquiries', '1', LOCALTIMESTAMP, 'seed', LOCALTIMESTAMP, 'seed'),
    (gen_random_uuid()::text, 6, 'Quotations', 'Quotations', '1', LOCALTIMESTAMP, 'seed', LOCALTIMESTAMP, 'seed'),
    (gen_random_uuid()::text, 7, 'Purchase Orders', 'Purchase Orders', '1', LOCALTIMESTAMP, 'seed', LOCALTIMESTAMP, 'seed'),
    (gen_random_uuid()::text, 8, 'Payments', 'Payments', '1', LOCALTIMESTAMP, 'seed', LOCALTIMESTAMP, 'seed'),
    (gen_random_uuid()::text, 9, 'Stock', 'Stock', '1', LOCALTIMESTAMP, 'seed', LOCALTIMESTAMP, 'seed'),
    (gen_random_uuid()::text, 10, 'Reports', 'Reports', '1', LOCALTIMESTAMP, 'seed', LOCALTIMESTAMP, 'seed');

-- Page names (Name without spaces = the name checked by GetPageAccess)
INSERT INTO "dbo"."Tbl_PageNames" ("Id", "SeqNo", "Name", "PTitle", "GroupId", "IsSubPage", "Status", "SysCreated", "SysCreator", "SysModified", "SysModifier")
SELECT gen_random_uuid()::text, p."SeqNo", p."Name", p."Name", g."Id", false, '1', LOCALTIMESTAMP, 'seed', LOCALTIMESTAMP, 'seed'
FROM (VALUES
    ('Masters', 1, 'Country'),
    ('Masters', 2, 'State'),
    ('Masters', 3, 'Bank'),
    ('Masters', 4, 'Company Group'),
    ('Masters', 5, 'Industry Type'),
    ('Masters', 6, 'Credit Note Term'),
    ('Masters', 7, 'Credit Type'),
    ('Masters', 8, 'Delivery Mode'),
    ('Masters', 9, 'Invoicing Term'),
    ('Masters', 10, 'Legal Status'),
    ('Masters', 11, 'Operation'),
    ('Masters', 12, 'Packaging Term'),
    ('Masters', 13, 'Payment Initation Form'),
    ('Masters', 14, 'Payment Term'),
    ('Masters', 15, 'Product Brand'),
    ('Masters', 16, 'Product Category'),
    ('Masters', 17, 'SKU'),
    ('Masters', 18, 'Uom'),
    ('Masters', 19, 'Trade Type'),
    ('Masters', 20, 'Seller Panel Usage'),
    ('Masters', 21, 'Vendor Source'),
    ('Masters', 22, 'Warehouse'),
    ('Masters', 23, 'Approval Level'),
    ('Users', 1, 'Group Name'),
    ('Users', 2, 'Page Name'),
    ('Users', 3, 'Add User'),
    ('Users', 4, 'Users'),
    ('Users', 5, 'User Login'),
    ('Users', 6, 'User Permission'),
    ('Vendors', 1, 'Vendor Info'),
    ('Vendors', 2, 'Registered Vendor'),
    ('Vendors', 3, 'Approved Vendor'),
    ('Customers', 1, 'Add Customer'),
    ('Customers', 2, 'Customers'),
    ('Customers', 3, 'Billing Address'),
    ('Customers', 4, 'Shipping Address'),
    ('Customers', 5, 'Customer Contact Detail'),
    ('Enquiries', 1, 'Enquiry'),
    ('Enquiries', 2, 'Enquiries'),
    ('Enquiries', 3, 'Enquiry Assign'),
    ('Enquiries', 4, 'Ven Source'),
    ('Enquiries', 5, 'Ven Sourced'),
    ('Enquiries', 6, 'Sourced'),
    ('Enquiries', 7, 'Enquiry Regret'),
    ('Enquiries', 8, 'Enquiry Hold'),
    ('Quotations', 1, 'Quoted'),
    ('Quotations', 2, 'Quotation'),
    ('Quotations', 3, 'Quotation Approve'),
    ('Quotations', 4, 'Quotation Approved'),
    ('Quotations', 5, 'Quotation Backstage'),
    ('Purchase Orders', 1, 'Purchase Order'),
    ('Purchase Orders', 2, 'Purchase Orders'),
    ('Purchase Orders', 3, 'PO Sourced'),
    ('Purchase Orders', 4, 'PO Assign'),
    ('Purchase Orders', 5, 'PO Generate'),
    ('Purchase Orders', 6, 'PO Approve'),
    ('Purchase Orders', 7, 'PO Approved'),
    ('Purchase Orders', 8, 'PR Approval'),
    ('Purchase Orders', 9, 'PO Margin'),
    ('Purchase Orders', 10, 'PO Backstage'),
    ('Purchase Orders', 11, 'Dispatched'),
    ('Payments', 0, 'Request Payment'),
    ('Payments', 1, 'PO Request Payment'),
    ('Payments', 2, 'PO Payment'),
    ('Payments', 3, 'Payment Processing'),
    ('Payments', 4, 'Payment Details'),
    ('Payments', 5, 'Request Invoice'),
    ('Payments', 6, 'Requested Invoice'),
    ('Stock', 1, 'Stock'),
    ('Stock', 2, 'Stock Out'),
    ('Stock', 3, 'Material Pickup'),
    ('Reports', 1, 'PO Report'),
    ('Reports', 2, 'Enquiry Report')
) AS p ("GroupName", "SeqNo", "Name")
JOIN "dbo"."Tbl_PageGroups" g ON g."Name" = p."GroupName";

-- Pages opened from a row of another list, with the id they need (a customer's addresses and contacts,
-- a VPO's payment request, a request's payment): granted like the others, left out of the menu.
UPDATE "dbo"."Tbl_PageNames" SET "IsSubPage" = true
WHERE "Name" IN ('Billing Address', 'Shipping Address', 'Customer Contact Detail', 'PO Request Payment', 'PO Payment');

-- Settings read by the code-number generators
INSERT INTO "dbo"."Tbl_Settings" ("Id", "StgGroup", "StgName", "ValueType", "StgValue", "Status", "SysCreated", "SysCreator", "SysModified", "SysModifier") VALUES
    (gen_random_uuid()::text, 'EMP', 'LastEMPNum', 'String', 'EMP1000', '1', LOCALTIMESTAMP, 'seed', LOCALTIMESTAMP, 'seed'),
    (gen_random_uuid()::text, 'USR', 'LastUSRNum', 'String', 'USR1000', '1', LOCALTIMESTAMP, 'seed', LOCALTIMESTAMP, 'seed'),
    (gen_random_uuid()::text, 'VEN', 'LastVENNum', 'String', 'VEN1000', '1', LOCALTIMESTAMP, 'seed', LOCALTIMESTAMP, 'seed'),
    (gen_random_uuid()::text, 'WO', 'LastWONum', 'String', 'WO100', '1', LOCALTIMESTAMP, 'seed', LOCALTIMESTAMP, 'seed'),
    (gen_random_uuid()::text, 'IU', 'LastIUNum', 'String', 'IU1000', '1', LOCALTIMESTAMP, 'seed', LOCALTIMESTAMP, 'seed'),
    (gen_random_uuid()::text, 'AutoMail', 'ApproveMatter', 'String', 'Login1000', '1', LOCALTIMESTAMP, 'seed', LOCALTIMESTAMP, 'seed');

-- The one approval-level row (Tbl_ApprovalLevels): the ApprovalLevel screen only updates rows and
-- the PR approval and the VPO approver mail read the first one. Its Level1/Level2 approvers start as the
-- seeded SupAdmin's profile (seed-admin.sql), so a fresh install mails that approver; the screen changes them.
INSERT INTO "dbo"."Tbl_ApprovalLevels" ("Id", "Level1", "LevelValue", "Level2", "Status", "SysCreated", "SysCreator", "SysModified", "SysModifier") VALUES
    (gen_random_uuid()::text, '832bc496-fd0a-4843-9ecd-7925caad0346', 0, '832bc496-fd0a-4843-9ecd-7925caad0346', '1', LOCALTIMESTAMP, 'seed', LOCALTIMESTAMP, 'seed');

-- Districts have no screen (the customer address forms only read them through GetJsonDistrict): one
-- sample country with a North-region state and its districts, so the region -> state -> district
-- cascade of a fresh install has data. Further countries and states come from their screens.
INSERT INTO "dbo"."Tbl_Countries" ("Id", "Name", "Status", "SysCreated", "SysCreator", "SysModified", "SysModifier") VALUES
    ('6f1c2a40-0b7e-4c55-9a31-2d4e8b9c0a01', 'INDIA', '1', LOCALTIMESTAMP, 'seed', LOCALTIMESTAMP, 'seed');
INSERT INTO "dbo"."Tbl_States" ("Id", "CountryId", "Region", "Name", "Status", "SysCreated", "SysCreator", "SysModified", "SysModifier") VALUES
    ('6f1c2a40-0b7e-4c55-9a31-2d4e8b9c0a02', '6f1c2a40-0b7e-4c55-9a31-2d4e8b9c0a01', 'North', 'DELHI', '1', LOCALTIMESTAMP, 'seed', LOCALTIMESTAMP, 'seed');
INSERT INTO "dbo"."Tbl_Districts" ("Id", "StateId", "Name", "Status", "SysCreated", "SysCreator", "SysModified", "SysModifier") VALUES
    (gen_random_uuid()::text, '6f1c2a40-0b7e-4c55-9a31-2d4e8b9c0a02', 'NEW DELHI', '1', LOCALTIMESTAMP, 'seed', LOCALTIMESTAMP, 'seed'),
    (gen_random_uuid()::text, '6f1c2a40-0b7e-4c55-9a31-2d4e8b9c0a02', 'SOUTH DELHI', '1', LOCALTIMESTAMP, 'seed', LOCALTIMESTAMP, 'seed');
