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
	Status varchar(3),
	Country varchar(2)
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
CREATE TABLE HandlingContract (
	Carrier varchar(2) NOT NULL,
	FromDate datetime NOT NULL,
	ToDate datetime,
	PRIMARY KEY (Carrier, FromDate)
)
GO
CREATE TABLE Flight (
	FlightId int NOT NULL PRIMARY KEY,
	Carrier varchar(2),
	FlightNo varchar(10),
	FlightDate datetime,
	BaseStation varchar(3),
	Aircraft varchar(10),
	STA datetime,
	STD datetime,
	FlightType varchar(20)
)
GO
CREATE TABLE ListParkingBay (
	ParkingBay varchar(5) NOT NULL PRIMARY KEY,
	PBB bit,
	Closed bit,
	[Group] varchar(10),
	Wide int,
	Length int,
	CheckNext bit,
	NextBay varchar(5),
	PriorityOrder int,
	ReservedFrom varchar(5),
	ReservedTo varchar(5),
	FlightType varchar(3)
)
GO
CREATE TABLE ParkingBayAllocation (
	FlightId int NOT NULL PRIMARY KEY,
	FlightDate datetime,
	BaseStation varchar(3),
	Seq int,
	ParkingBay varchar(5)
)
GO
CREATE TABLE Invoice (
	Kind varchar(3) NOT NULL,
	InvoiceId int NOT NULL,
	Carrier varchar(2),
	InvoiceDate datetime,
	PRIMARY KEY (Kind, InvoiceId)
)
GO
CREATE TABLE InvoiceLine (
	Kind varchar(3) NOT NULL,
	InvoiceId int NOT NULL,
	ServiceId int NOT NULL,
	Quantity int,
	Price decimal(18, 2),
	PRIMARY KEY (Kind, InvoiceId, ServiceId)
)
GO
CREATE PROCEDURE Sel_AircraftGroupAircraft @AircraftGroupId int, @GetNonAcGroup bit
AS
BEGIN
	SELECT * FROM ListAircraft
	WHERE AircraftGroupId = @AircraftGroupId
		OR (@GetNonAcGroup = 1 AND (AircraftGroupId IS NULL OR AircraftGroupId = 0))
	ORDER BY Aircraft;
END
GO
CREATE PROCEDURE Upd_AircraftGroupAircraft @Aircraft varchar(10), @AircraftGroupId int
AS
BEGIN
	UPDATE ListAircraft SET AircraftGroupId = @AircraftGroupId WHERE Aircraft = @Aircraft;
END
GO
CREATE PROCEDURE Sel_ListCarrierAll
AS
BEGIN
	SELECT * FROM ListCarrier WHERE ISNULL(Status, '') <> 'XXX' ORDER BY Carrier;
END
GO
CREATE PROCEDURE Sel_CarrierVietnam
AS
BEGIN
	SELECT * FROM ListCarrier WHERE ISNULL(Status, '') <> 'XXX' AND Country = 'VN' ORDER BY Carrier;
END
GO
CREATE PROCEDURE Sel_ListCarrierSagsGhld @Date datetime
AS
BEGIN
	SELECT c.* FROM ListCarrier c
	WHERE EXISTS (SELECT 1 FROM HandlingContract h WHERE h.Carrier = c.Carrier
		AND h.FromDate <= @Date AND (h.ToDate IS NULL OR h.ToDate >= @Date))
	ORDER BY c.Carrier;
END
GO
CREATE PROCEDURE Chk_SagsCustomer @Carrier varchar(2), @Date datetime
AS
BEGIN
	SELECT CASE WHEN EXISTS (SELECT 1 FROM HandlingContract h WHERE h.Carrier = @Carrier
		AND h.FromDate <= @Date AND (h.ToDate IS NULL OR h.ToDate >= @Date)) THEN 1 ELSE 0 END AS IsCustomer;
