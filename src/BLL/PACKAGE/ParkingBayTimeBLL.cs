/*
 * Reads and changes parking bay time entries through one adapter that the instance creates on
 * first use and then reuses. Every argument goes through unchanged, and the adapter's typed tables
 * are returned. Entries can be found by key, by flight or by date and base station. They can be
 * changed by bay alone, or through a variant that also sets a second entry's bay and time range.
 */
using FlightDAL.FlightDALTableAdapters;
using System;

namespace FlightBLL
{
    [System.ComponentModel.DataObject]
    public class ParkingBayTimeBLL
    {
        private ParkingBayTimeTableAdapter _adapter = null;
        protected ParkingBayTimeTableAdapter Adapter
        {
            get
            {
                if ((_adapter == null))
                    _adapter = new ParkingBayTimeTableAdapter();

                return _adapter;
            }
        }

        public FlightDAL.FlightDAL.ParkingBayTimeDataTable GetByKey(int parkingBayTimeId)
        {
            return Adapter.GetByKey(parkingBayTimeId);
        }
        
        public FlightDAL.FlightDAL.ParkingBayTimeDataTable GetByFlightId(string arrDep, int flightId, int parkTime)
        {
            // arrDep, flightId and parkTime go straight into the adapter query with no checks
            // here.
            return Adapter.GetByFlightId(arrDep, flightId, parkTime);
        }

        public FlightDAL.FlightDAL.ParkingBayTimeDataTable GetByDate(DateTime date, string baseStation)
        {
            return Adapter.GetByDate(date, baseStation);
        }

        public FlightDAL.FlightDAL.ParkingBayTimeDataTable UpdateParkingBayTime(int parkingBayTimeId, string newParkingBay)
        {
            return Adapter.UpdateParkingBayTime(parkingBayTimeId, newParkingBay);
        }

        /// <summary>
        /// Needs both entry ids. Unlike the reservation class, the second entry's times are
        /// DateTime values here, not strings.
        /// </summary>
        public FlightDAL.FlightDAL.ParkingBayTimeDataTable UpdateParkingBayTimeTow(int parkingBayTimeId, int secondParkingBayTimeId, string newSecondParkingBay, DateTime newSecondReservedFrom, DateTime newSecondReservedTo)
        {
            return Adapter.UpdateParkingBayTimeTow(parkingBayTimeId, secondParkingBayTimeId, newSecondParkingBay, newSecondReservedFrom, newSecondReservedTo);
        }
    }
}
