/*
 * Carries one event's data between the database procedures and callers. It does this through plain
 * get/set properties over private backing fields, plus four read-only properties that format
 * StartDate and EndDate as text. No property validates its value or links to another, so
 * StartDate, StartTime and Start can each hold unrelated values.
 */
using System;

namespace FentaTix.Event
{
    public class EventInfo
    {
        int _eventID;
        public int EventID
        {
            get { return _eventID; }
            set { _eventID = value;  }
        }
        string _title;
        public string Title
        {
            get { return _title; }
            set { _title  = value; }
        }
        string _details;
        public string Details
        {
            get { return _details; }
            set { _details = value; }
        }
        /// <summary>
        /// DateTime fields default to DateTime.MinValue when never set, and the formatted date
        /// properties below then show that minimum date.
        /// </summary>
        DateTime _startDate;
        public DateTime StartDate
        {
            get { return _startDate; }
            set { _startDate = value; }
        }
        DateTime _endDate;
        public DateTime EndDate
        {
            get { return _endDate; }
            set { _endDate = value; }
        }
        string _address;
        public string Address
        {
            get { return _address; }
            set { _address = value; }
        }
        int _portalID;
        public int PortalID
        {
            get { return _portalID; }
            set { _portalID = value; }
        }
        int _userModuleID;
        public int UserModuleID
        {
            get { return _userModuleID; }
            set { _userModuleID = value; }
        }
        string _cultureCode;
        public string CultureCode
        {
            get { return _cultureCode; }
            set { _cultureCode = value; }
        }
        DateTime _addedOn;
        public DateTime AddedOn
        {
            get { return _addedOn; }
            set { _addedOn = value; }
        }
        DateTime _updatedOn;
        public DateTime UpdatedOn
        {
            get { return _updatedOn; }
            set { _updatedOn = value; }
        }
        bool _isActive;
        public bool IsActive
        {
            get { return _isActive; }
            set { _isActive = value; }
        }
        string _updatedBy;
        public string UpdatedBy
        {
            get { return _updatedBy; }
            set { _updatedBy = value; }
        }
        string _addedBy;
        public string AddedBy
        {
            get { return _addedBy; }
            set { _addedBy = value; }
        }
        /// <summary>
        /// Start and End are strings held apart from StartDate and EndDate; nothing here keeps them
        /// in step.
        /// </summary>
        string _start;
        public string Start
        {
            get { return _start; }
            set { _start = value; }
        }
        string _end;
        public string End
        {
            get { return _end; }
            set { _end = value;  }
        }
        string _startTime;
        public string StartTime
        {
            get { return _startTime; }
            set { _startTime = value;}
        }
        string _endTime;
        public string EndTime
        {
            get { return _endTime; }
            set { _endTime = value;}
        }
        /// <summary>
        /// RowTotal and Count have no logic here and are not among the values AddEvent sends.
        /// </summary>
        int _rowTotal;
        public int RowTotal
        {
            get { return _rowTotal; }
            set { _rowTotal = value;}
        }
        /// <summary>
        /// "D" is the long date pattern of the current thread's culture, so the text differs by
        /// culture and carries no time of day; it is computed on every read and has no setter.
        /// </summary>
        public string Date
        {
            get {
                return this.StartDate.ToString("D");
                }
        }
        public string DateEnd
        {
            get
            {
                return this.EndDate.ToString("D");
            }
        }
        /// <summary>
        /// "d" gives the short date pattern of the current culture; EventEndDate and StartEventDate
        /// differ from DateEnd and Date only in this pattern.
        /// </summary>
        public string EventEndDate
        {
            get
            {
                return this.EndDate.ToString("d");
            }
        }
        public string StartEventDate
        {
            get
            {
                return this.StartDate.ToString("d");
            }
        }
        int _count;
        public int Count
        {
            get { return _count; }
            set { _count = value; }
        }
    }
}
