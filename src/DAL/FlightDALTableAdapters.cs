/*
 * Maps each flight, season, stand and statistics query to one adapter method. Each method builds a
 * SQL string with positional $n placeholders and hands its arguments, in placeholder order, to
 * TableAdapter.Fill. Fill opens a connection, binds the arguments and loads the result into a new
 * table of the adapter's type. Inserts and updates end in RETURNING *, so the changed rows come
 * back the same way. Optional filters use $n IN ('', column), so an empty string switches that
 * condition off.
 */
using Npgsql;
using System;
using System.Data;
using static FlightDAL.FlightDAL;

namespace FlightDAL.FlightDALTableAdapters;

public class TableAdapter<T> where T : DataTable, new()
{
    /// <summary>
    /// Joins each stand booking to its flight by arrival ID, or by departure ID when the arrival ID
    /// is NULL, so departure-only bookings still join.
    /// </summary>
    protected const string StandFlight = "ParkingBayTime t JOIN Flight f ON f.FlightID = coalesce(t.ArrFlightID, t.DepFlightID)";

    /// <summary>
    /// Formats the column by the kind bound to $1: 'M' gives year-month, 'Y' gives the year, and
    /// anything else gives the day. Callers pass the kind as their first argument and group on this
    /// first column.
    /// </summary>
    protected static string Period(string column)
    {
        return "to_char(" + column + ", CASE $1 WHEN 'M' THEN 'YYYY-MM' WHEN 'Y' THEN 'YYYY' ELSE 'YYYY-MM-DD' END) AS Period";
    }

    /// <summary>
    /// Takes the connection string from the FLIGHT_DB environment variable, with a local default
    /// when it is unset.
    /// </summary>
    protected T Fill(string sql, params object[] arguments)
    {
        T table = new T();
        using (NpgsqlDataAdapter adapter = new NpgsqlDataAdapter(sql, Environment.GetEnvironmentVariable("FLIGHT_DB") ?? "Host=localhost;Database=flight;Username=postgres;Password=postgres"))
        {
            // Unnamed parameters bind by position, so the nth argument fills $n wherever it
            // appears in the SQL. DateTime values go as timestamps, hence the ::date casts where
            // only the day counts.
            foreach (object argument in arguments)
                adapter.SelectCommand.Parameters.AddWithValue(argument);

            adapter.Fill(table);
        }
        return table;
    }
}

public class FlightTableAdapter : TableAdapter<FlightDataTable>
{
    private const string Select = "SELECT * FROM Flight WHERE ";
    private const string ByTime = " ORDER BY FlightDate, ScheduledTime";

    public FlightDataTable GetByKey(int flightId)
    {
        return Fill(Select + "FlightID = $1", flightId);
    }

    public FlightDataTable GetByDetails(string flightNo, DateTime flightDate, string arrDep, string baseStation)
    {
        return Fill(Select + "FlightNo = $1 AND FlightDate = $2::date AND ArrDep = $3 AND BaseStation = $4", flightNo, flightDate, arrDep, baseStation);
    }

    /// <summary>
    /// Finds candidate departures for arrival $1: same station and two-character prefix, not
    /// cancelled, strictly later by (date, time) and no later than the next calendar day. Seed
    /// arrival 1 at 08:00 yields 2, 3 and next-day 7. Flight 5 is cancelled and 6 has another
    /// prefix.
    /// </summary>
    public FlightDataTable GetPosibleDepLinkFlight(int arrFlightId)
    {
        return Fill("SELECT d.* FROM Flight d JOIN Flight a ON a.FlightID = $1 WHERE d.ArrDep = 'D' AND d.BaseStation = a.BaseStation"
            + " AND left(d.FlightNo, 2) = left(a.FlightNo, 2) AND d.Status <> 'CNX'"
            + " AND (d.FlightDate, d.ScheduledTime) > (a.FlightDate, a.ScheduledTime) AND d.FlightDate <= a.FlightDate + 1 ORDER BY d.FlightDate, d.ScheduledTime", arrFlightId);
    }

