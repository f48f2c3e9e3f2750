/*
 * Holds one key/value setting scoped by a user-module ID and a portal ID, plus its own setting ID,
 * with both the key and the value kept as strings. It is filled either through the empty
 * constructor and setters or through the five-argument constructor, and nothing checks for
 * duplicate keys or converts the value.
 */
namespace FentaTix.DocumentLibrary
{
    public class DocumentLibrarySettingInfo
    {
          #region Private Declarations
        private int _settingID;
        private int _userModuleID;
        private int _portalID;
        private string _settingKey;
        private string _settingValue;
        #endregion

        #region GetterSetter

        public DocumentLibrarySettingInfo(){}

        /// <summary>
        /// SettingValue is stored as the given text, so callers convert it to numbers or flags
        /// themselves and must handle null.
        /// </summary>
        public  DocumentLibrarySettingInfo(int settingID,int userModuleID,int portalID,string settingKey,string settingValue)
        {
            SettingID = settingID;
            UserModuleID = userModuleID;
            PortalID = portalID;
            SettingKey = settingKey;
            SettingValue = settingValue;
        }

        public int SettingID
        {
            get { return _settingID; }
            set { _settingID = value; }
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

        public string SettingKey
        {
            get { return _settingKey; }
            set { _settingKey = value; }
        }

        public string SettingValue
        {
            get { return _settingValue; }
            set { _settingValue = value; }
        }
        #endregion
    }
}