END
GO
CREATE PROCEDURE SMIS_Sel_AirlinesReport @FromSeason varchar(10), @ToSeason varchar(10), @Filter varchar(10)
AS
BEGIN
	DECLARE @FromDate datetime, @ToDate datetime;
	SELECT @FromDate = FirstDate FROM ListSeason WHERE Season = @FromSeason;
	SELECT @ToDate = LastDate FROM ListSeason WHERE Season = @ToSeason;
	SELECT f.Carrier, c.CarrierName, COUNT(*) AS Flights
	FROM Flight f LEFT JOIN ListCarrier c ON c.Carrier = f.Carrier
	WHERE f.FlightDate >= @FromDate AND f.FlightDate <= @ToDate
		AND (ISNULL(@Filter, '') = '' OR f.FlightType = @Filter)
	GROUP BY f.Carrier, c.CarrierName
	ORDER BY f.Carrier;
END
GO
CREATE PROCEDURE Sel_CityLocalAirport
AS
BEGIN
	SELECT * FROM ListCity WHERE Country = 'VN' ORDER BY City;
END
GO
CREATE PROCEDURE Sel_ListCityRouteType @Route varchar(30)
AS
BEGIN
	SELECT CASE WHEN EXISTS (SELECT 1 FROM ListCity WHERE Country <> 'VN' AND CHARINDEX(City, @Route) > 0)
		THEN 'INT' ELSE 'DOM' END AS RouteType;
END
GO
CREATE PROCEDURE Ins_ListClassDefine @Carrier varchar(2), @Master varchar(1), @Equivalent varchar(50), @UserId varchar(20)
AS
BEGIN
	INSERT INTO ListClassDefine(Carrier, Master, Equivalent, UserId) VALUES(@Carrier, @Master, @Equivalent, @UserId);
END
GO
CREATE PROCEDURE Upd_ListClassDefine @Equivalent varchar(50), @Carrier varchar(2), @Master varchar(1), @UserId varchar(20)
AS
BEGIN
	UPDATE ListClassDefine SET Equivalent = @Equivalent, UserId = @UserId WHERE Carrier = @Carrier AND Master = @Master;
END
GO
CREATE PROCEDURE Del_ListClassDefine @Carrier varchar(2), @Master varchar(1), @UserId varchar(20)
AS
BEGIN
	DELETE FROM ListClassDefine WHERE Carrier = @Carrier AND Master = @Master;
END
GO
CREATE PROCEDURE Del_ListClassDefineByCarrier @Carrier varchar(2), @UserId varchar(20)
AS
BEGIN
	DELETE FROM ListClassDefine WHERE Carrier = @Carrier;
END
GO
CREATE PROCEDURE Sel_ParkingBay
AS
BEGIN
	SELECT * FROM ListParkingBay ORDER BY PriorityOrder;
END
GO
CREATE PROCEDURE Sel_ParkingBayByKey @ParkingBay varchar(5)
AS
BEGIN
	SELECT * FROM ListParkingBay WHERE ParkingBay = @ParkingBay;
END
GO
CREATE PROCEDURE Ins_ParkingBay
	@ParkingBay varchar(5), @PBB bit, @Closed bit, @Group varchar(10), @Wide int, @Length int, @CheckNext bit,
	@NextBay varchar(5), @PriorityOrder int, @ReservedFrom varchar(5), @ReservedTo varchar(5), @FlightType varchar(3)
AS
BEGIN
	INSERT INTO ListParkingBay(ParkingBay, PBB, Closed, [Group], Wide, Length, CheckNext, NextBay, PriorityOrder, ReservedFrom, ReservedTo, FlightType)
	VALUES(@ParkingBay, @PBB, @Closed, @Group, @Wide, @Length, @CheckNext, @NextBay, @PriorityOrder, @ReservedFrom, @ReservedTo, @FlightType);
END
GO
CREATE PROCEDURE Upd_ParkingBay
	@ParkingBay varchar(5), @PBB bit, @Closed bit, @Group varchar(10), @Wide int, @Length int, @CheckNext bit,
	@NextBay varchar(5), @PriorityOrder int, @ReservedFrom varchar(5), @ReservedTo varchar(5), @FlightType varchar(3)
AS
BEGIN
	UPDATE ListParkingBay SET PBB = @PBB, Closed = @Closed, [Group] = @Group, Wide = @Wide, Length = @Length,
		CheckNext = @CheckNext, NextBay = @NextBay, PriorityOrder = @PriorityOrder, ReservedFrom = @ReservedFrom,
		ReservedTo = @ReservedTo, FlightType = @FlightType
	WHERE ParkingBay = @ParkingBay;