    /// <summary>
    /// strpos makes $3 a substring match that '' always passes. When $6 is positive, flights
    /// scheduled before $8 minus $6 hours are dropped. For example, beforeHour 2 with timeT 12:30
    /// keeps departures 5 (12:00) and 6 (13:00) but not 2 (09:00) or 3 (10:00).
    /// </summary>
    public FlightDataTable GetListFlightDaily(DateTime flightDate, string arrDep, string filter, string carrier, string status, int beforeHour, string baseStation, DateTime timeT)
    {
        return Fill(Select + "FlightDate = $1::date AND ArrDep = $2 AND strpos(FlightNo, $3) > 0 AND $4 IN ('', left(FlightNo, 2))"
            + " AND $5 IN ('', Status) AND ($6 <= 0 OR FlightDate + ScheduledTime::time >= $8 - $6 * interval '1 hour') AND BaseStation = $7" + ByTime,
            flightDate, arrDep, filter, carrier, status, beforeHour, baseStation, timeT);
    }

    public FlightDataTable GetLocalFlights(DateTime flightDate, string airport, string carrier, int beforeHour)
    {
        return Fill(Select + "FlightDate = $1::date AND BaseStation = $2 AND RouteType = 'DOM' AND $3 IN ('', left(FlightNo, 2))"
            + " AND ($4 <= 0 OR FlightDate + ScheduledTime::time >= localtimestamp - $4 * interval '1 hour')" + ByTime,
            flightDate, airport, carrier, beforeHour);
    }

    /// <summary>
    /// A NULL Remarks also fails &lt;&gt; '', so only flights with text in Remarks count.
    /// </summary>
    public FlightDataTable GetByIncidents(DateTime fromDate, DateTime toDate, string arrDep)
    {
        return Fill(Select + "FlightDate BETWEEN $1::date AND $2::date AND ArrDep = $3 AND Remarks <> ''" + ByTime, fromDate, toDate, arrDep);
    }

    /// <summary>
    /// AND binds tighter than OR, so a non-cancelled flight is listed when it has no bay, or when
    /// it is an arrival without a link. NULL values in those columns equal nothing and are not
    /// listed. Seed result: 3 and 4.
    /// </summary>
    public FlightDataTable GetFlightPlanError(DateTime flightDate, string baseStation)
    {
        return Fill(Select + "FlightDate = $1::date AND BaseStation = $2 AND Status <> 'CNX'"
            + " AND (ParkingBay = '' OR ArrDep = 'A' AND LinkFlightNo = '')" + ByTime, flightDate, baseStation);
    }

    public FlightDataTable UpdateLinkFlight(int flightId, string linkFlightNo, DateTime linkFlightDate)
    {
        return Fill("UPDATE Flight SET LinkFlightNo = $2, LinkFlightDate = $3::date WHERE FlightID = $1 RETURNING *", flightId, linkFlightNo, linkFlightDate);
    }
}

public class Sel_FlightStatisticTableAdapter : TableAdapter<Sel_FlightStatisticDataTable>
{
    /// <summary>
    /// A cancelled flight counts only under Cancelled. For the seed month, prefix VN gives 1
    /// arrival, 3 departures (next-day 7 included) and 1 cancelled.
    /// </summary>
    public Sel_FlightStatisticDataTable GetFlightStatistic(string kind, string carrier, DateTime fromDate, DateTime toDate, string baseStation)
    {
        return Fill("SELECT " + Period("FlightDate") + ", left(FlightNo, 2) AS Carrier, count(*) FILTER (WHERE ArrDep = 'A' AND Status <> 'CNX') AS Arrivals,"
            + " count(*) FILTER (WHERE ArrDep = 'D' AND Status <> 'CNX') AS Departures, count(*) FILTER (WHERE Status = 'CNX') AS Cancelled"
            + " FROM Flight WHERE $2 IN ('', left(FlightNo, 2)) AND FlightDate BETWEEN $3::date AND $4::date AND BaseStation = $5"
            + " GROUP BY 1, 2 ORDER BY 1, 2", kind, carrier, fromDate, toDate, baseStation);
    }
}

