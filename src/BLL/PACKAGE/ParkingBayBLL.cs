/*
 * Reads parking bay data. The full bay list comes through an adapter that is created once and
 * reused, while bay-usage figures come from a separate adapter made on each call.
 */
using FlightDAL.FlightDALTableAdapters;
using System;

namespace FlightBLL
{
    [System.ComponentModel.DataObject]
    public class ParkingBayBLL
    {
        private ParkingBayTableAdapter _adapter = null;
        protected ParkingBayTableAdapter Adapter
        {
            get
            {
                if ((_adapter == null))
                    _adapter = new ParkingBayTableAdapter();

                return _adapter;
            }
        }

        public FlightDAL.FlightDAL.ParkingBayDataTable GetAll()
        {
            return Adapter.GetAll();
        }

        /// <summary>
        /// Passes kind, the date range, carrier and routeType through as given. Neither this method
        /// nor GetAll carries a DataObjectMethod attribute.
        /// </summary>
        public FlightDAL.FlightDAL.Sel_ParkingBayUsingDataTable GetParkingBayUsing(string kind, DateTime fromDate, DateTime toDate, string carrier, string routeType)
        {
            Sel_ParkingBayUsingTableAdapter adapter = new Sel_ParkingBayUsingTableAdapter();
            return adapter.GetParkingBayUsing(kind, fromDate, toDate, carrier, routeType);
        }
    }
}
