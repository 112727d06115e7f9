-- Northwind Orders schema: only the tables and columns the typed datasets use.
CREATE TABLE Customers (
	CustomerID varchar(5) PRIMARY KEY,
	CompanyName varchar(40) NOT NULL,
	ContactName varchar(30),
	City varchar(15),
	Region varchar(15),
	Country varchar(15),
	Phone varchar(24)
);

CREATE TABLE Employees (
	EmployeeID integer PRIMARY KEY,
	LastName varchar(20) NOT NULL,
	FirstName varchar(10) NOT NULL,
	Title varchar(30)
);

CREATE TABLE Orders (
	OrderID integer PRIMARY KEY,
	CustomerID varchar(5) REFERENCES Customers,
	EmployeeID integer REFERENCES Employees,
	OrderDate timestamp
);

CREATE TABLE Products (
	ProductID integer PRIMARY KEY,
	ProductName varchar(40) NOT NULL,
	UnitPrice numeric(19, 4),
	UnitsInStock smallint,
	Discontinued boolean NOT NULL DEFAULT false
);

CREATE TABLE "Order Details" (
	OrderID integer NOT NULL REFERENCES Orders,
	ProductID integer NOT NULL REFERENCES Products,
	UnitPrice numeric(19, 4) NOT NULL,
	Quantity smallint NOT NULL,
	Discount real NOT NULL DEFAULT 0,
	PRIMARY KEY (OrderID, ProductID)
);

CREATE TABLE Region (
	RegionID integer PRIMARY KEY,
	RegionDescription varchar(50) NOT NULL
);

CREATE TABLE Territories (
	TerritoryID varchar(20) PRIMARY KEY,
	TerritoryDescription varchar(50) NOT NULL,
	RegionID integer NOT NULL REFERENCES Region
);

CREATE TABLE EmployeeTerritories (
	EmployeeID integer NOT NULL REFERENCES Employees,
	TerritoryID varchar(20) NOT NULL REFERENCES Territories,
	PRIMARY KEY (EmployeeID, TerritoryID)
);