public class Sel_FlightPlanTableAdapter : TableAdapter<Sel_FlightPlanDataTable>
{
    /// <summary>
    /// f holds the station's flights, limited to one handler when $5 = 1 and without cancelled
    /// flights when $6 = 0. plan pairs each arrival of day $1 with its linked departure in f,
    /// taking the arrival's bay unless it is empty, else the departure's. It then adds departures
    /// that no arrival in f links to; a link to a departure outside f leaves NULL departure
    /// columns. backup stores plan only when $3 = 1, and PostgreSQL runs data-modifying CTEs even
    /// though the final SELECT never reads them.
    /// </summary>
    public Sel_FlightPlanDataTable SelectFlightPlan(DateTime date, string baseStation, int backUp, string createUser, int onlySAGS, int includedCNX)
    {
        return Fill("WITH f AS (SELECT * FROM Flight WHERE BaseStation = $2 AND ($5 <> 1 OR Handler = 'SAGS') AND ($6 <> 0 OR Status <> 'CNX')),"
            + " plan AS (SELECT a.FlightNo AS ArrFlightNo, a.ScheduledTime AS STA, d.FlightNo AS DepFlightNo, d.ScheduledTime AS STD,"
            + " coalesce(nullif(a.ParkingBay, ''), d.ParkingBay, '') AS ParkingBay"
            + " FROM f a LEFT JOIN f d ON d.ArrDep = 'D' AND d.FlightNo = a.LinkFlightNo AND d.FlightDate = a.LinkFlightDate WHERE a.ArrDep = 'A' AND a.FlightDate = $1::date"
            + " UNION ALL SELECT NULL, NULL, d.FlightNo, d.ScheduledTime, d.ParkingBay FROM f d WHERE d.ArrDep = 'D' AND d.FlightDate = $1::date"
            + " AND NOT EXISTS (SELECT 1 FROM f a WHERE a.ArrDep = 'A' AND a.LinkFlightNo = d.FlightNo AND a.LinkFlightDate = d.FlightDate)),"
            + " backup AS (INSERT INTO FlightPlanBackup SELECT $4, localtimestamp, $1::date, $2, * FROM plan WHERE $3 = 1)"
            + " SELECT * FROM plan ORDER BY coalesce(STA, STD)", date, baseStation, backUp, createUser, onlySAGS, includedCNX);
    }

    /// <summary>
    /// Returns one row per flight of the day in the same columns, filled on the arrival or
    /// departure side by ArrDep, with no pairing and no status filter.
    /// </summary>
    public Sel_FlightPlanDataTable SelectFlightPlanSplitted(DateTime date, string baseStation)
    {
        return Fill("SELECT CASE ArrDep WHEN 'A' THEN FlightNo END AS ArrFlightNo, CASE ArrDep WHEN 'A' THEN ScheduledTime END AS STA,"
            + " CASE ArrDep WHEN 'D' THEN FlightNo END AS DepFlightNo, CASE ArrDep WHEN 'D' THEN ScheduledTime END AS STD, ParkingBay"
            + " FROM Flight WHERE FlightDate = $1::date AND BaseStation = $2 ORDER BY ScheduledTime", date, baseStation);
    }
}

public class FlightSeasonLinkTableAdapter : TableAdapter<FlightSeasonLinkDataTable>
{
    /// <summary>
    /// Shared so GetByCarrier and DeleteFlightSeasonLink hit the same rows; carrier tests the
    /// arrival number's prefix, and flightNo may match either side.
    /// </summary>
    private const string ByCarrier = " FROM FlightSeasonLink WHERE Season = $1 AND $2 IN ('', left(ArrFlightNo, 2)) AND $3 IN ('', ArrFlightNo, DepFlightNo)";

    public FlightSeasonLinkDataTable GetByCarrier(string season, string carrier, string flightNo)
    {
        return Fill("SELECT *" + ByCarrier + " ORDER BY ArrFlightNo, ArrDayWeek", season, carrier, flightNo);
    }

