-- Sample rows for the zenrino_main database (ZenrinoMainConSetting), which this program reads but has
-- no screen for: customers of purchase orders with their billing and shipping addresses, and a
-- consignor (the buyer billing address of vendor purchase orders). Loaded after schema-main.sql.
-- customer_id holds a number as text: AddCustomer numbers new customers after the highest one.

INSERT INTO "dbo"."tbl_customer_master" ("customer_id", "name", "g_name", "customer_name", "state", "credit_terms")
VALUES ('1001', 'Northwind Traders', 'Northwind Group', 'Northwind Traders', 'Delhi', '30 Days'),
       ('1002', 'Contoso Industries', 'Contoso Group', 'Contoso Industries', 'Maharashtra', '45 Days');

INSERT INTO "dbo"."tbl_customer_billing_address_master" ("customer_id", "name", "address", "city", "state", "pincode", "pan")
VALUES ('1001', 'Northwind Traders', '12 Connaught Place', 'New Delhi', 'Delhi', '110001', 'AAACN1234F'),
       ('1002', 'Contoso Industries', '45 Andheri East', 'Mumbai', 'Maharashtra', '400069', 'AAACC5678K');

INSERT INTO "dbo"."tbl_customer_shiping_address_master" ("customer_id", "name", "g_name", "address", "region", "state", "district", "city", "pincode")
VALUES ('1001', 'Northwind Warehouse', 'Northwind Group', 'Plot 7 Okhla Phase II', 'North', 'Delhi', 'South Delhi', 'New Delhi', '110020'),
       ('1002', 'Contoso Plant', 'Contoso Group', 'MIDC Plot 22 Chakan', 'West', 'Maharashtra', 'Pune', 'Pune', '410501');

INSERT INTO "dbo"."tbl_consignor_master" ("name", "Address", "City", "State", "pincode", "telno", "gst", "pan")
VALUES ('Zenrino Procurement', '3rd Floor, Sector 62', 'Noida', 'Uttar Pradesh', '201301', '0120-4000000', '09AAACZ1234M1Z5', 'AAACZ1234M');
