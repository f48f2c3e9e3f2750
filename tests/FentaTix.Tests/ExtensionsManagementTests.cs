/*
 * Tests FentaTixPackageClass against the package setting tables, which the helpers fill with raw
 * SQL. A setting row gives a name an active flag per portal, and value rows under it are stored
 * per portal. GetTabStatus is expected to find a portal's own setting or fall back to portal 0's,
 * and to leave the PortalID and setting ID it used on the instance. Each test clears its own
 * setting names first.
 */
using FentaTix.ExtensionsManagement;
using Xunit;

namespace FentaTix.Tests
{
    /// <summary>
    /// Extensions management (007) through FentaTixPackageClass. Each test keeps to its own portals
    /// (71xx) and its own setting names (also in portal 0, the defaults), and clears them first.
    /// </summary>
    public class ExtensionsManagementTests
    {
        /// <summary>
        /// Deletes in three steps: values linked to settings of this name (portal 0 included), then
        /// stray values with this key in portals 7100-7199, then the settings themselves. The
        /// joined delete comes first because it needs the setting rows to still exist.
        /// </summary>
        private static void Clear(string name)
        {
            Database.Query("DELETE v FROM FentaTixPackageSettingValue v JOIN FentaTixPackageSetting s ON s.FentaTixPackageSettingID = v.FentaTixPackageSettingID WHERE s.SettingName = '" +
                name + "'; DELETE FROM FentaTixPackageSettingValue WHERE PortalID BETWEEN 7100 AND 7199 AND SettingKey = '" + name + "'; DELETE FROM FentaTixPackageSetting WHERE SettingName = '" + name + "';");
        }

        private static int AddSetting(int portalId, string name, bool isActive)
        {
            // Inserts the setting and returns its new ID through LAST_INSERT_ID in the same batch.
            return Database.Int("INSERT INTO FentaTixPackageSetting (PortalID, SettingName, IsActive) VALUES (" + portalId + ", '" + name + "', " +
                (isActive ? 1 : 0) + "); SELECT LAST_INSERT_ID();");
        }

        private static void AddValue(int settingId, int portalId, string key)
        {
            Database.Query("INSERT INTO FentaTixPackageSettingValue (FentaTixPackageSettingID, PortalID, SettingKey, SettingValue) VALUES (" +
                settingId + ", " + portalId + ", '" + key + "', 'v');");
        }

        [Fact]
        public void AnActiveTabOfThePortalIsShownWithThePortalsOwnSetting()
        {
            Clear("EmOwn");
            int id = AddSetting(7101, "EmOwn", true);
            AddValue(id, 7101, "EmOwn");

            FentaTixPackageClass package = new FentaTixPackageClass();

            // GetTabStatus also sets PortalID and FentaTixPackageSettingID on the instance, so
            // those are only meaningful after the call.
            Assert.True(package.GetTabStatus(7101, "EmOwn"));
            Assert.Equal(7101, package.PortalID);
            Assert.Equal(id, package.FentaTixPackageSettingID);
        }

        [Fact]
        public void AnInactiveOrUnknownTabIsNotShown()
        {
            Clear("EmOff");
            Clear("EmNone");
            AddSetting(7102, "EmOff", false);

            // An inactive setting and a name with no setting both give false.
            Assert.False(new FentaTixPackageClass().GetTabStatus(7102, "EmOff"));
            Assert.False(new FentaTixPackageClass().GetTabStatus(7102, "EmNone"));
        }

        [Fact]
        public void APortalWithoutSettingsOfItsOwnFallsBackToPortal0_ItsOwnValuesUnderThatSettingStillCount()
        {
            Clear("EmDefault");
            int id = AddSetting(0, "EmDefault", true);
            AddValue(id, 0, "EmDefault");
            AddValue(id, 7104, "EmDefault");

            FentaTixPackageClass defaults = new FentaTixPackageClass();
            FentaTixPackageClass own = new FentaTixPackageClass();

            // Portal 7103 has no values of its own, so portal 0's setting is used and PortalID
            // ends up 0.
            Assert.True(defaults.GetTabStatus(7103, "EmDefault"));
            Assert.Equal(0, defaults.PortalID);
            Assert.Equal(id, defaults.FentaTixPackageSettingID);
            // Portal 7104 has a value under the portal-0 setting, so its own PortalID is reported
            // with that same setting ID.
            Assert.True(own.GetTabStatus(7104, "EmDefault"));
            Assert.Equal(7104, own.PortalID);
            Assert.Equal(id, own.FentaTixPackageSettingID);
        }

        [Fact]
        public void ASettingIsFoundByNameAndItsValuesCountedPerPortal()
        {
            Clear("EmValues");
            int id = AddSetting(7105, "EmValues", true);
            AddValue(id, 7105, "EmValues");
            AddValue(id, 7105, "EmValues");
            AddValue(id, 7106, "EmValues");
            FentaTixPackageClass package = new FentaTixPackageClass();

            Assert.Equal(id, package.GetPackageSettingIDbyName(7105, "EmValues"));
            // Portal 7106 has a value but no setting of this name in its own portal, so the lookup
            // by name gives 0.
            Assert.Equal(0, package.GetPackageSettingIDbyName(7106, "EmValues"));
            // Only portal 7105's two values are counted, not 7106's one.
            Assert.Equal(2, package.GetPackageSettingValuesByID(7105, id));
        }
    }
}
