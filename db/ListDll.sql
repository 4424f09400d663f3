-- The ListDll database: the tables, views and procedures that the classes of src/ read and
-- write, in plain T-SQL. Batches are separated by GO lines.

CREATE TABLE ListAircraft (
	Aircraft varchar(10) NOT NULL PRIMARY KEY,
	AircraftICAO varchar(10),
	Description varchar(200),
	Family varchar(10),
	Capacity int,
	MaxRows tinyint,
	MaxColumns tinyint,
	MTOW int,
	WakeCategory varchar(10),
	Wing int,
	Length int,
	FwdDoor bit,
	BodyType int,
	AircraftGroupId int
)
GO
CREATE VIEW vw_BodyType AS
	SELECT 1 AS BodyType, 'Narrow body' AS Description
	UNION ALL
	SELECT 2, 'Wide body'
GO
CREATE TABLE ListAircraftGroup (
	AircraftGroupId int NOT NULL PRIMARY KEY,
	Code varchar(10),
	Description varchar(50),
	Odr int,
	MinPushTime int,
	MinParkTime int
)
GO
CREATE TABLE ListAircraftSeatmap (
	Aircraft varchar(3) NOT NULL PRIMARY KEY,
	Seatmap varchar(20)
)
GO
CREATE TABLE ListACRegNo (
	ACRegNo varchar(10) NOT NULL PRIMARY KEY,
	Aircraft varchar(10),
	Carrier varchar(2),
	Status bit,
	MTOW int,
	Capacity int
)
GO
CREATE TABLE ACRegNoSeatmap (
	ACRegNo varchar(10) NOT NULL,
	Seatmap varchar(20) NOT NULL,
	UserId varchar(20),
	Status varchar(2),
	PRIMARY KEY (ACRegNo, Seatmap)
)
GO
CREATE TABLE SeatmapDefine (
	Seatmap varchar(20) NOT NULL,
	Aircraft varchar(10),
	Carrier varchar(2),
	Config varchar(50),
	Limit varchar(50),
	Define varchar(200)
)
GO
CREATE TABLE ListULDClassification (
	Classification varchar(15) NOT NULL PRIMARY KEY,
	Description varchar(100)
)
GO
CREATE TABLE ListAccServiceKind (
	ServiceKind varchar(10) NOT NULL PRIMARY KEY
)
GO
CREATE TABLE ListBagType (
	BagType varchar(2) NOT NULL PRIMARY KEY,
	Description varchar(50)
)
GO
CREATE TABLE ListCarrier (
	Carrier varchar(2) NOT NULL PRIMARY KEY,
	Code3 varchar(3),
	CarrierName varchar(50),
	NumericCode varchar(5),
	Status varchar(3)
)
GO
CREATE TABLE ListCarrierAircraft (
	Carrier varchar(2) NOT NULL,
	Aircraft varchar(10) NOT NULL,
	PRIMARY KEY (Carrier, Aircraft)
)
GO
CREATE TABLE ListCity (
	City varchar(3) NOT NULL PRIMARY KEY,
	CityName varchar(50),
	Country varchar(2)
)
GO
CREATE TABLE ListClassDefine (
	Carrier varchar(2) NOT NULL,
	Master varchar(1) NOT NULL,
	Equivalent varchar(50),
	UserId varchar(20),
	PRIMARY KEY (Carrier, Master)
)
GO
CREATE TABLE ListCountry (
	Country varchar(2) NOT NULL PRIMARY KEY,
	Code3 varchar(3),
	CountryName varchar(50)
)
GO
CREATE TABLE ListCrewInfo (
	CrewInfo varchar(10) NOT NULL PRIMARY KEY,
	Description varchar(50)
)
GO
CREATE TABLE ListDelayReason (
	DelayReason varchar(100),
	Description nvarchar(50),
	NumericCode varchar(2) NOT NULL PRIMARY KEY,
	AlphabeticCode varchar(2),
	DelayGroup int,
	DelayReasonVn nvarchar(200),
	DescriptionVn nvarchar(200)
)
GO
CREATE TABLE ListDelayReasonGroup (
	GroupId int NOT NULL PRIMARY KEY,
	GroupName nvarchar(100)
)
GO
CREATE TABLE ListFlightNature (
	FlightNature varchar(3) NOT NULL PRIMARY KEY,
	Description varchar(100)
)
GO
CREATE TABLE ListFlightStatus (
	FlightStatus varchar(3) NOT NULL PRIMARY KEY,
	Description varchar(50)
)
GO
CREATE TABLE ListFlightType (
	FlightType varchar(20) NOT NULL PRIMARY KEY,
	Description varchar(50)
)
GO
CREATE TABLE ListNatureOfFlight (
	NatureOfFlight varchar(20) NOT NULL PRIMARY KEY,
	Description varchar(50)
)
GO
CREATE TABLE ListSeason (
	Season varchar(4) NOT NULL PRIMARY KEY,
	SeasonName varchar(20),
	FirstDate datetime,
	LastDate datetime
)
GO
CREATE TABLE ListServiceCode (
	ServiceCode varchar(3) NOT NULL PRIMARY KEY,
	Description nvarchar(100)
)
GO
CREATE TABLE ListServiceUnit (
	Unit varchar(10) NOT NULL PRIMARY KEY,
	Description varchar(30),
	ServiceCode varchar(3)
)
GO
CREATE TABLE ListSitatexType (
	Name varchar(4) NOT NULL PRIMARY KEY,
	Description varchar(50),
	Used bit,
	Showed bit,
	UseDCS bit
)
GO
CREATE TABLE ListTask (
	TaskId varchar(20) NOT NULL PRIMARY KEY,
	TaskName varchar(50),
	AssignMethod varchar(20)
)
GO
CREATE TABLE ListUnit (
	Unit varchar(10) NOT NULL PRIMARY KEY,
	Desciption varchar(30),
	ServiceCode varchar(3)
)
GO
CREATE TABLE Service (
	ServiceId int NOT NULL PRIMARY KEY,
	ServiceCode varchar(10),
	ServiceName varchar(50),
	Capacity varchar(50),
	ServiceKind varchar(20),
	ShowInSMIS bit,
	Unit varchar(10),
	Price decimal(18, 2),
	Remarks varchar(100)
)
GO
CREATE PROCEDURE Ins_ListAircraft
	@Aircraft varchar(10), @AircraftICAO varchar(10), @Description varchar(200), @Family varchar(10),
	@Capacity int, @MaxRows tinyint, @MaxColumns tinyint, @MTOW int, @WakeCategory varchar(10),
	@Wing int, @Length int, @FwdDoor bit, @BodyType int
