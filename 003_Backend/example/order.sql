-- An order for the PeltaZo example: one line of 25 eaches of a product, 10 to a pallet and
-- 5 to a case. Prints the order id.
insert into Company (CompanyName, CompanyPrefix, CompanyPrefixIndex, ExtensionDigit, SerialReferenceNext, SerialReferenceEnd)
	values ('Example Company', '0614141', 1, 0, '000000001', '099999999');
insert into Product (CompanyId, ProductName, ProductCode, ItemReferenceNum96, ItemReferenceNum64, PalletIndDigit, CaseIndDigit, EachIndDigit, SerialNumberNext, SerialNumberEnd)
	select max(Id), 'Example Product', 'EX-1', '12345', '12345', 1, 2, 3, 1, 999999 from Company;
insert into RFIDOrderHeader (OrderNumber, OrderStatus, CommissionEaches, SyncWithHost) values ('EX-ORDER', 5, 0, 0);
insert into RFIDOrderLine (OrderID, OrderLineNumber, ProductId, CompanyId, Quantity, PalletCount, CaseCount, LineStatus)
	select (select max(Id) from RFIDOrderHeader), '1', max(Id), max(CompanyId), 25, 10, 5, 5 from Product;
select max(Id) as order_id from RFIDOrderHeader;
