-- Extensions management (007): package settings (a named tab per portal, active or not) and their
-- key/value rows per portal, with the procedures ExtensionsManagementDataContext calls.
-- MariaDB. Re-runnable: drops its own objects first.

DROP PROCEDURE IF EXISTS sp_FentaTixPackageSettingCountGetbyPortalID;
DROP PROCEDURE IF EXISTS sp_FentaTixPackageSettingGetByKey;
DROP PROCEDURE IF EXISTS sp_FentaTixPackageSettingValueCountGetbyPortalID;
DROP PROCEDURE IF EXISTS sp_FentaTixPackageGetSettingKeyValueBySettingID;

DROP TABLE IF EXISTS FentaTixPackageSettingValue;
DROP TABLE IF EXISTS FentaTixPackageSetting;

CREATE TABLE FentaTixPackageSetting (
    FentaTixPackageSettingID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    PortalID INT NOT NULL,
    SettingName VARCHAR(256) NOT NULL,
    IsActive TINYINT(1) NOT NULL DEFAULT 1
);

CREATE TABLE FentaTixPackageSettingValue (
    FentaTixPackageSettingValueID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    FentaTixPackageSettingID INT NOT NULL,
    PortalID INT NOT NULL,
    SettingKey VARCHAR(256) NOT NULL,
    SettingValue LONGTEXT NULL
);

DELIMITER $$

-- How many settings of this name the portal has of its own.
CREATE PROCEDURE sp_FentaTixPackageSettingCountGetbyPortalID(IN portalID INT, OUT count INT, IN settingKey VARCHAR(256))
BEGIN
    SELECT COUNT(*) INTO count FROM FentaTixPackageSetting s
    WHERE s.PortalID = portalID AND s.SettingName = settingKey;
END$$

CREATE PROCEDURE sp_FentaTixPackageSettingGetByKey(IN portalID INT, IN settingKey VARCHAR(256))
BEGIN
    SELECT s.FentaTixPackageSettingID, s.IsActive FROM FentaTixPackageSetting s
    WHERE s.PortalID = portalID AND s.SettingName = settingKey;
END$$

-- How many values the portal keeps under the setting; when none, returnSettingID names the
-- setting of the same name in portal 0, whose values are the defaults.
CREATE PROCEDURE sp_FentaTixPackageSettingValueCountGetbyPortalID(IN portalID INT, IN settingID INT, OUT count INT, OUT returnSettingID INT)
BEGIN
    SELECT COUNT(*) INTO count FROM FentaTixPackageSettingValue v
    WHERE v.PortalID = portalID AND v.FentaTixPackageSettingID = settingID;
    SET returnSettingID = settingID;
    IF count = 0 THEN
        SELECT d.FentaTixPackageSettingID INTO returnSettingID FROM FentaTixPackageSetting d
        JOIN FentaTixPackageSetting s ON s.SettingName = d.SettingName
        WHERE s.FentaTixPackageSettingID = settingID AND d.PortalID = 0 LIMIT 1;
    END IF;
END$$

CREATE PROCEDURE sp_FentaTixPackageGetSettingKeyValueBySettingID(IN portalID INT, IN settingID INT)
BEGIN
    SELECT v.SettingKey, v.SettingValue FROM FentaTixPackageSettingValue v
    WHERE v.PortalID = portalID AND v.FentaTixPackageSettingID = settingID;
END$$

DELIMITER ;
