/*
 * Gives callers flight data by passing each query to a flight table adapter and returning its
 * typed data tables, with arguments and results unchanged. The adapter is created on first use and
 * then shared by all later calls on the same instance. The statistics and flight-plan queries
 * instead build a new adapter of their own type on each call. One GetByDetails overload runs the
 * table-returning overload and copies the first matching row into out parameters, or leaves fixed
 * defaults when nothing matches. The DataObject attributes let design-time data source tools list
 * the class and its marked methods as select or update operations.
 */
using FlightDAL.FlightDALTableAdapters;
using System;
using System.Data;

namespace FlightBLL
{
    [System.ComponentModel.DataObject]
    public class FlightBLL
    {
        /// <summary>
        /// Null until Adapter is first read; every member of this class reaches it through Adapter,
        /// so it is never used before it is created.
        /// </summary>
        private FlightTableAdapter _adapter = null;
        /// <summary>
        /// Lazy getter: the first read creates the adapter and later reads return that same object,
        /// so one instance reuses a single adapter across calls.
        /// </summary>
        protected FlightTableAdapter Adapter
        {
            get
            {
                if ((_adapter == null))
                    _adapter = new FlightTableAdapter();

                return _adapter;
            }
        }

        [System.ComponentModel.DataObjectMethodAttribute(System.ComponentModel.DataObjectMethodType.Select,true)]
        public FlightDAL.FlightDAL.FlightDataTable GetByKey(int flightId)
        {
            return Adapter.GetByKey(flightId);
        }
        
        [System.ComponentModel.DataObjectMethodAttribute(System.ComponentModel.DataObjectMethodType.Select,true)]
        public FlightDAL.FlightDAL.FlightDataTable GetByDetails(string flightNo, DateTime flightDate, string arrDep, string baseStation)
        {
            return Adapter.GetByDetails(flightNo, flightDate, arrDep, baseStation);
        }

        /// <summary>
        /// Out-parameter form of GetByDetails, where baseStation comes last instead of fourth. When
        /// the query returns a null table or no rows, callers get flightId 0, empty strings and
        /// status "OPN".
        /// </summary>
        [System.ComponentModel.DataObjectMethodAttribute(System.ComponentModel.DataObjectMethodType.Select,true)]
        public void GetByDetails(string flightNo, DateTime flightDate, string arrDep, out int flightId, out string scheduledTime,
        out string estimatedTime, out string actualTime,
        out string chockTime, out string checkInClosed,
        out string boardingStart, out string boardingFinish, out string boardingTime,
        out string parkingBay, out string gate,
        out string status, out string remarks, string baseStation)
        {
            // C# requires every out parameter to be assigned before the method returns, so the
            // defaults are set first and are overwritten only when a row is found.
            flightId = 0;
            scheduledTime = "";
            estimatedTime = "";
            actualTime = "";
            chockTime = "";
            checkInClosed = "";
            boardingStart = "";
            boardingFinish = "";
            boardingTime = "";
            parkingBay = "";
            gate = "";
            status = "OPN";
            remarks = "";

            FlightDAL.FlightDAL.FlightDataTable flight = GetByDetails(flightNo, flightDate, arrDep, baseStation);
            if (flight != null)
            {
                // Only the first row is read, and any further matching rows are ignored.
                if (flight.Rows.Count > 0)
                {
                    FlightDAL.FlightDAL.FlightRow fRow = (FlightDAL.FlightDAL.FlightRow)flight.Rows[0];
                    flightId = fRow.FlightID;
                    scheduledTime = fRow.ScheduledTime;
                    estimatedTime = fRow.EstimatedTime;
                    actualTime = fRow.ActualTime;
                    
                    // Only ChockTime is guarded: any exception while reading it leaves the value
                    // empty, while an exception from any other column goes on to the caller.
                    try
                    {
                        chockTime = fRow.ChockTime;
                    }
                    catch
                    {
                        chockTime = "";
                    }

                    checkInClosed = fRow.CheckinClosedTime;
                    boardingTime = fRow.BoardingTime;
                    boardingStart = fRow.BoardingStart;
                    boardingFinish = fRow.BoardingFinish;
                    parkingBay = fRow.ParkingBay;
                    gate = fRow.Gate;
                    status = fRow.Status;
                    remarks = fRow.Remarks;
                }
            }
        }

