/*
 * Turns each event operation into one stored procedure call through SQLHandler from
 * FentaTix.Web.Utilities. Every method creates its own SQLHandler and builds a list of name/value
 * pairs whose keys are the procedure's @-prefixed parameter names. It then hands that list and the
 * procedure name to ExecuteNonQuery for writes, ExecuteAsList<EventInfo> for lists or
 * ExecuteAsObject<EventInfo> for a single row. No state is kept between calls, so the methods can
 * be called in any order.
 */
using System;
using System.Collections.Generic;
using FentaTix.Web.Utilities;

namespace FentaTix.Event
{
    /// <summary>
    /// Holds no fields; every method is self-contained, so creating a new instance per call, as the
    /// controller does, costs only the object allocation.
    /// </summary>
    public class EventDataProvider
    {
        public void AddEvent(EventInfo obj)
        {
            try
            {
                SQLHandler _sagesql = new SQLHandler();
                List<KeyValuePair<string, object>> parm = new List<KeyValuePair<string, object>>();
                // All thirteen values come straight from obj without null or range checks, and a
                // null obj fails with NullReferenceException on this first property read, before
                // any database call. EventID is sent with the others, so the single procedure
                // usp_Event_AddUpdate receives it alongside the event data. AddedOn, UpdatedOn,
                // UpdatedBy, Start, End, RowTotal and Count are not sent.
                parm.Add(new KeyValuePair<string, object>("@EventID", obj.EventID));
                parm.Add(new KeyValuePair<string, object>("@Title", obj.Title));
                parm.Add(new KeyValuePair<string, object>("@Address", obj.Address));
                parm.Add(new KeyValuePair<string, object>("@Details",obj.Details));
                parm.Add(new KeyValuePair<string, object>("@StartDate", obj.StartDate));
                parm.Add(new KeyValuePair<string, object>("@EndDate",obj.EndDate));
                parm.Add(new KeyValuePair<string, object>("@CultureCode", obj.CultureCode));
                parm.Add(new KeyValuePair<string, object>("@AddedBy", obj.AddedBy));
                parm.Add(new KeyValuePair<string, object>("@IsActive", obj.IsActive));
                parm.Add(new KeyValuePair<string, object>("@PortalID", obj.PortalID));
                parm.Add(new KeyValuePair<string, object>("@UserModuleID", obj.UserModuleID));
                // StartTime and EndTime go as strings, separate from the DateTime StartDate and
                // EndDate values, so the time of day travels apart from the dates.
                parm.Add(new KeyValuePair<string, object>("@StartTime", obj.StartTime));
                parm.Add(new KeyValuePair<string, object>("@EndTime", obj.EndTime));
                _sagesql.ExecuteNonQuery("usp_Event_AddUpdate",parm);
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
                SQLHandler _sagesql = new SQLHandler();
                List<KeyValuePair<string, object>> parm = new List<KeyValuePair<string, object>>();
                // The PortalID, UserModuleID and CultureCode values scope the grid list; the
                // calendar and list-view methods send the same three keys.
                parm.Add(new KeyValuePair<string, object>("@PortalID", PortalID));
                parm.Add(new KeyValuePair<string, object>("@UserModuleID", UserModuleID));
                parm.Add(new KeyValuePair<string, object>("@CultureCode",CultureCode));
                return _sagesql.ExecuteAsList<EventInfo>("usp_Event_GetListOnGrid",parm);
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
                SQLHandler _sagesql = new SQLHandler();
                List<KeyValuePair<string, object>> parm = new List<KeyValuePair<string, object>>();
                parm.Add(new KeyValuePair<string, object>("@EventID", EventID));
                // ExecuteAsObject maps a single result to EventInfo; what comes back when no row
                // matches EventID is decided by SQLHandler.
                return _sagesql.ExecuteAsObject<EventInfo>("usp_Event_GetByID", parm);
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
                SQLHandler _sagesql = new SQLHandler();
                List<KeyValuePair<string, object>> parm = new List<KeyValuePair<string, object>>();
                parm.Add(new KeyValuePair<string, object>("@EventID", EventID));
                // Only the EventID key is sent, so the delete is scoped by that ID alone.
                _sagesql.ExecuteNonQuery("usp_Event_Delete", parm);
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
                SQLHandler _sagesql = new SQLHandler();
                List<KeyValuePair<string, object>> parm = new List<KeyValuePair<string, object>>();
                parm.Add(new KeyValuePair<string, object>("@PortalID", PortalID));
                parm.Add(new KeyValuePair<string, object>("@UserModuleID", UserModuleID));
                parm.Add(new KeyValuePair<string, object>("@CultureCode", CultureCode));
                return _sagesql.ExecuteAsList<EventInfo>("usp_Event_GetListOnCalenderView", parm);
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
                SQLHandler _sagesql = new SQLHandler();
                List<KeyValuePair<string, object>> parm = new List<KeyValuePair<string, object>>();
                parm.Add(new KeyValuePair<string, object>("@PortalID", PortalID));
                parm.Add(new KeyValuePair<string, object>("@UserModuleID", UserModuleID));
                parm.Add(new KeyValuePair<string, object>("@CultureCode", CultureCode));
                // Offset and Limit are passed as given, with no check for negative or zero values,
                // leaving paging entirely to usp_Event_GetListView.
                parm.Add(new KeyValuePair<string, object>("@Offset", Offset));
                parm.Add(new KeyValuePair<string, object>("@Limit",Limit));
                return _sagesql.ExecuteAsList<EventInfo>("usp_Event_GetListView", parm);
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }
        public List<EventInfo> GetEventLatestList(string CultureCode,int PortalID)
        {
            try
            {
                SQLHandler _sagesql = new SQLHandler();
                List<KeyValuePair<string, object>> parm = new List<KeyValuePair<string, object>>();
                // This method takes CultureCode before PortalID and sends no UserModuleID, so the
                // latest list is scoped by portal and culture only.
                parm.Add(new KeyValuePair<string, object>("@CultureCode", CultureCode));
                parm.Add(new KeyValuePair<string, object>("@PortalID", PortalID));
                return _sagesql.ExecuteAsList<EventInfo>("usp_Event_GetLatestList", parm);
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }
    }
}
