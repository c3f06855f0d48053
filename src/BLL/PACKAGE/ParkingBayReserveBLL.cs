/*
 * Manages parking bay reservations by passing lookups, updates, inserts and deletes to one
 * reservation adapter that is created on first use and returning its typed tables. Each
 * reservation has a first bay and a second bay, and both have from and to times passed as strings.
 * None of the methods carry DataObjectMethod attributes, so only the class is marked as a data
 * object.
 */
using FlightDAL.FlightDALTableAdapters;

namespace FlightBLL
{
    [System.ComponentModel.DataObject]
    public class ParkingBayReserveBLL
    {
        private ParkingBayReserveTableAdapter _adapter = null;
        protected ParkingBayReserveTableAdapter Adapter
        {
            get
            {
                if ((_adapter == null))
                    _adapter = new ParkingBayReserveTableAdapter();

                return _adapter;
            }
        }
                
        public FlightDAL.FlightDAL.ParkingBayReserveDataTable GetByDay(int dayWeek)
        {
            return Adapter.GetByDay(dayWeek);
        }

        public FlightDAL.FlightDAL.ParkingBayReserveDataTable GetByKey(int parkingBayReserveId)
        {
            return Adapter.GetByKey(parkingBayReserveId);
        }

        /// <summary>
        /// Takes the same fields as AddNew, with the reservation id added first, and passes all of
        /// them through unchanged.
        /// </summary>
        public FlightDAL.FlightDAL.ParkingBayReserveDataTable Update(int parkingBayReserveId, string parkingBay, string arrFlightNo, string depFlightNo, int dayWeek, string reservedFrom, string reservedTo, string secondParkingBay, string secondReservedFrom, string secondReservedTo)
        {
            return Adapter.UpdateParkingBayReserve(parkingBayReserveId, parkingBay, arrFlightNo, depFlightNo, dayWeek, reservedFrom, reservedTo, secondParkingBay, secondReservedFrom, secondReservedTo);
        }

        public FlightDAL.FlightDAL.ParkingBayReserveDataTable AddNew(string parkingBay, string arrFlightNo, string depFlightNo, int dayWeek, string reservedFrom, string reservedTo, string secondParkingBay, string secondReservedFrom, string secondReservedTo)
        {
            return Adapter.AddNew(parkingBay, arrFlightNo, depFlightNo, dayWeek, reservedFrom, reservedTo, secondParkingBay, secondReservedFrom, secondReservedTo);
        }

        public void Delete(int parkingBayReservedId)
        {
            // Deletes by key through the adapter's DeleteByKey and returns nothing to the caller.
            Adapter.DeleteByKey(parkingBayReservedId);
        }
    }
}
