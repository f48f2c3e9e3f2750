using System;
using System.Collections.Generic;

namespace FentaTix.Event
{
    public class EventController
    {
        public void AddEvent(EventInfo obj)
        {
            try
            {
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
                List<EventInfo> objInfo = new List<EventInfo>();
                objInfo = _sp.GetEventListOnGrid(PortalID,UserModuleID,CultureCode);
                return objInfo;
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
                EventInfo objInfo = new EventInfo();
                objInfo = _sp.GetEventByID(EventID);
                return objInfo;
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
                List<EventInfo> objInfo = new List<EventInfo>();
                EventDataProvider _sp = new EventDataProvider();
                objInfo = _sp.GetListOnCalender(PortalID, UserModuleID, CultureCode);
                return objInfo;
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }
        public List<EventInfo> GetEventListView(int PortalID, int UserModuleID, string CultureCode,int Offset,int Limit)
        {
            try
            {
                List<EventInfo> objInfo = new List<EventInfo>();
                EventDataProvider _sp = new EventDataProvider();
                objInfo = _sp.GetEventListView(PortalID, UserModuleID, CultureCode, Offset, Limit);
                return objInfo;
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }
        public List<EventInfo> GetEventLatestList(string CultureCode, int PortalID)
        {
            try
            {
                List<EventInfo> objInfo = new List<EventInfo>();
                EventDataProvider _sp = new EventDataProvider();
                objInfo = _sp.GetEventLatestList(CultureCode, PortalID);
                return objInfo;
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }
    }
}
