/*
 * Holds one extension's record as a set of mutable properties. Each property is a plain get and
 * set over its own private field, with no checks, conversions or change events, so a read returns
 * exactly the last value stored. A new instance starts with defaults: zero for every int, false
 * for every flag, null for every string and both lists, and DateTime.MinValue for AddedOn. Nothing
 * in the class links one member to another, so whoever fills an instance must keep related members
 * consistent.
 */
using System;
using System.Collections.Generic;

namespace FentaTix.Extensions
{
    /// <summary>
    /// The class has only the implicit parameterless constructor. Callers create it empty and set
    /// just the members they need; anything they leave unset keeps its type's default.
    /// </summary>
    public class Extensions
    {
        int _ExtensionID;
        public int ExtensionID
        {
            get { return _ExtensionID; }
            set { _ExtensionID = value; }
        }
        string _Name;
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        /// <summary>
        /// Description, Installation, FAQ and ChangeLog hold text exactly as set. Nothing here
        /// trims, encodes or length-checks them.
        /// </summary>
        string _Description;
        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }
        string _Installation;
        public string Installation
        {
            get { return _Installation; }
            set { _Installation = value; }
        }
        string _FAQ;
        public string FAQ
        {
            get { return _FAQ; }
            set { _FAQ = value; }
        }
        string _ChangeLog;
        public string ChangeLog
        {
            get { return _ChangeLog; }
            set { _ChangeLog = value; }
        }
        /// <summary>
        /// Version is a free string and is never parsed. If it is compared as text, "10" sorts
        /// before "9".
        /// </summary>
        string _Version;
        public string Version
        {
            get { return _Version; }
            set { _Version = value; }
        }
        string _License;
        public string License
        {
            get { return _License; }
            set { _License = value; }
        }
        string _Type;
        public string Type
        {
            get { return _Type; }
            set { _Type = value; }
        }
        string _ExtensionName;
        public string ExtensionName
        {
            get { return _ExtensionName; }
            set { _ExtensionName = value; }
        }
        /// <summary>
        /// HomePageUrl and the other Url properties below are plain strings. Nothing validates or
        /// normalises them, so an empty or relative value is kept as given.
        /// </summary>
        string _HomePageUrl;
        public string HomePageUrl
        {
            get { return _HomePageUrl; }
            set { _HomePageUrl = value; }
        }
        string _DownloadUrl;
        public string DownloadUrl
        {
            get { return _DownloadUrl; }
            set { _DownloadUrl = value; }
        }
        string _DemoUrl;
        public string DemoUrl
        {
            get { return _DemoUrl; }
            set { _DemoUrl = value; }
        }
        string _DocumentationUrl;
        public string DocumentationUrl
        {
            get { return _DocumentationUrl; }
            set { _DocumentationUrl = value; }
        }
        string _LicensePageUrl;
        public string LicensePageUrl
        {
            get { return _LicensePageUrl; }
            set { _LicensePageUrl = value; }
        }
        string _SupportForumUrl;
        public string SupportForumUrl
        {
            get { return _SupportForumUrl; }
            set { _SupportForumUrl = value; }
        }
        string _ExtensionPath;
        public string ExtensionPath
        {
            get { return _ExtensionPath; }
            set { _ExtensionPath = value; }
        }
        string _ExtensionCompatibility;
        public string ExtensionCompatibility
        {
            get { return _ExtensionCompatibility; }
            set { _ExtensionCompatibility = value; }
        }
        string _ExtensionIncludes;
        public string ExtensionIncludes
        {
            get { return _ExtensionIncludes; }
            set { _ExtensionIncludes = value; }
        }
        /// <summary>
        /// The ID and ExtensionCategory are stored separately. Setting one neither looks up nor
        /// changes the other.
        /// </summary>
        int _ExtensionCategoryID;
        public int ExtensionCategoryID
        {
            get { return _ExtensionCategoryID; }
            set { _ExtensionCategoryID = value; }
        }
        string _ExtensionCategory;
        public string ExtensionCategory
        {
            get { return _ExtensionCategory; }
            set { _ExtensionCategory = value; }
        }
        bool _IsApproved;
        public bool IsApproved
        {
            get { return _IsApproved; }
            set { _IsApproved = value; }
        }
        /// <summary>
        /// Because bools default to false, a new instance is inactive, disallows comments and has
        /// reviews closed until these are set.
        /// </summary>
        bool _IsActive;
        public bool IsActive
        {
            get { return _IsActive; }
            set { _IsActive = value; }
        }
        bool _AllowComment;
        public bool AllowComment
        {
            get { return _AllowComment; }
            set { _AllowComment = value; }
        }
        bool _IsReviewOpen;
        public bool IsReviewOpen
        {
            get { return _IsReviewOpen; }
            set { _IsReviewOpen = value; }
        }
        string _AddedBy;
        public string AddedBy
        {
            get { return _AddedBy; }
            set { _AddedBy = value; }
        }
        /// <summary>
        /// Left unset, AddedOn is DateTime.MinValue rather than the time of creation.
        /// </summary>
        DateTime _AddedOn;
        public DateTime AddedOn
        {
            get { return _AddedOn; }
            set { _AddedOn = value; }
        }
        int _PortalID;
        public int PortalID
        {
            get { return _PortalID; }
            set { _PortalID = value; }
        }
        int _UserModuleID;
        public int UserModuleID
        {
            get { return _UserModuleID; }
            set { _UserModuleID = value; }
        }
        string _DeveloperName;
        public string DeveloperName
        {
            get { return _DeveloperName; }
            set { _DeveloperName = value; }
        }
        string _PrimaryContact;
        public string PrimaryContact
        {
            get { return _PrimaryContact; }
            set { _PrimaryContact = value; }
        }
        string _SecondaryContact;
        public string SecondaryContact
        {
            get { return _SecondaryContact; }
            set { _SecondaryContact = value; }
        }
        /// <summary>
        /// Both lists are null on a new instance, so enumerating LISTExtensionTags or
        /// LISTExtensionImages before one is assigned throws NullReferenceException. The getter
        /// returns the stored list itself, so adding to it changes this object's list.
        /// </summary>
        List<ExtensionTags> _LISTExtensionTags;
        public List<ExtensionTags> LISTExtensionTags
        {
            get { return _LISTExtensionTags; }
            set { _LISTExtensionTags = value; }
        }
        List<ExtensionImage> _LISTExtensionImages;
        public List<ExtensionImage> LISTExtensionImages
        {
            get { return _LISTExtensionImages; }
            set { _LISTExtensionImages = value; }
        }
        /// <summary>
        /// Thumbnail and ImageName are kept apart from LISTExtensionImages and are not taken from
        /// it.
        /// </summary>
        string _Thumbnail;
        public string Thumbnail
        {
            get { return _Thumbnail; }
            set { _Thumbnail = value; }
        }
        string _ImageName;
        public string ImageName
        {
            get { return _ImageName; }
            set { _ImageName = value; }
        }
        /// <summary>
        /// Rating accepts any int, since no range is enforced here.
        /// </summary>
        int _Rating;
        public int Rating
        {
            get { return _Rating; }
            set { _Rating = value; }
        }
        /// <summary>
        /// ReviewCount, PendingReview and DownloadCount are stored values. None of them is counted
        /// from another member.
        /// </summary>
        int _ReviewCount;
        public int ReviewCount
        {
            get { return _ReviewCount; }
            set { _ReviewCount = value; }
        }
        int _PendingReview;
        public int PendingReview
        {
            get { return _PendingReview; }
            set { _PendingReview = value; }
        }
        int _DownloadCount;
        public int DownloadCount
        {
            get { return _DownloadCount; }
            set { _DownloadCount = value; }
        }
        int _ExtensionApproved;
        public int ExtensionApproved
        {
            get { return _ExtensionApproved; }
            set { _ExtensionApproved = value; }
        }
        int _ExtensionPending;
        public int ExtensionPending
        {
            get { return _ExtensionPending; }
            set { _ExtensionPending = value; }
        }
        /// <summary>
        /// TotalExtension is stored, not computed. It need not equal ExtensionApproved plus
        /// ExtensionPending unless the caller sets it so.
        /// </summary>
        int _TotalExtension;
        public int TotalExtension
        {
            get { return _TotalExtension; }
            set { _TotalExtension = value; }
        }
        /// <summary>
        /// Approved is a string independent of IsApproved. Changing either one leaves the other as
        /// it was.
        /// </summary>
        string _Approved;
        public string Approved
        {
            get { return _Approved; }
            set { _Approved = value; }
        }
        /// <summary>
        /// Index is whatever the caller assigns. It is not kept in step with the object's position
        /// in any list.
        /// </summary>
        int _Index;
        public int Index
        {
            get { return _Index; }
            set { _Index = value; }
        }
    }
}
