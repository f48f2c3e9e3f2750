/*
 * Defines plain data holders for the bug-reporting module: lookup rows (component, issue type,
 * severity, status, visibility, resolution, version), attachment rows, per-portal settings, and a
 * wide issue/comment row. Each class pairs private fields with get/set properties and offers a
 * parameterless constructor plus one that fills every property. ReportABugSqlProvider returns
 * these types from its stored-procedure calls, so the property set of each class is the shape its
 * callers receive. No class validates or transforms values; whatever is assigned is stored and
 * returned unchanged.
 */
using System;

namespace FentaTix.ReportABug
{
    /// <summary>
    /// One component-affected lookup row; GetComponentAffectedList returns a list of these for a
    /// portal. The ID and display text are kept separately so a drop-down can show the text and
    /// post back the ID.
    /// </summary>
    public class ComponentAffectedInfo
    {
        int _ComponentAffectedID;
        string _ComponentAffected;
        int _PortalID;
        /// <summary>
        /// The empty constructor leaves ComponentAffectedID and PortalID at 0 and ComponentAffected
        /// null until setters run, so a 0 ID here means "not set", not a real row.
        /// </summary>
        public ComponentAffectedInfo()
        { }
        /// <summary>
        /// The constructor assigns through the properties rather than the fields; the result is the
        /// same because the setters do nothing but store the value.
        /// </summary>
        public ComponentAffectedInfo(int componentAffectedID, string componentAffected, int portalID)
        {
            this.ComponentAffectedID = componentAffectedID;
            this.ComponentAffected = componentAffected;
            this.PortalID = portalID;
        }



        public int ComponentAffectedID
        {
            get { return _ComponentAffectedID; }
            set { _ComponentAffectedID = value; }
        }
        public string ComponentAffected
        {
            get { return _ComponentAffected; }
            set { _ComponentAffected = value; }
        }
        public int PortalID
        {
            get { return _PortalID; }
            set { _PortalID = value; }
        }

    }
    /// <summary>
    /// One attachment row for an issue, as returned by BindAttachmentsByIssueID. Besides the path
    /// it carries the issue's ID, portal and title, so a list of attachments can be shown with its
    /// issue's title without a second lookup.
    /// </summary>
    public class AttachmentInfo
    {
        int _AttachmentID;
        string _AttachmentPath;
        int _IssueID;
        int _PortalID;
        /// <summary>
        /// The issue title is repeated on every attachment row; attachments of the same issue all
        /// hold the same title.
        /// </summary>
        string _IssueTitle;

        public AttachmentInfo()
        { }
        /// <summary>
        /// Argument order is ID, path, issue ID, portal ID, title; the two ints after the path are
        /// easy to swap, and nothing checks them.
        /// </summary>
        public AttachmentInfo(int attachmentid, string Attachmentpath, int issueid, int portalID,string issueTitle)
        { 
            this.AttachmentID=attachmentid;
            this.AttachmentPath=Attachmentpath;
            this.IssueID=issueid;
            this.PortalID=portalID;
            this.IssueTitle = issueTitle;
        }
        public int AttachmentID
        {
            get { return _AttachmentID; }
            set { _AttachmentID = value; }
        }
        public string AttachmentPath
        {
            get { return _AttachmentPath; }
            set { _AttachmentPath = value; }
        }
        public int IssueID
        {
            get { return _IssueID; }
            set { _IssueID = value; }
        }
        public int PortalID
        {
            get { return _PortalID; }
            set { _PortalID = value; }
        }
        public string IssueTitle
        {
            get { return _IssueTitle; }
            set { _IssueTitle = value; }
        }


    }