    public FlightSeasonLinkDataTable AddNew(string season, string arrFlightNo, int arrDayWeek, string depFlightNo, int depDayWeek, DateTime fromDate, DateTime toDate)
    {
        return Fill("INSERT INTO FlightSeasonLink VALUES (DEFAULT, $1, $2, $3, $4, $5, $6::date, $7::date) RETURNING *", season, arrFlightNo, arrDayWeek, depFlightNo, depDayWeek, fromDate, toDate);
    }

    public void DeleteFlightSeasonLink(string season, string carrier, string flightNo)
    {
        Fill("DELETE" + ByCarrier, season, carrier, flightNo);
    }
}

public class ListSeasonTableAdapter : TableAdapter<ListSeasonDataTable>
{
    public ListSeasonDataTable GetByDate(DateTime date)
    {
        return Fill("SELECT * FROM ListSeason WHERE $1::date BETWEEN FromDate AND ToDate", date);
    }
}

public class ParkingBayTableAdapter : TableAdapter<ParkingBayDataTable>
{
    public ParkingBayDataTable GetAll()
    {
        return Fill("SELECT * FROM ParkingBay ORDER BY ParkingBay");
    }
}

public class ParkingBayReserveTableAdapter : TableAdapter<ParkingBayReserveDataTable>
{
    public ParkingBayReserveDataTable GetByDay(int dayWeek)
    {
        return Fill("SELECT * FROM ParkingBayReserve WHERE DayWeek = $1 ORDER BY ParkingBay, ReservedFrom", dayWeek);
    }

    public ParkingBayReserveDataTable GetByKey(int parkingBayReserveId)
    {
        return Fill("SELECT * FROM ParkingBayReserve WHERE ParkingBayReserveID = $1", parkingBayReserveId);
    }

    public ParkingBayReserveDataTable AddNew(string parkingBay, string arrFlightNo, string depFlightNo, int dayWeek, string reservedFrom, string reservedTo, string secondParkingBay, string secondReservedFrom, string secondReservedTo)
    {
        return Fill("INSERT INTO ParkingBayReserve VALUES (DEFAULT, $1, $2, $3, $4, $5, $6, $7, $8, $9) RETURNING *",
            parkingBay, arrFlightNo, depFlightNo, dayWeek, reservedFrom, reservedTo, secondParkingBay, secondReservedFrom, secondReservedTo);
    }

    public ParkingBayReserveDataTable UpdateParkingBayReserve(int parkingBayReserveId, string parkingBay, string arrFlightNo, string depFlightNo, int dayWeek, string reservedFrom, string reservedTo, string secondParkingBay, string secondReservedFrom, string secondReservedTo)
    {
        return Fill("UPDATE ParkingBayReserve SET (ParkingBay, ArrFlightNo, DepFlightNo, DayWeek, ReservedFrom, ReservedTo, SecondParkingBay, SecondReservedFrom, SecondReservedTo)"
            + " = ($2, $3, $4, $5, $6, $7, $8, $9, $10) WHERE ParkingBayReserveID = $1 RETURNING *",
            parkingBayReserveId, parkingBay, arrFlightNo, depFlightNo, dayWeek, reservedFrom, reservedTo, secondParkingBay, secondReservedFrom, secondReservedTo);
    }

    public void DeleteByKey(int parkingBayReserveId)
    {
        Fill("DELETE FROM ParkingBayReserve WHERE ParkingBayReserveID = $1", parkingBayReserveId);
    }
}

