/*
 * Declares the DataTable types the table adapters fill. Only FlightDataTable changes how rows are
 * made, so its rows are FlightRow objects with typed getters. The other tables are empty
 * subclasses that take whatever columns their query returns.
 */
using System.Data;

namespace FlightDAL;

public class FlightDAL
{
    public class FlightDataTable : DataTable
    {
        /// <summary>
        /// DataTable calls this whenever it creates a row, including rows loaded by an adapter, so
        /// every row of a FlightDataTable is a FlightRow.
        /// </summary>
        protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
        {
            return new FlightRow(builder);
        }
    }

    public class FlightRow : DataRow
    {
        internal FlightRow(DataRowBuilder builder) : base(builder)
        {
        }

        /// <summary>
        /// Each getter casts the stored value directly, so a NULL column (DBNull) or a column of
        /// another type throws InvalidCastException.
        /// </summary>
        public int FlightID { get { return (int)this["FlightID"]; } }
        public string ScheduledTime { get { return (string)this["ScheduledTime"]; } }
        public string EstimatedTime { get { return (string)this["EstimatedTime"]; } }
        public string ActualTime { get { return (string)this["ActualTime"]; } }
        public string ChockTime { get { return (string)this["ChockTime"]; } }
        public string CheckinClosedTime { get { return (string)this["CheckinClosedTime"]; } }
        public string BoardingTime { get { return (string)this["BoardingTime"]; } }
        public string BoardingStart { get { return (string)this["BoardingStart"]; } }
        public string BoardingFinish { get { return (string)this["BoardingFinish"]; } }
        public string ParkingBay { get { return (string)this["ParkingBay"]; } }
        public string Gate { get { return (string)this["Gate"]; } }
        public string Status { get { return (string)this["Status"]; } }
        public string Remarks { get { return (string)this["Remarks"]; } }
    }

    public class Sel_FlightStatisticDataTable : DataTable { }
    public class Sel_FlightPlanDataTable : DataTable { }
    public class FlightSeasonLinkDataTable : DataTable { }
    public class ListSeasonDataTable : DataTable { }
    public class ParkingBayReserveDataTable : DataTable { }
    public class ParkingBayDataTable : DataTable { }
    public class Sel_ParkingBayUsingDataTable : DataTable { }
    public class ParkingBayTimeDataTable : DataTable { }
}
