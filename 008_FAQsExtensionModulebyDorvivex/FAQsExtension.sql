-- FAQs feedback (008): the settings and feedback tables and the procedures FAQsExtensionSqlProvider calls.
-- MariaDB. Re-runnable: drops its own objects first. Tables take the database's utf8mb4 character set and collation.

DROP PROCEDURE IF EXISTS usp_FAQsExtension_GetAllSettings;
DROP PROCEDURE IF EXISTS usp_FAQsExtension_SettingValueUpdate;
DROP PROCEDURE IF EXISTS usp_FAQExtension_SaveUpdateFeedBack;
DROP PROCEDURE IF EXISTS usp_FAQsExtension_GetFeedBack;
DROP PROCEDURE IF EXISTS usp_FAQsExtension_GetFeedBackDetailsByID;
DROP PROCEDURE IF EXISTS usp_FAQsExtension_DeleteFeedbacks;

DROP TABLE IF EXISTS FAQsExtension_Settings;
DROP TABLE IF EXISTS FAQsExtension_FeedBacks;

-- One row of settings per portal and user module.
CREATE TABLE FAQsExtension_Settings (
    SettindValueID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    PortalID INT NOT NULL,
    UserModuleID INT NOT NULL,
    EmailAddress VARCHAR(256) NULL,
    UseSiteEmailAddress VARCHAR(10) NULL,
    FeedBackMode VARCHAR(50) NULL,
    Subject VARCHAR(256) NULL,
    AllowSubject VARCHAR(10) NULL,
    AddedBy VARCHAR(256) NULL,
    AddedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    UpdatedBy VARCHAR(256) NULL,
    UpdatedOn DATETIME NULL,
    UNIQUE KEY (PortalID, UserModuleID)
);

CREATE TABLE FAQsExtension_FeedBacks (
    FeedBacksID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    Name VARCHAR(256) NOT NULL,
    EmailAddress VARCHAR(256) NULL,
    Subject VARCHAR(256) NULL,
    Message LONGTEXT NULL,
    IsActive TINYINT(1) NOT NULL,
    PortalID INT NOT NULL,
    AddedBy VARCHAR(256) NULL,
    AddedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    UpdatedBy VARCHAR(256) NULL,
    UpdatedOn DATETIME NULL,
    IsDeleted TINYINT(1) NOT NULL DEFAULT 0,
    DeletedBy VARCHAR(256) NULL,
    DeletedOn DATETIME NULL
);

DELIMITER $$

CREATE PROCEDURE usp_FAQsExtension_GetAllSettings(IN UserModuleID INT, IN PortalID INT)
BEGIN
    SELECT s.SettindValueID, s.PortalID, s.UserModuleID, s.EmailAddress, s.UseSiteEmailAddress, s.FeedBackMode,
           s.Subject, s.AllowSubject
      FROM FAQsExtension_Settings s
     WHERE s.UserModuleID = UserModuleID AND s.PortalID = PortalID;
END$$

-- Saves one setting (SettingKey names the column) of the portal's user module.
CREATE PROCEDURE usp_FAQsExtension_SettingValueUpdate(IN UserModuleID INT, IN SettingKey VARCHAR(100),
    IN SettingValue VARCHAR(256), IN PortalID INT, IN UserName VARCHAR(256))
BEGIN
    IF NOT EXISTS (SELECT 1 FROM FAQsExtension_Settings s WHERE s.UserModuleID = UserModuleID AND s.PortalID = PortalID) THEN
        INSERT INTO FAQsExtension_Settings (PortalID, UserModuleID, AddedBy, AddedOn)
        VALUES (PortalID, UserModuleID, UserName, NOW());
    END IF;
    UPDATE FAQsExtension_Settings s
       SET s.EmailAddress = IF(SettingKey = 'EmailAddress', SettingValue, s.EmailAddress),
           s.UseSiteEmailAddress = IF(SettingKey = 'UseSiteEmailAddress', SettingValue, s.UseSiteEmailAddress),
           s.FeedBackMode = IF(SettingKey = 'FeedBackMode', SettingValue, s.FeedBackMode),
           s.Subject = IF(SettingKey = 'Subject', SettingValue, s.Subject),
           s.AllowSubject = IF(SettingKey = 'AllowSubject', SettingValue, s.AllowSubject),
           s.UpdatedBy = UserName, s.UpdatedOn = NOW()
     WHERE s.UserModuleID = UserModuleID AND s.PortalID = PortalID;
END$$

-- FeedBacksID 0 adds a feedback, else updates that feedback.
CREATE PROCEDURE usp_FAQExtension_SaveUpdateFeedBack(IN FeedBacksID INT, IN Name VARCHAR(256), IN EmailAddress VARCHAR(256),
    IN Subject VARCHAR(256), IN Message LONGTEXT, IN IsActive TINYINT(1), IN UserName VARCHAR(256), IN PortalID INT)
BEGIN
    IF FeedBacksID = 0 THEN
        INSERT INTO FAQsExtension_FeedBacks (Name, EmailAddress, Subject, Message, IsActive, PortalID, AddedBy, AddedOn)
        VALUES (Name, EmailAddress, Subject, Message, IsActive, PortalID, UserName, NOW());
    ELSE
        UPDATE FAQsExtension_FeedBacks f
           SET f.Name = Name, f.EmailAddress = EmailAddress, f.Subject = Subject, f.Message = Message,
               f.IsActive = IsActive, f.UpdatedBy = UserName, f.UpdatedOn = NOW()
         WHERE f.FeedBacksID = FeedBacksID AND f.PortalID = PortalID;
    END IF;
END$$

CREATE PROCEDURE usp_FAQsExtension_GetFeedBack(IN PortalID INT, IN Username VARCHAR(256))
BEGIN
    SELECT f.FeedBacksID, f.Name, f.EmailAddress, f.Subject, f.Message, f.IsActive, f.PortalID, f.AddedBy, f.AddedOn
      FROM FAQsExtension_FeedBacks f
     WHERE f.PortalID = PortalID AND f.IsDeleted = 0
     ORDER BY f.AddedOn DESC, f.FeedBacksID DESC;
END$$

CREATE PROCEDURE usp_FAQsExtension_GetFeedBackDetailsByID(IN FeedBacksID INT, IN PortalID INT, IN Username VARCHAR(256))
BEGIN
    SELECT f.FeedBacksID, f.Name, f.EmailAddress, f.Subject, f.Message, f.IsActive, f.PortalID, f.AddedBy, f.AddedOn
      FROM FAQsExtension_FeedBacks f
     WHERE f.FeedBacksID = FeedBacksID AND f.PortalID = PortalID AND f.IsDeleted = 0;
END$$

CREATE PROCEDURE usp_FAQsExtension_DeleteFeedbacks(IN FeedBacksID INT, IN PortalID INT, IN DeletedBy VARCHAR(256))
BEGIN
    UPDATE FAQsExtension_FeedBacks f
       SET f.IsDeleted = 1, f.DeletedBy = DeletedBy, f.DeletedOn = NOW()
     WHERE f.FeedBacksID = FeedBacksID AND f.PortalID = PortalID;
END$$

DELIMITER ;