public class Sel_ParkingBayUsingTableAdapter : TableAdapter<Sel_ParkingBayUsingDataTable>
{
    /// <summary>
    /// Sums booking lengths in minutes (epoch seconds / 60, rounded by the int cast) per period and
    /// bay, grouped by start day. There is no station filter, so VN domestic on the seed day gives
    /// bay 1 two bookings of 30 and 60 minutes (90 in all, one at another station) and bay 5 one of
    /// 30.
    /// </summary>
    public Sel_ParkingBayUsingDataTable GetParkingBayUsing(string kind, DateTime fromDate, DateTime toDate, string carrier, string routeType)
    {
        return Fill("SELECT " + Period("t.ReservedFrom") + ", t.ParkingBay, count(*) AS Uses,"
            + " (sum(extract(epoch FROM t.ReservedTo - t.ReservedFrom)) / 60)::int AS Minutes FROM " + StandFlight
            + " WHERE t.ReservedFrom::date BETWEEN $2::date AND $3::date AND $4 IN ('', left(f.FlightNo, 2)) AND $5 IN ('', f.RouteType)"
            + " GROUP BY 1, 2 ORDER BY 1, 2", kind, fromDate, toDate, carrier, routeType);
    }
}

public class ParkingBayTimeTableAdapter : TableAdapter<ParkingBayTimeDataTable>
{
    public ParkingBayTimeDataTable GetByKey(int parkingBayTimeId)
    {
        return Fill("SELECT * FROM ParkingBayTime WHERE ParkingBayTimeID = $1", parkingBayTimeId);
    }

    /// <summary>
    /// $1 'A' matches the arrival ID and anything else the departure ID; $3 = 0 returns every stand
    /// of the flight.
    /// </summary>
    public ParkingBayTimeDataTable GetByFlightId(string arrDep, int flightId, int parkTime)
    {
        return Fill("SELECT * FROM ParkingBayTime WHERE CASE $1 WHEN 'A' THEN ArrFlightID ELSE DepFlightID END = $2 AND $3 IN (0, ParkTime) ORDER BY ParkTime",
            arrDep, flightId, parkTime);
    }

    /// <summary>
    /// Keeps bookings that overlap the day, so booking 4 from the previous evening counts. Seed
    /// order by bay then start: 4, 1, 3, 7, 2.
    /// </summary>
    public ParkingBayTimeDataTable GetByDate(DateTime date, string baseStation)
    {
        return Fill("SELECT t.* FROM " + StandFlight + " WHERE f.BaseStation = $2 AND t.ReservedFrom < $1::date + 1 AND t.ReservedTo > $1::date"
            + " ORDER BY t.ParkingBay, t.ReservedFrom", date, baseStation);
    }

    public ParkingBayTimeDataTable UpdateParkingBayTime(int parkingBayTimeId, string newParkingBay)
    {
        return Fill("UPDATE ParkingBayTime SET ParkingBay = $2 WHERE ParkingBayTimeID = $1 RETURNING *", parkingBayTimeId, newParkingBay);
    }

    /// <summary>
    /// stand ends booking $1 at the tow time $4. If $2 names a booking, moved puts it on bay $3
    /// from $4 to $5. If $2 is 0, created adds a ParkTime 2 booking for the same flights, read from
    /// stand's RETURNING because all CTEs share one snapshot. Rows come back ordered by ParkTime.
    /// </summary>
    public ParkingBayTimeDataTable UpdateParkingBayTimeTow(int parkingBayTimeId, int secondParkingBayTimeId, string newSecondParkingBay, DateTime newSecondReservedFrom, DateTime newSecondReservedTo)
    {
        return Fill("WITH stand AS (UPDATE ParkingBayTime SET ReservedTo = $4 WHERE ParkingBayTimeID = $1 RETURNING *),"
            + " moved AS (UPDATE ParkingBayTime SET ParkingBay = $3, ReservedFrom = $4, ReservedTo = $5 WHERE ParkingBayTimeID = $2 RETURNING *),"
            + " created AS (INSERT INTO ParkingBayTime (ArrFlightID, DepFlightID, ParkTime, ParkingBay, ReservedFrom, ReservedTo)"
            + " SELECT ArrFlightID, DepFlightID, 2, $3, $4, $5 FROM stand WHERE $2 = 0 RETURNING *)"
            + " SELECT * FROM stand UNION ALL SELECT * FROM moved UNION ALL SELECT * FROM created ORDER BY ParkTime",
            parkingBayTimeId, secondParkingBayTimeId, newSecondParkingBay, newSecondReservedFrom, newSecondReservedTo);
    }
}