AS
BEGIN
	INSERT INTO ListAircraft(Aircraft, AircraftICAO, Description, Family, Capacity, MaxRows, MaxColumns, MTOW, WakeCategory, Wing, Length, FwdDoor, BodyType)
	VALUES(@Aircraft, @AircraftICAO, @Description, @Family, @Capacity, @MaxRows, @MaxColumns, @MTOW, @WakeCategory, @Wing, @Length, @FwdDoor, @BodyType);
END
GO
CREATE PROCEDURE Upd_ListAircraft
	@Aircraft varchar(10), @AircraftICAO varchar(10), @Description varchar(200), @Family varchar(10),
	@Capacity int, @MaxRows tinyint, @MaxColumns tinyint, @MTOW int, @WakeCategory varchar(10),
	@Wing int, @Length int, @FwdDoor bit, @BodyType int
AS
BEGIN
	UPDATE ListAircraft SET AircraftICAO = @AircraftICAO, Description = @Description, Family = @Family,
		Capacity = @Capacity, MaxRows = @MaxRows, MaxColumns = @MaxColumns, MTOW = @MTOW,
		WakeCategory = @WakeCategory, Wing = @Wing, Length = @Length, FwdDoor = @FwdDoor, BodyType = @BodyType
	WHERE Aircraft = @Aircraft;
END
GO
