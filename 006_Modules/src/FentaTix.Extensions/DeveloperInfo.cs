/*
 * Holds one developer record as plain settable properties, each backed by a private field, with no
 * validation or conversion on get or set.
 */
namespace FentaTix.Extensions
{
    public class DeveloperInfo
    {
        /// <summary>
        /// Like the other int fields, this reads as 0 until it is assigned.
        /// </summary>
        int _ExtensionDeveloperID;
        public int ExtensionDeveloperID
        {
            get { return _ExtensionDeveloperID; }
            set { _ExtensionDeveloperID = value; }
        }
        /// <summary>
        /// The string fields start as null, and each getter returns exactly what was last stored.
        /// </summary>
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
        /// Kept as text rather than a bool and null until set; nothing here checks or normalizes
        /// its value.
        /// </summary>
        string _IsActive;
        public string IsActive
        {
            get { return _IsActive; }
            set { _IsActive = value; }
        }
        string _AddedBy;
        public string AddedBy
        {
            get { return _AddedBy; }
            set { _AddedBy = value; }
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
        /// <summary>
        /// Stored as given, with no format check.
        /// </summary>
        string _UserEmailAddress;
        public string UserEmailAddress
        {
            get { return _UserEmailAddress; }
            set { _UserEmailAddress = value; }
        }
    }
}
