-- An order for the PeltaZo example: one line of 25 eaches of a product, 10 to a pallet and
-- 5 to a case, and a back-end instance with its parameters. Prints the order id and the
-- back-end instance id.
insert into Company (CompanyName, CompanyPrefix, CompanyPrefixIndex, ExtensionDigit, SerialReferenceNext, SerialReferenceEnd)
	values ('Example Company', '0614141', 1, 0, '000000001', '099999999');
insert into Product (CompanyId, ProductName, ProductCode, ItemReferenceNum96, ItemReferenceNum64, PalletIndDigit, CaseIndDigit, EachIndDigit, SerialNumberNext, SerialNumberEnd)
	select max(Id), 'Example Product', 'EX-1', '12345', '12345', 1, 2, 3, 1, 999999 from Company;
insert into RFIDOrderHeader (OrderNumber, OrderStatus, CommissionEaches, SyncWithHost) values ('EX-ORDER', 5, 0, 1);
insert into RFIDOrderLine (OrderID, OrderLineNumber, ProductId, CompanyId, Quantity, PalletCount, CaseCount, LineStatus)
	select (select max(Id) from RFIDOrderHeader), '1', max(Id), max(CompanyId), 25, 10, 5, 5 from Product;
insert into BackendInstance (BackendId, InstanceName, Instance, HostType, OrderType) values (1, 'Example ERP', 'com.example.ErpBackend', 1, 30);
insert into BackendInstParam (InstanceId, ParamName, ParamValue) select max(Id), 'host', 'erp.example' from BackendInstance;
select (select max(Id) from RFIDOrderHeader), (select max(Id) from BackendInstance);
