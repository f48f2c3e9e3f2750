/*
 * Looks up per-portal package settings through stored procedures on a LINQ to SQL data context,
 * for use by a user control. GetTabStatus reports whether a named setting is active for a portal
 * and, as a side effect, records which portal and setting ID apply in PortalID and
 * FentaTixPackageSettingID. The other two methods return a setting's ID by name, or how many key
 * values a setting has. Each method passes exceptions to ProcessException and then returns its
 * default result (false or 0).
 */
namespace FentaTix.ExtensionsManagement
{
    using FentaTix.Web;
    using System;
    using System.Data.Linq;
    using System.Linq;
    using System.Web;

    public class FentaTixPackageClass : BaseUserControl
    {
         /// <summary>
         /// One data context per control instance, shared by all three methods.
         /// </summary>
         private ExtensionsManagementDataContext dbPackage = new ExtensionsManagementDataContext(SystemSetting.FentaTixConnectionString);
        /// <summary>
        /// These nullable fields receive the stored procedures' ref output parameters.
        /// </summary>
        private int? _settingCount = 0;
        private int? _settingValueCount = 0;
        private int? _SettingID = 0;
        private int _packageID = 0;
        private int _portalID = 0;
        private int _fentaTixPackageSettingID = 0;

        public int PackageID
        {
            get { return _packageID; }
            set { _packageID = value; }
        }

        public int PortalID
        {
            get { return _portalID; }
            set { _portalID = value; }
        }

        public int FentaTixPackageSettingID
        {
            get { return _fentaTixPackageSettingID; }
            set { _fentaTixPackageSettingID = value; }
        }


        public bool GetTabStatus(int portalID, string tabName)
        {
            bool boolBit = false;
            int portalIDS = 0;
            try
            {
                // If the portal has no setting with this name, portalIDS stays 0, so the lookup
                // below reads the portal 0 rows instead (e.g. portal 5 with no own row uses portal
                // 0's).
                this.dbPackage.sp_FentaTixPackageSettingCountGetbyPortalID(portalID, ref this._settingCount, tabName);
                if (_settingCount > 0)
                {
                    portalIDS = portalID;
                }
                this.PortalID = portalIDS;

                int FentaTixPackageSettingID = 0;
                var spResult = dbPackage.sp_FentaTixPackageSettingGetByKey(portalIDS, tabName);
                // With several rows, the last one's ID is kept, and the result is true if any row
                // is active.
                foreach (var result in spResult)
                {
                    FentaTixPackageSettingID = result.FentaTixPackageSettingID;
                    this.FentaTixPackageSettingID = FentaTixPackageSettingID;
                    if (result.IsActive == true)
                    {
                        // This count uses the requested portalID, not portalIDS, so PortalID is
                        // set back to the caller's portal when value rows exist there.
                        this.dbPackage.sp_FentaTixPackageSettingValueCountGetbyPortalID(portalID, FentaTixPackageSettingID, ref this._settingValueCount, ref this._SettingID);
                        if (_settingValueCount > 0)
                        {
                            this.PortalID = portalID;
                        }
                        else
                        {
                            // A null _SettingID makes this cast throw, so the method returns false
                            // unless an earlier row already set true.
                            this.FentaTixPackageSettingID = (int)this._SettingID;
                        }
                        boolBit = true;
                    }
                }
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }

            return boolBit;
        }

        /// <summary>
        /// Retrieves PackageSetting ID by its name
        /// </summary>
        /// <param name="name">Name of the PackageSetting</param>
        public int GetPackageSettingIDbyName(int portalID, string name)
        {
            int packageSettingID = 0;
            try
            {
                // The procedure runs twice, once to count and once to read. The last row's ID
                // wins, and 0 means no match or an error.
                int count = this.dbPackage.sp_FentaTixPackageSettingGetByKey(portalID, name).Count();
                if (count > 0)
                {
                    var spResult = this.dbPackage.sp_FentaTixPackageSettingGetByKey(portalID, name);
                    foreach (var result in spResult)
                    {
                        packageSettingID = result.FentaTixPackageSettingID;
                    }
                }
            }
            catch (Exception ex)
            {
                base.ProcessException(ex);
            }
            return packageSettingID;
        }

        public int GetPackageSettingValuesByID(int portalID, int packageSettingID)
        {
            int count = 0;
            try
            {
                // Returns 0 both when there are no rows and when the call fails.
                count = this.dbPackage.sp_FentaTixPackageGetSettingKeyValueBySettingID(portalID, packageSettingID).Count();
            }
            catch (Exception ex)
            {
                base.ProcessException(ex);
            }
            return count;
        }

    }
}