    /// <summary>
    /// Per-portal module settings, loaded as a single object by GetAllRABSettings. Three of the
    /// settings are held as strings and one as a bool, so callers must compare the strings as text
    /// rather than treat them as flags.
    /// </summary>
    public class RAB_GetAllSettingsInfo
    {
        /// <summary>
        /// ShowReportedBug, EnableBugReporting and AllowBugEditing are strings; a null value (the
        /// default from the empty constructor) must be handled before any text comparison.
        /// </summary>
        string _ShowReportedBug;
        string _EnableBugReporting;
        string _AllowBugEditing;
        /// <summary>
        /// SettindValueID is the key of the settings record; the name is used as it stands by the
        /// property and the constructor parameter.
        /// </summary>
        int _SettindValueID;
        int _PortalID;
        /// <summary>
        /// IsAllowEditDelete is the one setting typed as bool; it defaults to false when not
        /// assigned.
        /// </summary>
        bool _IsAllowEditDelete;
        public RAB_GetAllSettingsInfo()
        { }
        /// <summary>
        /// Six values in the order three setting strings, settings ID, portal ID, edit/delete flag.
        /// </summary>
        public RAB_GetAllSettingsInfo(string showReportedBug, string enableBugReporting, string allowBugEditing,int settindValueid,int portalID,bool IsAllowEditDelete)
        {
            this.ShowReportedBug = showReportedBug;
            this.EnableBugReporting = enableBugReporting;
            this.AllowBugEditing = allowBugEditing;
            this.SettindValueID=settindValueid;
            this.PortalID=portalID;
            this.IsAllowEditDelete = IsAllowEditDelete;
        }

        public string ShowReportedBug
        {
            get { return _ShowReportedBug; }
            set { _ShowReportedBug = value; }
        }

        public string EnableBugReporting
        {
            get { return _EnableBugReporting; }
            set { _EnableBugReporting = value; }
        }
        public string AllowBugEditing
        {
            get { return _AllowBugEditing; }
            set { _AllowBugEditing = value; }
        }

        public int SettindValueID
        {
            get { return _SettindValueID; }
            set { _SettindValueID = value; }
        }
        public int PortalID
        {
            get { return _PortalID; }
            set { _PortalID = value; }
        }
        public bool IsAllowEditDelete
        {
            get { return _IsAllowEditDelete; }
            set { _IsAllowEditDelete = value; }
        }
    }
    /// <summary>
    /// For Severity
    /// </summary>
    public class IssueSeverityInfo
    {
        /// <summary>
        /// Severity lookup row: numeric ID, display text and owning portal, as returned by
        /// GetDropDownForSeverity.
        /// </summary>
        int _SeverityID;
        string _Severity;
        int _portalID;
        public IssueSeverityInfo()
        { }
        public IssueSeverityInfo(int severityID, string severity, int portalID)
        {
            this.SeverityID = severityID;
            this.Severity = severity;
            this.PortalID = portalID;
        }
        public int SeverityID
        {
            get { return _SeverityID; }
            set { _SeverityID = value; }
        }
        public string Severity
        {
            get { return _Severity; }
            set { _Severity = value; }
        }
        public int PortalID
        {
            get { return _portalID; }
            set { _portalID = value; }
        }
    }
    /// <summary>
    /// For Issue Type
    /// </summary>
    public class IssueTypeInfo
    {
        /// <summary>
        /// Issue-type lookup row: numeric ID, display text and owning portal, as returned by
        /// GetDropDownForIssueType.
        /// </summary>
        int _issueTypeID;
        string _issueType;
        int _portalID;
        public IssueTypeInfo()
        { }
        public IssueTypeInfo(int issueTypeID, string issueType, int portalID)
        {
            this.IssueTypeID = issueTypeID;
            this.IssueType = issueType;
            this.PortalID = portalID;
        }
        public int IssueTypeID
        {
            get { return _issueTypeID; }
            set { _issueTypeID = value; }
        }
        public string IssueType
        {
            get { return _issueType; }
            set { _issueType = value; }
        }
        public int PortalID
        {
            get { return _portalID; }
            set { _portalID = value; }
        }
    }

