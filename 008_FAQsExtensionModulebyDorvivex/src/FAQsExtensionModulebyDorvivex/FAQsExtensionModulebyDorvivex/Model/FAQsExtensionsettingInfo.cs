/*
 * Holds one set of feedback settings (email address, feedback mode, subject options and three
 * integer IDs) as plain mutable properties, each backed by a private field and stored exactly as
 * given, with no checks or conversion.
 */
namespace FentaTix.FAQsExtension
{
    public class FAQsExtensionsettingInfo
    {
        private string _EmailAddress;
        public string EmailAddress
        {
            get { return _EmailAddress; }
            set { _EmailAddress = value; }
        }
        /// <summary>
        /// UseSiteEmailAddress and AllowSubject are flags stored as strings, and this class never
        /// parses or interprets them.
        /// </summary>
        private string _UseSiteEmailAddress;
        public string UseSiteEmailAddress
        {
            get { return _UseSiteEmailAddress; }
            set { _UseSiteEmailAddress = value; }
        }
        private string _FeedBackMode;
        public string FeedBackMode
        {
            get { return _FeedBackMode; }
            set { _FeedBackMode = value; }
        }
        private string _Subject;
        public string Subject
        {
            get { return _Subject; }
            set { _Subject = value; }
        }
        private string _AllowSubject;
        public string AllowSubject
        {
            get { return _AllowSubject; }
            set { _AllowSubject = value; }
        }
        /// <summary>
        /// The three integer IDs default to 0 when an object is built with the parameterless
        /// constructor.
        /// </summary>
        private int _SettindValueID;
        public int SettindValueID
        {
            get { return _SettindValueID; }
            set { _SettindValueID = value; }
        }
        private int _PortalID;
        public int PortalID
        {
            get { return _PortalID; }
            set { _PortalID = value; }
        }
        private int _UserModuleID;
        public int UserModuleID
        {
            get { return _UserModuleID; }
            set { _UserModuleID = value; }
        }

        /// <summary>
        /// Leaves every string null and every ID zero, so the caller can set properties one at a
        /// time.
        /// </summary>
        public FAQsExtensionsettingInfo() { }

        /// <summary>
        /// Positional callers must pass settindValueid after allowSubject, following the parameter
        /// list.
        /// </summary>
        public FAQsExtensionsettingInfo(string emailAddress, string useSiteEmailAddress, string feedBackMode,
                                    string subject, string allowSubject, int settindValueid, int portalID, int usermoduleid)
        {
            // The setters do not depend on each other, so the order of these assignments has no
            // effect.
            this.EmailAddress = emailAddress;
            this.UseSiteEmailAddress = useSiteEmailAddress;
            this.SettindValueID = settindValueid;
            this.PortalID = portalID;
            this.FeedBackMode = feedBackMode;
            this.Subject = subject;
            this.AllowSubject = allowSubject;
            this.UserModuleID = usermoduleid;
        }
                                    
    }
}