END
GO
CREATE PROCEDURE Del_ParkingBay @ParkingBay varchar(5)
AS
BEGIN
	DELETE FROM ListParkingBay WHERE ParkingBay = @ParkingBay;
END
GO
-- Allocates the day's flights at one base station in STA order: each flight gets the open bay
-- with the lowest PriorityOrder that is wide and long enough for its aircraft, serves its flight
-- type (or any type), and holds no flight already allocated whose STA to STD overlaps its own.
CREATE PROCEDURE Gen_ParkingBay @Date datetime, @BaseStation varchar(3)
AS
BEGIN
	DELETE FROM ParkingBayAllocation WHERE FlightDate = @Date AND BaseStation = @BaseStation;
	DELETE FROM ParkingBayAllocation WHERE FlightId IN (SELECT FlightId FROM Flight WHERE FlightDate = @Date AND BaseStation = @BaseStation);
	INSERT INTO ParkingBayAllocation(FlightId, FlightDate, BaseStation, Seq, ParkingBay)
		SELECT FlightId, FlightDate, BaseStation, ROW_NUMBER() OVER (ORDER BY STA, FlightId), NULL
		FROM Flight WHERE FlightDate = @Date AND BaseStation = @BaseStation;

	DECLARE @Seq int, @Count int, @FlightId int, @Bay varchar(5);
	SELECT @Count = COUNT(*) FROM ParkingBayAllocation WHERE FlightDate = @Date AND BaseStation = @BaseStation;
	SET @Seq = 1;
	WHILE @Seq <= @Count
	BEGIN
		SELECT @FlightId = FlightId FROM ParkingBayAllocation
		WHERE FlightDate = @Date AND BaseStation = @BaseStation AND Seq = @Seq;
		SET @Bay = NULL;
		SELECT TOP 1 @Bay = b.ParkingBay
		FROM ListParkingBay b, Flight f, ListAircraft a
		WHERE f.FlightId = @FlightId AND a.Aircraft = f.Aircraft
			AND b.Closed = 0 AND b.Wide >= a.Wing AND b.Length >= a.Length
			AND (ISNULL(b.FlightType, '') = '' OR b.FlightType = f.FlightType)
			AND NOT EXISTS (SELECT 1 FROM ParkingBayAllocation p, Flight o
				WHERE p.FlightDate = @Date AND p.BaseStation = @BaseStation AND p.ParkingBay = b.ParkingBay
					AND o.FlightId = p.FlightId AND o.STA < f.STD AND f.STA < o.STD)
		ORDER BY b.PriorityOrder, b.ParkingBay;
		UPDATE ParkingBayAllocation SET ParkingBay = @Bay WHERE FlightId = @FlightId;
		SET @Seq = @Seq + 1;
	END

	SELECT f.FlightId, f.Carrier, f.FlightNo, f.Aircraft, f.STA, f.STD, f.FlightType, p.ParkingBay
	FROM ParkingBayAllocation p, Flight f
	WHERE f.FlightId = p.FlightId AND p.FlightDate = @Date AND p.BaseStation = @BaseStation
	ORDER BY f.STA, f.FlightId;
END
GO
CREATE PROCEDURE Sel_ServiceByKind @ServiceKind varchar(20)
AS
BEGIN
	SELECT * FROM Service WHERE ServiceKind = @ServiceKind ORDER BY ServiceName;
END
GO
CREATE PROCEDURE PrintInvoice @Kind varchar(3), @InvoiceId int
AS
BEGIN
	SELECT i.InvoiceId, i.Kind, i.Carrier, c.CarrierName, i.InvoiceDate, s.ServiceName, l.Quantity, l.Price,
		l.Quantity * l.Price AS Amount
	FROM Invoice i
		JOIN InvoiceLine l ON l.Kind = i.Kind AND l.InvoiceId = i.InvoiceId
		LEFT JOIN ListCarrier c ON c.Carrier = i.Carrier
		LEFT JOIN Service s ON s.ServiceId = l.ServiceId
	WHERE i.Kind = @Kind AND i.InvoiceId = @InvoiceId
	ORDER BY l.ServiceId;
END
GO