    /// <summary>
    /// Wide row shape shared by issue lists, single-issue details and comment rows in
    /// ReportABugSqlProvider. For each lookup it holds both the display text (IssueType, Priority,
    /// Severity, and so on) and its numeric ID, so one object can feed both a read-only view and an
    /// edit form. The comment fields are carried on the same type, so rows for issues and rows for
    /// comments use the same class.
    /// </summary>
    public class GetIssuesInfo
    {
        /// <summary>
        /// Display-text fields; each has a matching ID field below except ReportedBy, Description,
        /// IssueTitle and Comment.
        /// </summary>
        int _IssueID;
        string _IssueType;
        string _IssueTitle;
        string _ComponentAffected;
        string _Description;
        string _Priority;
        string _Severity;
       string _ReportedBy;
        string _VersionReportedIn;
        string _Resolution;
        string _Visibility;
        //IDs
        string _ComponentAffectedID;
        int _IssueTypeID;
        int _PriorityID;
        int _SeverityID;
        int _VersionReportedInID;
        int _VisibilityID;
        int _PortalID;
        int _ResolutionID;
        /// <summary>
        /// A single attachment path and its ID; an issue's full attachment list comes from
        /// AttachmentInfo rows instead.
        /// </summary>
        string _AttachmentPath;
        int _AttachmentPathID;
        /// <summary>
        /// Comment, AddedBy, AddedOn and IssueCommentID describe one comment; they are the fields a
        /// comment row from BindCommentsByIssueID or CommentsDetailsByIssueCommentID fills.
        /// </summary>
        string _Comment;
        string _AddedBy;
        /// <summary>
        /// AddedOn is a DateTime, so when not set it holds DateTime.MinValue rather than null.
        /// </summary>
        DateTime _AddedOn;
        int _IssueCommentID;
        int _StatusID;
        string _Status;
        /// <summary>
        /// Per-row flag for whether edit and delete are allowed; defaults to false.
        /// </summary>
        bool _IsAllowEditDelete;
        /// <summary>
        /// Every int field starts at 0, every string at null, the bool at false and AddedOn at
        /// DateTime.MinValue.
        /// </summary>
        public GetIssuesInfo()
        { }
        /// <summary>
        /// 28 positional parameters; the order does not follow the field order, e.g. resolutionid
        /// is the 15th argument, ahead of versionreportedinid (16th) and the string
        /// componentaffectedid (17th), and issuecommentid (25th) comes before statusID and status.
        /// Callers passing arguments by position must follow this list.
        /// </summary>
        public GetIssuesInfo(
            int issueid
        , string issuetype
        , string issuetitle
        , string componentaffected
        , string description
        , string priority
        , string severity
        , string reportedby
        , string versionReportedIn
        , string resolution
        , string visibility
        , int issuetypeid
        , int priorityid
        , int severityid
        , int resolutionid
        , int versionreportedinid
        , string componentaffectedid
        , int visibilityid
        , int portalid
        ,string attachmentpath
        ,int attachmentpathid
        ,string comment
        , string addedBy
        , DateTime addedOn
        , int issuecommentid,
        int statusID, string status,bool isAllowEditDelete
            )
        { 
            // Assignments run in a different order from the parameters; since each setter only
            // stores its value, the order has no effect on the result.
            this.IssueID=issueid;
            this.IssueType=issuetype;
            this.IssueTitle=issuetitle;
            this.ComponentAffected=componentaffected;
            this.Description=description;
            this.Priority=priority;
            this.Severity=severity;
            this.ReportedBy=reportedby;
            this.VersionReportedIn=versionReportedIn;
            this.ComponentAffectedID =componentaffectedid;
            this.Resolution=resolution;
            this.Visibility=visibility;
            this.IssueTypeID=issuetypeid;
            this.PriorityID=priorityid;
            this.SeverityID=severityid;
            this.VersionReportedInID=versionreportedinid;
            this.VisibilityID =visibilityid;
            this.PortalID=portalid;
            this.ResolutionID=resolutionid;
            this.AttachmentPath = attachmentpath;
            this.AttachmentPathID=attachmentpathid;
            this.Comment=comment;
            this.AddedBy = addedBy;
            this.AddedOn = addedOn;
            this.StatusID = statusID;
            this.Status = status;
            this.IssueCommentID = issuecommentid;
            this.IsAllowEditDelete = isAllowEditDelete;
        }
        public int IssueID
        {
            get { return _IssueID; }
            set { _IssueID = value; }
        }
        public int IssueCommentID
        {
            get { return _IssueCommentID; }
            set { _IssueCommentID = value; }
        }
        public string IssueType
        {
            get { return _IssueType; }
            set { _IssueType = value; }
        }
        public string IssueTitle
        {
            get { return _IssueTitle; }
            set { _IssueTitle = value; }
        }
        public string ComponentAffected
        {
            get { return _ComponentAffected; }
            set { _ComponentAffected = value; }
        }
        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }
        public string Priority
        {
            get { return _Priority; }
            set { _Priority = value; }
        }
        public string Severity
        {
            get { return _Severity; }
            set { _Severity = value; }
        }
        public string ReportedBy
        {
            get { return _ReportedBy; }
            set { _ReportedBy = value; }
        }
        /// <summary>
        /// ComponentAffectedID is typed string, unlike every other ID here, so it cannot be
        /// compared numerically without parsing.
        /// </summary>
        public string ComponentAffectedID
        {
            get { return _ComponentAffectedID; }
            set { _ComponentAffectedID = value; }
        }
        public string VersionReportedIn
        {
            get { return _VersionReportedIn; }
            set { _VersionReportedIn = value; }
        }
        public string Resolution
        {
            get { return _Resolution; }
            set { _Resolution = value; }
        }
        public string Visibility 
        {
            get { return _Visibility; }
            set { _Visibility = value; }
        }
        public int IssueTypeID
        {
            get { return _IssueTypeID; }
            set { _IssueTypeID = value; }
        }
        public int PriorityID
        {
            get { return _PriorityID; }
            set { _PriorityID = value; }
        }
        public int ResolutionID
        {
            get { return _ResolutionID; }
            set { _ResolutionID = value; }
        }
    
