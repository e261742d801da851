SELECT PurchaseDate,ProductID,Quantity,Expiration,OrderNumber,Customers.* FROM Purchases,Customers WHERE Purchases.CustomerID=Customers.CustomerID ORDER BY PurchaseDate DESC LIMIT 10;
