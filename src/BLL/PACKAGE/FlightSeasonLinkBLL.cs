/*
 * Wraps a season-link table adapter that is created on first use, and passes select, insert and
 * delete calls to it unchanged, returning its typed tables. Lookup and delete take the same
 * season, carrier and flight number arguments, so a link found with GetByCarrier is deleted by
 * passing those same values.
 */
using FlightDAL.FlightDALTableAdapters;
using System;

namespace FlightBLL
{
    [System.ComponentModel.DataObject]
    public class FlightSeasonLinkBLL
    {
        private FlightSeasonLinkTableAdapter _adapter = null;
        protected FlightSeasonLinkTableAdapter Adapter
        {
            get
            {
                if ((_adapter == null))
                    _adapter = new FlightSeasonLinkTableAdapter();

                return _adapter;
            }
        }

        [System.ComponentModel.DataObjectMethodAttribute(System.ComponentModel.DataObjectMethodType.Select,true)]
        public FlightDAL.FlightDAL.FlightSeasonLinkDataTable GetByCarrier(string season, string carrier, string flightNo)
        {
            return Adapter.GetByCarrier(season, carrier, flightNo);
        }

        [System.ComponentModel.DataObjectMethodAttribute(System.ComponentModel.DataObjectMethodType.Insert,true)]
        public FlightDAL.FlightDAL.FlightSeasonLinkDataTable AddNew(string season, string arrflightNo, int arrDayWeek, string depFlightNo, int depDayWeek, DateTime fromDate, DateTime toDate)
        {
            // No check is made here on the day-of-week values or on whether fromDate comes before
            // toDate.
            return Adapter.AddNew(season, arrflightNo, arrDayWeek, depFlightNo, depDayWeek, fromDate, toDate);
        }

        [System.ComponentModel.DataObjectMethodAttribute(System.ComponentModel.DataObjectMethodType.Delete, true)]
        public void Delete(string season, string carrier, string flightNo)
        {
            // Nothing is returned to the caller after the adapter call.
            Adapter.DeleteFlightSeasonLink(season, carrier, flightNo);
        }
        
    }
}
