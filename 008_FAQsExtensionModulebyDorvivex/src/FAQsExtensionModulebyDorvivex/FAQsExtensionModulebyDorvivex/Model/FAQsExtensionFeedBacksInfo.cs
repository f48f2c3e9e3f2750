/*
 * Holds one feedback entry of the FAQs extension in memory: its sender, subject and message,
 * portal, an active flag and who added it when. Each property only reads or writes its own backing
 * field with no checks, so strings start as null, the integers as zero and IsActive as false.
 */
namespace FentaTix.FAQsExtension
{
    using System;

    public class FAQsExtensionFeedBacksInfo
    {
        private int _FeedBacksID;
        public int FeedBacksID
        {
            get { return _FeedBacksID; }
            set { _FeedBacksID = value; }
        }
        private string _Name;
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        private string _EmailAddress;
        public string EmailAddress
        {
            get { return _EmailAddress; }
            set { _EmailAddress = value; }
        }
        private string _Subject;
        public string Subject
        {
            get { return _Subject; }
            set { _Subject = value; }
        }
        private string _Message;
        public string Message
        {
            get { return _Message; }
            set { _Message = value; }
        }
        private bool _IsActive;
        public bool IsActive
        {
            get { return _IsActive; }
            set { _IsActive = value; }
        }
        private int _PortalID;
        public int PortalID
        {
            get { return _PortalID; }
            set { _PortalID = value; }
        }
        private string _AddedBy;
        public string AddedBy
        {
            get { return _AddedBy; }
            set { _AddedBy = value; }
        }
        /// <summary>
        /// Not nullable, so an entry whose AddedOn is never set holds DateTime.MinValue rather than
        /// an empty value.
        /// </summary>
        private DateTime _AddedOn;
        public DateTime AddedOn
        {
            get { return _AddedOn; }
            set { _AddedOn = value; }
        }
    }
}
