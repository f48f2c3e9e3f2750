/*
 * Carries one category record as a mutable bag of fields: identity, display text, icon data,
 * limits kept as strings, a parent ID, owning module and portal IDs, three status flags and
 * added/updated/deleted audit stamps. An object is built either empty and then filled through
 * setters, or in one call through the full constructor, which routes each argument through its
 * property. No member reads another, so there is no shared state or required call order, and no
 * value is checked or converted.
 */
using System;

namespace FentaTix.DocumentLibrary
{
    public class CategoryInfo
    {
        #region Private Declarations
        private int _categoryID;
        private string _title;
        private string _description;
        private string _supportedExtension;
        private string _categoryIcon;
        private string _iconAlternateText;
        /// <summary>
        /// Held as a string rather than a number, so any text is stored exactly as given; code that
        /// reads it has to parse it and deal with empty or non-numeric text.
        /// </summary>
        private string _allowedDocumentSize;
        /// <summary>
        /// A plain int with no link enforced here: nothing checks that it names an existing
        /// category or differs from CategoryID, so a category can list itself as its parent.
        /// </summary>
        private int _parentID;
        private int _userModuleID;
        private int _portalID;
        private bool _isActive;
        /// <summary>
        /// The three flags are independent booleans and nothing keeps them consistent, so one
        /// object can be IsActive and IsDeleted at the same time.
        /// </summary>
        private bool _isModified;
        private bool _isDeleted;
        /// <summary>
        /// Dates that are never set keep default(DateTime), which is DateTime.MinValue rather than
        /// null, so a missing timestamp has to be detected by comparing against that value.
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
        /// Leaves every int at 0, every bool false, every string null and every date at
        /// DateTime.MinValue until setters run.
        /// </summary>
        public CategoryInfo()
        {

        }

        /// <summary>
        /// Arguments must be passed in exactly the declared order, because many neighbours are
        /// same-typed strings or ints and the compiler cannot tell them apart.
        /// </summary>
        public CategoryInfo(int categoryID,string title,string description,string supportedExtension,string categoryIcon,string iconAlternateText,string allowedDocumentSize, int parentID,
            int userModuleID,int portalID,bool isActive,bool isModified,bool isDeleted,DateTime addedOn,DateTime updatedOn,DateTime deletedOn,string addedBy,string updatedBy,string deletedBy)
        {
            CategoryID = categoryID;
            Title = title;
            Description = description;
            SupportedExtension = supportedExtension;
            CategoryIcon = categoryIcon;
            IconAlternateText = iconAlternateText;
            AllowedDocumentSize = allowedDocumentSize;
            ParentID = parentID;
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

        public int CategoryID
        {
            get { return _categoryID; }
            set { _categoryID = value; }
        }

        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public string SupportedExtension
        {
            get { return _supportedExtension; }
            set { _supportedExtension = value; }
        }

        public string CategoryIcon
        {
            get { return _categoryIcon; }
            set { _categoryIcon = value; }
        }

        public string IconAlternateText
        {
            get { return _iconAlternateText; }
            set { _iconAlternateText = value; }
        }

        public string AllowedDocumentSize
        {
            get { return _allowedDocumentSize; }
            set { _allowedDocumentSize = value; }
        }

        public int ParentID
        {
            get { return _parentID; }
            set { _parentID = value; }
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
