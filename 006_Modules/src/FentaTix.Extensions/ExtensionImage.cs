/*
 * Carries one image record's values (ID, name, path, thumbnail flag, who added it, portal ID and
 * user-module ID) in private fields behind plain get/set properties that store and return values
 * unchanged, with no checks or other logic beyond what it inherits from Extensions.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using FentaTix;
using FentaTix.FentaTixClass;
using FentaTix.Web;
using FentaTix.Web.Utilities;
using System.Data.Common;

namespace FentaTix.Extensions
{
    public class ExtensionImage : Extensions
    {

        #region "Field"
        /// <summary>
        /// The int fields start at 0 and the string fields at null until a setter assigns them, so
        /// a new object holds no usable IDs or names.
        /// </summary>
        private int extensionImageID;
        private string imageName;
        private string imagePath;
        /// <summary>
        /// This starts as false, so an image counts as a thumbnail only once IsThumbNail is set to
        /// true.
        /// </summary>
        private bool isThumbNail;
        private string addedBy;
        private int portalID;
        private int userModuleID;
        #endregion

        #region Properties
        public int ExtensionImageID
        {
            get { return extensionImageID; }
            set { extensionImageID = value; }
        }
        public string ImageName
        {
            get { return imageName; }
            set { imageName = value; }
        }
        public string ImagePath
        {
            get { return imagePath; }
            set { imagePath = value; }
        }
        public bool IsThumbNail
        {
            get { return isThumbNail; }
            set { isThumbNail = value; }
        }
        public string AddedBy
        {
            get { return addedBy; }
            set { addedBy = value; }
        }
        public int PortalID
        {
            get { return portalID; }
            set { portalID = value; }
        }
        public int UserModuleID
        {
            get { return userModuleID; }
            set { userModuleID = value; }
        }
        #endregion
    }
}
