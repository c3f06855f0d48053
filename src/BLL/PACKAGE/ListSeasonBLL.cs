/*
 * Looks up season list entries for a given date through a table adapter that is created on first
 * use and reused by the same instance.
 */
using FlightDAL.FlightDALTableAdapters;
using System;


namespace FlightBLL
{
    [System.ComponentModel.DataObject]
    public class ListSeasonBLL
    {
        private ListSeasonTableAdapter _adapter = null;
        protected ListSeasonTableAdapter Adapter
        {
            get
            {
                if ((_adapter == null))
                    _adapter = new ListSeasonTableAdapter();

                return _adapter;
            }
        }

        [System.ComponentModel.DataObjectMethodAttribute(System.ComponentModel.DataObjectMethodType.Select, true)]
        public FlightDAL.FlightDAL.ListSeasonDataTable GetByDate(DateTime date)
        {
            // The date is passed on unchanged, time part included.
            return Adapter.GetByDate(date);
        }
    }
}
