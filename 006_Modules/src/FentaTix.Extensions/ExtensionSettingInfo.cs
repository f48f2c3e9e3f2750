/*
 * Holds one setting as a key/value pair, together with an active flag, the user who added it, and
 * the portal and user module it applies to. Every property maps straight onto its field.
 */
namespace FentaTix.Extensions
{
    public class ExtensionSettingInfo
    {
        string _SettingKey;
        public string SettingKey
        {
            get { return _SettingKey; }
            set { _SettingKey = value; }
        }
        /// <summary>
        /// The value is held as text and is never parsed here, whatever kind of setting the key
        /// names.
        /// </summary>
        string _SettingValue;
        public string SettingValue
        {
            get { return _SettingValue; }
            set { _SettingValue = value; }
        }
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