        [System.ComponentModel.DataObjectMethodAttribute(System.ComponentModel.DataObjectMethodType.Select,true)]
        public FlightDAL.FlightDAL.Sel_FlightStatisticDataTable Statistic(string kind, string carrier, DateTime fromDate, DateTime toDate, string baseStation)
        {
            // Uses a separate statistics adapter created on each call, not the cached flight
            // adapter.
            Sel_FlightStatisticTableAdapter adapter = new Sel_FlightStatisticTableAdapter();
            return adapter.GetFlightStatistic(kind, carrier, fromDate, toDate, baseStation);
        }

        [System.ComponentModel.DataObjectMethodAttribute(System.ComponentModel.DataObjectMethodType.Select,true)]
        public FlightDAL.FlightDAL.FlightDataTable GetPosibleDepLinkFlight(int arrFlightId)
        {
            return Adapter.GetPosibleDepLinkFlight(arrFlightId);
        }

        [System.ComponentModel.DataObjectMethodAttribute(System.ComponentModel.DataObjectMethodType.Select,true)]
        public DataTable FlightPlan(DateTime date, string baseStation, bool splitted, int backUp, string createUser, int onlySAGS, int includedCNX)
        {
            Sel_FlightPlanTableAdapter adapter = new Sel_FlightPlanTableAdapter();

            // splitted chooses the query. The split plan takes only date and baseStation, so
            // backUp, createUser, onlySAGS and includedCNX matter only when splitted is false.
            if (splitted)
                return adapter.SelectFlightPlanSplitted(date, baseStation);
            else
                return adapter.SelectFlightPlan(date, baseStation, backUp, createUser, onlySAGS, includedCNX);
        }

        [System.ComponentModel.DataObjectMethodAttribute(System.ComponentModel.DataObjectMethodType.Select,true)]
        public FlightDAL.FlightDAL.FlightDataTable GetListFlightDaily(DateTime flightDate, string arrDep, string filter, string carrier, string status, int beforeHour, string baseStation, DateTime timeT)
        {
            return Adapter.GetListFlightDaily(flightDate, arrDep, filter, carrier, status, beforeHour, baseStation, timeT);
        }

        [System.ComponentModel.DataObjectMethodAttribute(System.ComponentModel.DataObjectMethodType.Select,true)]
        public FlightDAL.FlightDAL.FlightDataTable GetLocalFlights(DateTime flightDate, string airport, string carrier, int beforeHour)
        {
            return Adapter.GetLocalFlights(flightDate, airport, carrier, beforeHour);
        }

        [System.ComponentModel.DataObjectMethodAttribute(System.ComponentModel.DataObjectMethodType.Select, true)]
        public FlightDAL.FlightDAL.FlightDataTable GetIncidents(DateTime fromDate, DateTime toDate, string arrDep)
        {
            // Named GetIncidents here but calls the adapter's GetByIncidents.
            return Adapter.GetByIncidents(fromDate, toDate, arrDep);
        }

        /// <summary>
        /// Unlike every other method in this class, it carries no DataObjectMethod attribute.
        /// </summary>
        public FlightDAL.FlightDAL.FlightDataTable GetFlightPlanError(DateTime flightDate, string baseStation)
        {
            return Adapter.GetFlightPlanError(flightDate, baseStation);
        }

        /// <summary>
        /// The class's marked update method returns the adapter's flight table, not a count of
        /// affected rows.
        /// </summary>
        [System.ComponentModel.DataObjectMethodAttribute(System.ComponentModel.DataObjectMethodType.Update, true)]
        public FlightDAL.FlightDAL.FlightDataTable UpdateLinkFlight(int flightId, string linkFlightNo, DateTime linkFlightDate)
        {
            return Adapter.UpdateLinkFlight(flightId, linkFlightNo, linkFlightDate);
        }
    }
}
