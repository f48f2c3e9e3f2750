/*
 * Forwards each event operation from callers to a fresh EventDataProvider and returns its result
 * unchanged, adding no logic, caching or validation of its own. Each method builds a new provider
 * per call, so no state is held between calls and instances of this class can be shared or created
 * freely.
 */
using System;
using System.Collections.Generic;

namespace FentaTix.Event
{
    /// <summary>
    /// Every public method mirrors a provider method of the same name and parameter order, so a
    /// change to one signature must be made in both classes.
    /// </summary>
    public class EventController
    {
        public void AddEvent(EventInfo obj)
        {
            try
            {
                // A new provider is created on each call; the provider keeps no fields, so nothing
                // needs disposing here.
                EventDataProvider _sp = new EventDataProvider();
                _sp.AddEvent(obj);
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }
        public List<EventInfo> GetEventListOnGrid(int PortalID, int UserModuleID, string CultureCode)
        {
            try
            {
                EventDataProvider _sp = new EventDataProvider();
                return _sp.GetEventListOnGrid(PortalID,UserModuleID,CultureCode);
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }
        public EventInfo GetEventByID(int EventID)
        {
            try
            {
                EventDataProvider _sp = new EventDataProvider();
                return _sp.GetEventByID(EventID);
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }
        public void DeleteEvent(int EventID)
        {
            try
            {
                EventDataProvider _sp = new EventDataProvider();
                _sp.DeleteEvent(EventID);
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }
        public List<EventInfo> GetListOnCalender(int PortalID, int UserModuleID, string CultureCode)
        {
            try
            {
                EventDataProvider _sp = new EventDataProvider();
                return _sp.GetListOnCalender(PortalID, UserModuleID, CultureCode);
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }
        /// <summary>
        /// Offset and Limit are passed to the provider without any range check.
        /// </summary>
        public List<EventInfo> GetEventListView(int PortalID, int UserModuleID, string CultureCode,int Offset,int Limit)
        {
            try
            {
                EventDataProvider _sp = new EventDataProvider();
                return _sp.GetEventListView(PortalID, UserModuleID, CultureCode, Offset, Limit);
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }
        /// <summary>
        /// Unlike the other list methods this one takes CultureCode before PortalID and has no
        /// UserModuleID, so results are not narrowed to one module instance here.
        /// </summary>
        public List<EventInfo> GetEventLatestList(string CultureCode, int PortalID)
        {
            try
            {
                EventDataProvider _sp = new EventDataProvider();
                return _sp.GetEventLatestList(CultureCode, PortalID);
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }
    }
}
