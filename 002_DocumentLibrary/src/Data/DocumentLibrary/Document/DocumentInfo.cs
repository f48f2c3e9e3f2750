/*
 * Carries one document record as a mutable bag of fields: name, extension, size, description and
 * path, two display switches, a display order and a version, owning module and portal IDs, three
 * status flags, and added/updated/deleted audit stamps. Instances come either from the empty
 * constructor plus setters or from the 21-argument constructor, which assigns each argument
 * through its property. Members never read one another, so there is no shared state or call order,
 * and no value is validated, trimmed or converted.
 */
using System;

namespace FentaTix.DocumentLibrary
{
    public class DocumentInfo
    {
         #region Private Declarations
        private int _documentID;
        private string _name;
        private string _extension;
        /// <summary>
        /// Size is text, not a number, so comparing or summing sizes needs parsing first; for
        /// example, "900" sorts after "1000" when compared as strings.
        /// </summary>
        private string _size;
        private string _description;
        private string _documentPath;
        private bool _isTrackUserInfo;
        private bool _isOpenInNewWindow;
        /// <summary>
        /// A plain int with no uniqueness or range rule here; two documents can share the same
        /// value, and 0 is what the empty constructor leaves.
        /// </summary>
        private int _displayOrder;
        /// <summary>
        /// Version is free text, so "10" and "9" compare as strings unless a caller parses them.
        /// </summary>
        private string _version;
        private int _userModuleID;
        private int _portalID;
        /// <summary>
        /// IsActive, IsModified and IsDeleted are set separately and never cross-checked, so any
        /// combination of the three can be stored.
        /// </summary>
        private bool _isActive;
        private bool _isModified;
        private bool _isDeleted;
        /// <summary>
        /// Dates that are never set stay at DateTime.MinValue, since DateTime is a value type and
        /// cannot be null here.
        /// </summary>
        private DateTime _addedOn;
        private DateTime _updatedOn;
        private DateTime _deletedOn;
        private string _addedBy;
        private string _updatedBy;
        private string _deletedBy;
        #endregion

        #region GetterSetter
        /// <summary>
        /// Produces an empty record: ints 0, bools false, strings null and dates DateTime.MinValue.
        /// </summary>
        public DocumentInfo() { }

        /// <summary>
        /// Several neighbouring parameters share a type, such as name, extension, size, description
        /// and documentPath, so swapped arguments still compile; pass them in the declared order.
        /// </summary>
        public DocumentInfo(int documentID,string name,string extension,string size,string description,string documentPath   ,bool isTrackUserInfo,bool isOpenInNewWindow,int displayOrder,string version,int userModuleID,
            int portalID,bool isActive,bool isModified,bool isDeleted,DateTime addedOn,DateTime updatedOn,DateTime deletedOn,string addedBy,string updatedBy,string deletedBy)
        {
            DocumentID = documentID;
            Name = name;
            Extension = extension;
            Size = size;
            Description = description;
            DocumentPath = documentPath;
            IsTrackUserInfo = isTrackUserInfo;
            IsOpenInNewWindow = isOpenInNewWindow;
            DisplayOrder = displayOrder;
            Version = version;
            UserModuleID = userModuleID;
            PortalID = portalID;
            IsActive = isActive;
            IsModified = isModified;
            IsDeleted = isDeleted;
            AddedOn = addedOn;
            UpdatedOn = updatedOn;
            DeletedOn = deletedOn;
            AddedBy = addedBy;
            UpdatedBy = updatedBy;
            DeletedBy = deletedBy;
        }

        public int DocumentID
        {
            get { return _documentID; }
            set { _documentID = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Extension
        {
            get { return _extension; }
            set { _extension = value; }
        }

        public string Size
        {
            get { return _size; }
            set { _size = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public string DocumentPath
        {
            get { return _documentPath; }
            set { _documentPath = value; }
        }

        public bool IsTrackUserInfo
        {
            get { return _isTrackUserInfo; }
            set { _isTrackUserInfo = value; }
        }

        public bool IsOpenInNewWindow
        {
            get { return _isOpenInNewWindow; }
            set { _isOpenInNewWindow = value; }
        }

        public int DisplayOrder
        {
            get { return _displayOrder; }
            set { _displayOrder = value; }
        }

        public string Version
        {
            get { return _version; }
            set { _version = value; }
        }

        public int UserModuleID
        {
            get { return _userModuleID; }
            set { _userModuleID = value; }
        }

        public int PortalID
        {
            get { return _portalID; }
            set { _portalID = value; }
        }

        public bool IsActive
        {
            get { return _isActive; }
            set { _isActive = value; }
        }

        public bool IsModified
        {
            get { return _isModified; }
            set { _isModified = value; }
        }

        public bool IsDeleted
        {
            get { return _isDeleted; }
            set { _isDeleted = value; }
        }

        public DateTime AddedOn
        {
            get { return _addedOn; }
            set { _addedOn = value; }
        }

        public DateTime UpdatedOn
        {
            get { return _updatedOn; }
            set { _updatedOn = value; }
        }

        public DateTime DeletedOn
        {
            get { return _deletedOn; }
            set { _deletedOn = value; }
        }

        public string AddedBy
        {
            get { return _addedBy; }
            set { _addedBy = value; }
        }

        public string UpdatedBy
        {
            get { return _updatedBy; }
            set { _updatedBy = value; }
        }

        public string DeletedBy
        {
            get { return _deletedBy; }
            set { _deletedBy = value; }
        }

        #endregion
    }
}
