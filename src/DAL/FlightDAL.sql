DROP TABLE IF EXISTS Flight, ListSeason, FlightSeasonLink, ParkingBay, ParkingBayReserve, ParkingBayTime, FlightPlanBackup;

CREATE TABLE Flight (
    FlightID serial PRIMARY KEY, FlightNo varchar(10) NOT NULL, FlightDate date NOT NULL, ArrDep char(1) NOT NULL, BaseStation char(3) NOT NULL,
    RouteType char(3) NOT NULL DEFAULT 'DOM', Handler varchar(10) NOT NULL DEFAULT 'SAGS', ScheduledTime varchar(5) NOT NULL,
    EstimatedTime varchar(5) NOT NULL DEFAULT '', ActualTime varchar(5) NOT NULL DEFAULT '', ChockTime varchar(5), CheckinClosedTime varchar(5) NOT NULL DEFAULT '',
    BoardingTime varchar(5) NOT NULL DEFAULT '', BoardingStart varchar(5) NOT NULL DEFAULT '', BoardingFinish varchar(5) NOT NULL DEFAULT '', ParkingBay varchar(5) NOT NULL DEFAULT '',
    Gate varchar(5) NOT NULL DEFAULT '', Status varchar(3) NOT NULL DEFAULT 'OPN', Remarks varchar(200) NOT NULL DEFAULT '',
    LinkFlightNo varchar(10) NOT NULL DEFAULT '', LinkFlightDate date
);

CREATE TABLE ListSeason (Season varchar(3) PRIMARY KEY, FromDate date, ToDate date);
CREATE TABLE FlightSeasonLink (FlightSeasonLinkID serial PRIMARY KEY, Season varchar(3), ArrFlightNo varchar(10), ArrDayWeek int, DepFlightNo varchar(10), DepDayWeek int, FromDate date, ToDate date);
CREATE TABLE ParkingBay (ParkingBay varchar(5) PRIMARY KEY);
CREATE TABLE ParkingBayReserve (ParkingBayReserveID serial PRIMARY KEY, ParkingBay varchar(5), ArrFlightNo varchar(10), DepFlightNo varchar(10), DayWeek int, ReservedFrom varchar(5) NOT NULL DEFAULT '', ReservedTo varchar(5) NOT NULL DEFAULT '', SecondParkingBay varchar(5) NOT NULL DEFAULT '', SecondReservedFrom varchar(5) NOT NULL DEFAULT '', SecondReservedTo varchar(5) NOT NULL DEFAULT '');
CREATE TABLE ParkingBayTime (ParkingBayTimeID serial PRIMARY KEY, ArrFlightID int, DepFlightID int, ParkTime int NOT NULL DEFAULT 1, ParkingBay varchar(5), ReservedFrom timestamp, ReservedTo timestamp);
CREATE TABLE FlightPlanBackup (CreateUser varchar(50), CreateTime timestamp, PlanDate date, BaseStation char(3), ArrFlightNo varchar(10), STA varchar(5), DepFlightNo varchar(10), STD varchar(5), ParkingBay varchar(5));
