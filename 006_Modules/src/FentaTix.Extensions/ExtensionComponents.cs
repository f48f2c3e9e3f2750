/*
 * Carries one extension component's data: its id, name, description, image path, active flag, the
 * user who added it, and the portal and user module it belongs to. Each property reads and writes
 * its backing field directly, with no validation.
 */
namespace FentaTix.Extensions
{
    public class ExtensionComponents
    {
        int _ExtensionComponentID;
        public int ExtensionComponentID
        {
            get { return _ExtensionComponentID; }
            set { _ExtensionComponentID = value; }
        }
        string _Name;
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        string _Description;
        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }
        string _ImagePath;
        public string ImagePath
        {
            get { return _ImagePath; }
            set { _ImagePath = value; }
        }
        /// <summary>
        /// A new instance starts with IsActive false, so a component stays inactive until a caller
        /// sets it.
        /// </summary>
        bool _IsActive;
        public bool IsActive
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
    }
}