        public int SeverityID
        {
            get { return _SeverityID; }
            set { _SeverityID = value; }
        }
        public int VersionReportedInID
        {
            get { return _VersionReportedInID; }
            set { _VersionReportedInID = value; }
        }
        public int VisibilityID
        {
            get { return _VisibilityID; }
            set { _VisibilityID = value; }
        }
        public int PortalID
        {
            get { return _PortalID; }
            set { _PortalID = value; }
        }
        public string AttachmentPath
        {
            get { return _AttachmentPath; }
            set { _AttachmentPath = value; }
        }
        public int AttachmentPathID
        {
            get { return _AttachmentPathID; }
            set { _AttachmentPathID = value; }
        }
        public string Comment
        {
            get { return  _Comment; }
            set { _Comment = value; }
        }
        public string AddedBy
        {
            get { return _AddedBy; }
            set { _AddedBy = value; }
        }
        public DateTime AddedOn
        {
            get { return _AddedOn; }
            set { _AddedOn = value; }
        }
        public int StatusID
        {
            get { return _StatusID; }
            set { _StatusID = value; }
        }
        public string Status
        {
            get { return _Status; }
            set { _Status = value; }
        }
        public bool IsAllowEditDelete
        {
            get { return _IsAllowEditDelete; }
            set { _IsAllowEditDelete = value; }
        }
    }
    /// <summary>
    /// Status lookup row with ID and text only; it has no PortalID, even though
    /// GetDropDownForStatus passes a portal ID to its query.
    /// </summary>
    public class StatusIssueInfo
    {
        int _StatusID;
        string _Status;
        public StatusIssueInfo()
        { }
        public StatusIssueInfo(int statusID, string status)
        {
            this.StatusID = statusID;
            this.Status = status;
        }
        public int StatusID
        {
            get { return _StatusID; }
            set { _StatusID = value; }
        }
        public string Status 
        {
            get { return _Status; }
            set { _Status = value; }
        }
    }
   
    /// <summary>
    /// Visibility lookup row; both GetDropDownForVisibility and GetDropDownForCommentVisibility
    /// return lists of this type.
    /// </summary>
    public class IssueVisibilityInfo
    {
        int _VisibilityID;
        string _Visibility;
        int _PortalID;
        public IssueVisibilityInfo()
        { }
        public IssueVisibilityInfo(int visibilityID, string visibility, int portalID)
        {
            this.VisibilityID = visibilityID;
            this.Visibility = visibility;
            this.PortalID = portalID;
        }
        public int VisibilityID
        {
            get { return _VisibilityID; }
            set { _VisibilityID = value; }
        }
        public string Visibility
        {
            get { return _Visibility; }
            set { _Visibility = value; }
        }
        public int PortalID
        {
            get { return _PortalID; }
            set { _PortalID = value; }
        }
    }

    /// <summary>
    /// Resolution lookup row with ID and text only, no portal field.
    /// </summary>
    public class ResolutionIssueInfo
    {
        int _ResolutionID;
        string _Resolution;
        public ResolutionIssueInfo()
        { }
        public ResolutionIssueInfo(int resolutionID, string resolution)
        {
            this.ResolutionID = resolutionID;
            this.Resolution = resolution;
        }
        public int ResolutionID
        {
            get { return _ResolutionID; }
            set { _ResolutionID = value; }
        }
        public string Resolution
        {
            get { return _Resolution; }
            set { _Resolution = value; }
        }
    }
    
    /// <summary>
    /// Version-reported-in lookup row: ID, display text and owning portal, returned by
    /// GetDropDownForVersionReported.
    /// </summary>
    public class VersionReportedInfo
    {
        int _VersionReportedInID;
        string _VersionReportedIn;
        int _PortalID;
        public VersionReportedInfo()
        { }
        public VersionReportedInfo(int versionReportedInID, string versionReportedIn,int portalID)
        {
            this.VersionReportedInID = versionReportedInID;
            this.VersionReportedIn = versionReportedIn;
            this.PortalID = portalID;
        }
        public int VersionReportedInID
        {
            get { return _VersionReportedInID; }
            set { _VersionReportedInID = value; }
        }
        public string VersionReportedIn
        {
            get { return _VersionReportedIn; }
            set { _VersionReportedIn = value; }
        }
        public int PortalID
        {
            get { return _PortalID; }
            set { _PortalID = value; }
        }
    }

    /// <summary>
    /// Bundles a comment's visibility with the issue, portal, comment text and attachment path; its
    /// fields match several of InsertAddUpdateComment's parameters, though it holds no comment ID
    /// or user name.
    /// </summary>
    public class CommentVisibilityInfo
    {
        int _VisibilityID;
        string _Visibility;
        int _PortalID;
        int _IssueID;
        string _Comment;
        string _AttachmentPath;
        public CommentVisibilityInfo()
        { }
        /// <summary>
        /// Six values in the order visibility ID, visibility text, portal ID, issue ID, comment,
        /// attachment path.
        /// </summary>
        public CommentVisibilityInfo(int visibilityID, string visibility, int portalID,int issueid,string comment,string attachmentpath)
        {
            this.VisibilityID = visibilityID;
            this.Visibility = visibility;
            this.PortalID = portalID;
            this.IssueID = issueid;
            this.Comment = comment;
            this.AttachmentPath = attachmentpath;
        }
        public int VisibilityID
        {
            get { return _VisibilityID; }
            set { _VisibilityID = value; }
        }
        public string Visibility
        {
            get { return _Visibility; }
            set { _Visibility = value; }
        }
        public int PortalID
        {
            get { return _PortalID; }
            set { _PortalID = value; }
        }
        public int IssueID
        {
            get { return _IssueID; }
            set { _IssueID = value; }
        }
        public string Comment
        {
            get { return _Comment; }
            set { _Comment = value; }
        }
        public string AttachmentPath
        {
            get { return _AttachmentPath; }
            set { _AttachmentPath = value; }
        }

    }
}
