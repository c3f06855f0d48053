/*
 * Exercises the business-layer classes against a live PostgreSQL database with xUnit. The class
 * derives from TableAdapter only to reuse Fill: the constructor runs the schema script plus a
 * fixed seed set, and tests use Fill for direct count queries. xUnit builds a new instance per
 * test, so the script runs before every test. The expected IDs assume rows are numbered in insert
 * order (flights 1 to 8, stand bookings 1 to 7).
 */
using FlightBLL;
using FlightDAL.FlightDALTableAdapters;
using System;
using System.Data;
using System.Linq;
using Xunit;

namespace FlightTests;

public class FlightTests : TableAdapter<DataTable>
{
    private static readonly DateTime Day = new DateTime(2026, 12, 11);
    private readonly FlightBLL.FlightBLL flights = new FlightBLL.FlightBLL();
    private readonly ParkingBayTimeBLL stands = new ParkingBayTimeBLL();

    public FlightTests()
    {
        // The relative path climbs from the test output directory to src/DAL, and the returned
        // table is ignored.
        Fill(System.IO.File.ReadAllText("../../../../src/DAL/FlightDAL.sql") + @"
INSERT INTO Flight (FlightNo,FlightDate,ArrDep,BaseStation,RouteType,Handler,ScheduledTime,ParkingBay,ChockTime,Status,Remarks,LinkFlightNo,LinkFlightDate) VALUES
('VN120','2026-12-11','A','SGN','DOM','SAGS','08:00','1','08:05','ARR','','VN121','2026-12-11'),
('VN121','2026-12-11','D','SGN','DOM','SAGS','09:00','1',NULL,'OPN','','',NULL),
('VN123','2026-12-11','D','SGN','DOM','SAGS','10:00','',NULL,'OPN','','',NULL),
('VJ301','2026-12-11','A','SGN','DOM','VIAGS','11:00','',NULL,'OPN','','',NULL),
('VN125','2026-12-11','D','SGN','INT','SAGS','12:00','',NULL,'CNX','','',NULL),
('VJ302','2026-12-11','D','SGN','DOM','VIAGS','13:00','2',NULL,'OPN','bird strike','',NULL),
('VN127','2026-12-12','D','SGN','DOM','SAGS','07:00','1',NULL,'OPN','','',NULL),
('VN130','2026-12-11','A','HAN','DOM','SAGS','08:00','1',NULL,'OPN','','',NULL);
INSERT INTO ParkingBayTime (ArrFlightID,DepFlightID,ParkTime,ParkingBay,ReservedFrom,ReservedTo) VALUES
(1,2,1,'1','2026-12-11 08:00','2026-12-11 08:30'),
(1,2,2,'5','2026-12-11 08:30','2026-12-11 09:00'),
(4,NULL,1,'2','2026-12-11 11:00','2026-12-11 12:00'),
(NULL,3,1,'1','2026-12-10 22:00','2026-12-11 01:00'),
(8,NULL,1,'1','2026-12-11 08:00','2026-12-11 09:00'),
(NULL,7,1,'1','2026-12-12 06:00','2026-12-12 07:00'),
(NULL,5,1,'3','2026-12-11 11:00','2026-12-11 12:00');
INSERT INTO ListSeason VALUES ('W26','2026-10-25','2027-03-27');
INSERT INTO ParkingBay VALUES ('2'),('1');");
    }

    /// <summary>
    /// Joins the first columns values of each row with '|' and joins rows with ' '. DBNull prints
    /// as empty, which gives the '||' runs in the plan strings.
    /// </summary>
    private static string Text(DataTable table, int columns = 1)
    {
        return string.Join(" ", table.Rows.Cast<DataRow>().Select(row => string.Join("|", row.ItemArray.Take(columns))));
    }

    private (int, string, string) Details(string flightNo)
    {
        // Looks up an arrival at SGN on Day. The VJ301 case shows a NULL chock time coming back as
        // an empty string, and the XX999 case expects ID 0 when nothing matches.
        flights.GetByDetails(flightNo, Day, "A", out int id, out _, out _, out _, out string chock, out _, out _, out _, out _, out _, out _, out string status, out _, "SGN");
        return (id, chock, status);
    }

    [Fact]
    public void Flight_look_ups()
    {
        Assert.Equal("2", Text(flights.GetByKey(2)));
        Assert.Equal((1, "08:05", "ARR"), Details("VN120"));
        Assert.Equal((4, "", "OPN"), Details("VJ301"));
        Assert.Equal((0, "", "OPN"), Details("XX999"));
        Assert.Equal("2 3 7", Text(flights.GetPosibleDepLinkFlight(1)));
    }

    [Fact]
    public void Flight_lists()
    {
        Assert.Equal("5 6", Text(flights.GetListFlightDaily(Day, "D", "", "", "", 2, "SGN", Day.AddHours(12.5))));
        // No departure number contains '9', so the substring filter leaves nothing.
        Assert.Empty(flights.GetListFlightDaily(Day, "D", "9", "", "", 0, "SGN", Day).Rows);
        Assert.Empty(flights.GetListFlightDaily(Day, "D", "", "XX", "", 0, "SGN", Day).Rows);
        Assert.Equal("1 2 3", Text(flights.GetLocalFlights(Day, "SGN", "VN", 0)));
        // Flight 6 is the only departure with remarks.
        Assert.Equal("6", Text(flights.GetIncidents(Day, Day.AddDays(9), "D")));
        Assert.Equal("3 4", Text(flights.GetFlightPlanError(Day, "SGN")));
    }

    [Fact]
    public void Flight_plan()
    {
        // With cancelled flights included, VN120 shares a row with its linked VN121 and every
        // other flight stands alone, in time order.
        Assert.Equal("VN120|08:00|VN121|09:00|1 ||VN123|10:00| VJ301|11:00||| ||VN125|12:00| ||VJ302|13:00|2", Text(flights.FlightPlan(Day, "SGN", false, 0, "ann", 0, 1), 5));
        // Here the VJ flights and the cancelled VN125 drop out.
        Assert.Equal("VN120|08:00|VN121 ||VN123", Text(flights.FlightPlan(Day, "SGN", false, 1, "ann", 1, 0), 3));
        // The two stored rows match the previous call's two-row result, the only plan saved under
        // that user name.
        Assert.Equal("2", Text(Fill("SELECT count(*) FROM FlightPlanBackup WHERE CreateUser = 'ann'")));
        // With the third argument true, each flight has its own row, and cancelled VN125 stays
        // although the last argument is 0.
        Assert.Equal("VN120|08:00| ||VN121 ||VN123 VJ301|11:00| ||VN125 ||VJ302", Text(flights.FlightPlan(Day, "SGN", true, 0, "", 1, 0), 3));
        flights.UpdateLinkFlight(4, "VJ302", Day);
        // Once VJ301 links to VJ302, the two share a row and VJ302 no longer stands alone.
        Assert.Equal("VN120|08:00|VN121|09:00|1 ||VN123|10:00| VJ301|11:00|VJ302|13:00|2", Text(flights.FlightPlan(Day, "SGN", false, 0, "", 0, 0), 5));
    }

    [Fact]
    public void Statistic_and_bay_usage()
    {
        Assert.Equal("2026-12|VJ|1|1|0 2026-12|VN|1|3|1", Text(flights.Statistic("M", "", Day, Day.AddDays(9), "SGN"), 5));
        Assert.Equal("2026-12-11|1|2|90 2026-12-11|5|1|30", Text(new ParkingBayBLL().GetParkingBayUsing("D", Day, Day, "VN", "DOM"), 4));
    }

    [Fact]
    public void Season_and_bays()
    {
        Assert.Equal("W26", Text(new ListSeasonBLL().GetByDate(Day)));
        Assert.Empty(new ListSeasonBLL().GetByDate(Day.AddYears(2)).Rows);
        // Bays come back in bay order although the seed inserts '2' first.
        Assert.Equal("1 2", Text(new ParkingBayBLL().GetAll()));
    }

    [Fact]
    public void Season_links()
    {
        FlightSeasonLinkBLL links = new FlightSeasonLinkBLL();
        links.AddNew("W26", "VN130", 2, "VN131", 2, Day, Day);
        links.AddNew("W26", "VN120", 1, "VN121", 1, Day, Day);
        links.AddNew("S26", "VN120", 1, "VN121", 1, Day, Day);
        // Rows are ordered by arrival number, so VN120's link (ID 2) precedes VN130's; the S26 row
        // never matches season W26.
        Assert.Equal("2 1", Text(links.GetByCarrier("W26", "VN", "")));
        Assert.Equal("1", Text(links.GetByCarrier("W26", "VN", "VN131")));
        links.Delete("W26", "VN", "VN120");
        // Only the W26 VN120 link was deleted; VN130's link survives.
        Assert.Equal("1", Text(links.GetByCarrier("W26", "", "")));
    }

    [Fact]
    public void Reservations()
    {
        ParkingBayReserveBLL reserves = new ParkingBayReserveBLL();
        reserves.AddNew("2", "VJ301", "VJ302", 4, "11:00", "13:00", "", "", "");
        reserves.AddNew("1", "VN120", "VN121", 3, "08:00", "09:00", "", "", "");
        Assert.Equal("2", Text(reserves.GetByDay(3)));
        reserves.Update(2, "2", "VN130", "VN131", 5, "10:00", "11:00", "5", "10:30", "11:00");
        Assert.Equal("2|2|VN130|VN131|5|10:00|11:00|5|10:30|11:00", Text(reserves.GetByKey(2), 10));
        reserves.Delete(2);
        Assert.Empty(reserves.GetByKey(2).Rows);
    }

    [Fact]
    public void Stands()
    {
        Assert.Equal("1 2", Text(stands.GetByFlightId("A", 1, 0)));
        Assert.Equal("1 2", Text(stands.GetByFlightId("D", 2, 0)));
        // ParkTime 2 picks only flight 1's second stand.
        Assert.Equal("2", Text(stands.GetByFlightId("A", 1, 2)));
        Assert.Equal("4 1 3 7 2", Text(stands.GetByDate(Day, "SGN")));
        stands.UpdateParkingBayTime(3, "6");
        // Only the bay changed; DepFlightID stays NULL and prints empty.
        Assert.Equal("3|4||1|6", Text(stands.GetByKey(3), 5));
    }

    [Fact]
    public void Tows()
    {
        // A second ID of 0 makes the tow insert a new ParkTime 2 booking, which becomes ID 8.
        DataTable towed = stands.UpdateParkingBayTimeTow(3, 0, "7", Day.AddHours(11.5), Day.AddHours(12));
        Assert.Equal(Day.AddHours(11.5), towed.Rows[0]["ReservedTo"]);
        Assert.Equal(new object[] { 8, 4, DBNull.Value, 2, "7", Day.AddHours(11.5), Day.AddHours(12) }, towed.Rows[1].ItemArray);
        // A non-zero second ID moves booking 2 instead of inserting a new one.
        stands.UpdateParkingBayTimeTow(1, 2, "6", Day.AddHours(8.25), Day.AddHours(9.5));
        Assert.Equal(new object[] { 2, 1, 2, 2, "6", Day.AddHours(8.25), Day.AddHours(9.5) }, stands.GetByKey(2).Rows[0].ItemArray);
        // Only the first tow inserted a booking: seven seeded bookings plus one.
        Assert.Equal("8", Text(Fill("SELECT count(*) FROM ParkingBayTime")));
    }
}
