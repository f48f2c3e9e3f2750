/*
 * Holds a role name together with a user name; both start as null and are read and written as
 * given, with no checks.
 */
namespace FentaTix.DocumentLibrary
{
    public class DocumentLibraryRoleInfo
    {
        #region Private Declarations
        private string _roleName;
        private string _userName;
        #endregion

        #region GetterSetter
        public string RoleName
        {
            get { return _roleName; }
            set { _roleName = value; }
        }

        public string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }
        #endregion
    }
}
