-- Document library (002): categories, documents, their links, the roles and users allowed per category
-- and document, access records, settings, and the procedures DocumentLibraryController calls.
-- MariaDB. Re-runnable: drops its own objects first. sp_FentaTixUserListSearch reads the core's
-- Users and UserRoles (000_FentaTix/FentaTix.sql). Roles, Users and CategoryNames come as
-- comma-separated lists; a permission row holds either a RoleName or a UserName.

DROP PROCEDURE IF EXISTS usp_GetCategoryAddUpdate;
DROP PROCEDURE IF EXISTS usp_GetCategoryInfoById;
DROP PROCEDURE IF EXISTS usp_GetCategoryList;
DROP PROCEDURE IF EXISTS usp_GetCategoryNameList;
DROP PROCEDURE IF EXISTS usp_GetCategoryListByPermssion;
DROP PROCEDURE IF EXISTS usp_GetCategoryRoleList;
DROP PROCEDURE IF EXISTS usp_DeleteCategoryById;
DROP PROCEDURE IF EXISTS usp_GetDocumentAddUpdate;
DROP PROCEDURE IF EXISTS usp_GetDocumentInfoById;
DROP PROCEDURE IF EXISTS usp_GetDocumentListByCategory;
DROP PROCEDURE IF EXISTS usp_GetDocumentListByPermission;
DROP PROCEDURE IF EXISTS usp_GetAllDocumentListBySearch;
DROP PROCEDURE IF EXISTS usp_GetDocumentRoleList;
DROP PROCEDURE IF EXISTS usp_GetCategoryDocumentList;
DROP PROCEDURE IF EXISTS usp_DeleteDocumentByID;
DROP PROCEDURE IF EXISTS usp_GetDocumentUserInfo;
DROP PROCEDURE IF EXISTS usp_GetViewCount;
DROP PROCEDURE IF EXISTS usp_GetDownloadCount;
DROP PROCEDURE IF EXISTS usp_GetAllDocumentSetting;
DROP PROCEDURE IF EXISTS usp_GetDocumentSettingUpdate;
DROP PROCEDURE IF EXISTS sp_FentaTixUserListSearch;

DROP TABLE IF EXISTS DocumentLibraryAccess;
DROP TABLE IF EXISTS DocumentLibraryDocumentPermission;
DROP TABLE IF EXISTS DocumentLibraryCategoryPermission;
DROP TABLE IF EXISTS DocumentLibraryCategoryDocument;
DROP TABLE IF EXISTS DocumentLibraryDocument;
DROP TABLE IF EXISTS DocumentLibraryCategory;
DROP TABLE IF EXISTS DocumentLibrarySetting;

CREATE TABLE DocumentLibraryCategory (
    CategoryID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    Title VARCHAR(256) NOT NULL,
    Description LONGTEXT NULL,
    SupportedExtension VARCHAR(256) NULL,
    CategoryIcon VARCHAR(256) NULL,
    IconAlternateText VARCHAR(256) NULL,
    AllowedDocumentSize VARCHAR(50) NULL,
    UserModuleID INT NOT NULL,
    PortalID INT NOT NULL,
    IsDeleted TINYINT(1) NOT NULL DEFAULT 0,
    AddedOn DATETIME NOT NULL,
    UpdatedOn DATETIME NULL,
    DeletedOn DATETIME NULL,
    AddedBy VARCHAR(256) NULL,
    UpdatedBy VARCHAR(256) NULL,
    DeletedBy VARCHAR(256) NULL
);

CREATE TABLE DocumentLibraryDocument (
    DocumentID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    Name VARCHAR(256) NOT NULL,
    Extension VARCHAR(50) NULL,
    Size VARCHAR(50) NULL,
    Description LONGTEXT NULL,
    DocumentPath VARCHAR(512) NULL,
    IsTrackUserInfo TINYINT(1) NOT NULL DEFAULT 0,
    IsOpenInNewWindow TINYINT(1) NOT NULL DEFAULT 0,
    DisplayOrder INT NOT NULL DEFAULT 0,
    Version VARCHAR(50) NULL,
    UserModuleID INT NOT NULL,
    PortalID INT NOT NULL,
    IsDeleted TINYINT(1) NOT NULL DEFAULT 0,
    AddedOn DATETIME NOT NULL,
    UpdatedOn DATETIME NULL,
    DeletedOn DATETIME NULL,
    AddedBy VARCHAR(256) NULL,
    UpdatedBy VARCHAR(256) NULL,
    DeletedBy VARCHAR(256) NULL
);

CREATE TABLE DocumentLibraryCategoryDocument (
    CategoryID INT NOT NULL,
    DocumentID INT NOT NULL,
    PRIMARY KEY (CategoryID, DocumentID)
);

CREATE TABLE DocumentLibraryCategoryPermission (
    CategoryID INT NOT NULL,
    RoleName VARCHAR(256) NULL,
    UserName VARCHAR(256) NULL,
    KEY (CategoryID)
);

CREATE TABLE DocumentLibraryDocumentPermission (
    DocumentID INT NOT NULL,
    RoleName VARCHAR(256) NULL,
    UserName VARCHAR(256) NULL,
    KEY (DocumentID)
);

CREATE TABLE DocumentLibraryAccess (
    AccessID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    DocumentID INT NOT NULL,
    UserName VARCHAR(256) NULL,
    IPAddress VARCHAR(50) NULL,
    AccessedOn DATETIME NOT NULL,
    KEY (DocumentID)
);

CREATE TABLE DocumentLibrarySetting (
    SettingID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    UserModuleID INT NOT NULL,
    PortalID INT NOT NULL,
    SettingKey VARCHAR(256) NOT NULL,
    SettingValue LONGTEXT NULL,
    UNIQUE KEY (UserModuleID, PortalID, SettingKey)
);

DELIMITER $$

-- Categories. CategoryID 0 adds a category, another updates it; its roles and users are replaced.
CREATE PROCEDURE usp_GetCategoryAddUpdate(
    IN CategoryID INT, IN Title VARCHAR(256), IN Description LONGTEXT, IN SupportedExtension VARCHAR(256),
    IN CategoryIcon VARCHAR(256), IN IconAlternateText VARCHAR(256), IN AllowedDocumentSize VARCHAR(50),
    IN UserName VARCHAR(256), IN UserModuleID INT, IN PortalID INT, IN Roles LONGTEXT, IN Users LONGTEXT)
BEGIN
    DECLARE vID INT DEFAULT CategoryID;
    IF CategoryID = 0 THEN
        INSERT INTO DocumentLibraryCategory (Title, Description, SupportedExtension, CategoryIcon, IconAlternateText,
            AllowedDocumentSize, UserModuleID, PortalID, AddedOn, AddedBy)
        VALUES (Title, Description, SupportedExtension, CategoryIcon, IconAlternateText,
            AllowedDocumentSize, UserModuleID, PortalID, NOW(), UserName);
        SET vID = LAST_INSERT_ID();
    ELSE
        UPDATE DocumentLibraryCategory c
        SET c.Title = Title, c.Description = Description, c.SupportedExtension = SupportedExtension,
            c.CategoryIcon = CategoryIcon, c.IconAlternateText = IconAlternateText,
            c.AllowedDocumentSize = AllowedDocumentSize, c.UpdatedOn = NOW(), c.UpdatedBy = UserName
        WHERE c.CategoryID = CategoryID AND c.UserModuleID = UserModuleID AND c.PortalID = PortalID;
        DELETE FROM DocumentLibraryCategoryPermission WHERE DocumentLibraryCategoryPermission.CategoryID = vID;
    END IF;
    INSERT INTO DocumentLibraryCategoryPermission (CategoryID, RoleName)
    SELECT vID, l.Name FROM (SELECT SUBSTRING_INDEX(SUBSTRING_INDEX(Roles, ',', s.seq), ',', -1) AS Name
        FROM seq_1_to_1000 s WHERE s.seq <= 1 + LENGTH(Roles) - LENGTH(REPLACE(Roles, ',', ''))) l
    WHERE l.Name <> '';
    INSERT INTO DocumentLibraryCategoryPermission (CategoryID, UserName)
    SELECT vID, l.Name FROM (SELECT SUBSTRING_INDEX(SUBSTRING_INDEX(Users, ',', s.seq), ',', -1) AS Name
        FROM seq_1_to_1000 s WHERE s.seq <= 1 + LENGTH(Users) - LENGTH(REPLACE(Users, ',', ''))) l
    WHERE l.Name <> '';
END$$

CREATE PROCEDURE usp_GetCategoryInfoById(IN CategoryID INT, IN UserModuleID INT, IN PortalID INT)
BEGIN
    SELECT c.CategoryID, c.Title, c.Description, c.SupportedExtension, c.CategoryIcon, c.IconAlternateText,
        c.AllowedDocumentSize, c.UserModuleID, c.PortalID, c.AddedOn, c.UpdatedOn, c.AddedBy, c.UpdatedBy
    FROM DocumentLibraryCategory c
    WHERE c.CategoryID = CategoryID AND c.UserModuleID = UserModuleID AND c.PortalID = PortalID AND c.IsDeleted = 0;
END$$

CREATE PROCEDURE usp_GetCategoryList(IN UserModuleID INT, IN PortalID INT)
BEGIN
    SELECT c.CategoryID, c.Title, c.Description, c.SupportedExtension, c.CategoryIcon, c.IconAlternateText,
        c.AllowedDocumentSize, c.UserModuleID, c.PortalID, c.AddedOn, c.UpdatedOn, c.AddedBy, c.UpdatedBy
    FROM DocumentLibraryCategory c
    WHERE c.UserModuleID = UserModuleID AND c.PortalID = PortalID AND c.IsDeleted = 0
    ORDER BY c.CategoryID;
END$$

CREATE PROCEDURE usp_GetCategoryNameList(IN UserModuleID INT, IN PortalID INT)
BEGIN
    SELECT c.CategoryID, c.Title
    FROM DocumentLibraryCategory c
    WHERE c.UserModuleID = UserModuleID AND c.PortalID = PortalID AND c.IsDeleted = 0
    ORDER BY c.CategoryID;
END$$

-- The categories the user is allowed by name or by one of his roles.
CREATE PROCEDURE usp_GetCategoryListByPermssion(IN UserModuleID INT, IN PortalID INT, IN UserName VARCHAR(256))
BEGIN
    SELECT c.CategoryID, c.Title, c.Description, c.SupportedExtension, c.CategoryIcon, c.IconAlternateText,
        c.AllowedDocumentSize, c.UserModuleID, c.PortalID, c.AddedOn, c.UpdatedOn, c.AddedBy, c.UpdatedBy
    FROM DocumentLibraryCategory c
    WHERE c.UserModuleID = UserModuleID AND c.PortalID = PortalID AND c.IsDeleted = 0
        AND EXISTS (SELECT 1 FROM DocumentLibraryCategoryPermission p
            WHERE p.CategoryID = c.CategoryID
                AND (p.UserName = UserName OR p.RoleName IN (SELECT r.RoleName FROM UserRoles r WHERE r.UserName = UserName)))
    ORDER BY c.CategoryID;
END$$

CREATE PROCEDURE usp_GetCategoryRoleList(IN CategoryID INT, IN UserModuleID INT, IN PortalID INT)
BEGIN
    SELECT p.RoleName, p.UserName
    FROM DocumentLibraryCategoryPermission p
    JOIN DocumentLibraryCategory c ON c.CategoryID = p.CategoryID
    WHERE c.CategoryID = CategoryID AND c.UserModuleID = UserModuleID AND c.PortalID = PortalID AND c.IsDeleted = 0;
END$$

CREATE PROCEDURE usp_DeleteCategoryById(IN CategoryID INT, IN UserModuleID INT, IN PortalID INT, IN UserName VARCHAR(256))
BEGIN
    UPDATE DocumentLibraryCategory c
    SET c.IsDeleted = 1, c.DeletedOn = NOW(), c.DeletedBy = UserName
    WHERE c.CategoryID = CategoryID AND c.UserModuleID = UserModuleID AND c.PortalID = PortalID;
END$$

-- Documents. DocumentID 0 adds a document, another updates it; its categories (by title), roles and
-- users are replaced.
CREATE PROCEDURE usp_GetDocumentAddUpdate(
    IN DocumentID INT, IN Name VARCHAR(256), IN Description LONGTEXT, IN DocumentPath VARCHAR(512),
    IN Extension VARCHAR(50), IN Size VARCHAR(50), IN Version VARCHAR(50), IN DisplayOrder INT,
    IN UserName VARCHAR(256), IN UserModuleID INT, IN PortalID INT, IN CategoryNames LONGTEXT,
    IN Roles LONGTEXT, IN Users LONGTEXT, IN IsTrackUserInfo TINYINT(1), IN IsOpenInNewWindow TINYINT(1))
BEGIN
    DECLARE vID INT DEFAULT DocumentID;
    IF DocumentID = 0 THEN
        INSERT INTO DocumentLibraryDocument (Name, Extension, Size, Description, DocumentPath, IsTrackUserInfo,
            IsOpenInNewWindow, DisplayOrder, Version, UserModuleID, PortalID, AddedOn, AddedBy)
        VALUES (Name, Extension, Size, Description, DocumentPath, IsTrackUserInfo,
            IsOpenInNewWindow, DisplayOrder, Version, UserModuleID, PortalID, NOW(), UserName);
        SET vID = LAST_INSERT_ID();
    ELSE
        UPDATE DocumentLibraryDocument d
        SET d.Name = Name, d.Extension = Extension, d.Size = Size, d.Description = Description,
            d.DocumentPath = DocumentPath, d.IsTrackUserInfo = IsTrackUserInfo, d.IsOpenInNewWindow = IsOpenInNewWindow,
            d.DisplayOrder = DisplayOrder, d.Version = Version, d.UpdatedOn = NOW(), d.UpdatedBy = UserName
        WHERE d.DocumentID = DocumentID AND d.UserModuleID = UserModuleID AND d.PortalID = PortalID;
        DELETE FROM DocumentLibraryCategoryDocument WHERE DocumentLibraryCategoryDocument.DocumentID = vID;
        DELETE FROM DocumentLibraryDocumentPermission WHERE DocumentLibraryDocumentPermission.DocumentID = vID;
    END IF;
    INSERT INTO DocumentLibraryCategoryDocument (CategoryID, DocumentID)
    SELECT c.CategoryID, vID FROM DocumentLibraryCategory c
    WHERE FIND_IN_SET(c.Title, CategoryNames) AND c.UserModuleID = UserModuleID AND c.PortalID = PortalID
        AND c.IsDeleted = 0;
    INSERT INTO DocumentLibraryDocumentPermission (DocumentID, RoleName)
    SELECT vID, l.Name FROM (SELECT SUBSTRING_INDEX(SUBSTRING_INDEX(Roles, ',', s.seq), ',', -1) AS Name
        FROM seq_1_to_1000 s WHERE s.seq <= 1 + LENGTH(Roles) - LENGTH(REPLACE(Roles, ',', ''))) l
    WHERE l.Name <> '';
    INSERT INTO DocumentLibraryDocumentPermission (DocumentID, UserName)
    SELECT vID, l.Name FROM (SELECT SUBSTRING_INDEX(SUBSTRING_INDEX(Users, ',', s.seq), ',', -1) AS Name
        FROM seq_1_to_1000 s WHERE s.seq <= 1 + LENGTH(Users) - LENGTH(REPLACE(Users, ',', ''))) l
    WHERE l.Name <> '';
END$$

CREATE PROCEDURE usp_GetDocumentInfoById(IN DocumentID INT, IN UserModuleID INT, IN PortalID INT)
BEGIN
    SELECT d.DocumentID, d.Name, d.Extension, d.Size, d.Description, d.DocumentPath, d.IsTrackUserInfo,
        d.IsOpenInNewWindow, d.DisplayOrder, d.Version, d.UserModuleID, d.PortalID, d.AddedOn, d.UpdatedOn,
        d.AddedBy, d.UpdatedBy
    FROM DocumentLibraryDocument d
    WHERE d.DocumentID = DocumentID AND d.UserModuleID = UserModuleID AND d.PortalID = PortalID AND d.IsDeleted = 0;
END$$

CREATE PROCEDURE usp_GetDocumentListByCategory(IN CategoryID INT, IN UserModuleID INT, IN PortalID INT)
BEGIN
    SELECT d.DocumentID, d.Name, d.Extension, d.Size, d.Description, d.DocumentPath, d.IsTrackUserInfo,
        d.IsOpenInNewWindow, d.DisplayOrder, d.Version, d.UserModuleID, d.PortalID, d.AddedOn, d.UpdatedOn,
        d.AddedBy, d.UpdatedBy
    FROM DocumentLibraryDocument d
    JOIN DocumentLibraryCategoryDocument l ON l.DocumentID = d.DocumentID
    WHERE l.CategoryID = CategoryID AND d.UserModuleID = UserModuleID AND d.PortalID = PortalID AND d.IsDeleted = 0
    ORDER BY d.DisplayOrder, d.DocumentID;
END$$

-- The category's documents the user is allowed by name or by one of his roles.
CREATE PROCEDURE usp_GetDocumentListByPermission(IN CategoryID INT, IN UserModuleID INT, IN PortalID INT, IN UserName VARCHAR(256))
BEGIN
    SELECT d.DocumentID, d.Name, d.Extension, d.Size, d.Description, d.DocumentPath, d.IsTrackUserInfo,
        d.IsOpenInNewWindow, d.DisplayOrder, d.Version, d.UserModuleID, d.PortalID, d.AddedOn, d.UpdatedOn,
        d.AddedBy, d.UpdatedBy
    FROM DocumentLibraryDocument d
    JOIN DocumentLibraryCategoryDocument l ON l.DocumentID = d.DocumentID
    WHERE l.CategoryID = CategoryID AND d.UserModuleID = UserModuleID AND d.PortalID = PortalID AND d.IsDeleted = 0
        AND EXISTS (SELECT 1 FROM DocumentLibraryDocumentPermission p
            WHERE p.DocumentID = d.DocumentID
                AND (p.UserName = UserName OR p.RoleName IN (SELECT r.RoleName FROM UserRoles r WHERE r.UserName = UserName)))
    ORDER BY d.DisplayOrder, d.DocumentID;
END$$

-- As usp_GetDocumentListByPermission, for the documents whose name holds the search text.
CREATE PROCEDURE usp_GetAllDocumentListBySearch(IN SearchText VARCHAR(256), IN CategoryID INT, IN UserModuleID INT, IN PortalID INT, IN UserName VARCHAR(256))
BEGIN
    SELECT d.DocumentID, d.Name, d.Extension, d.Size, d.Description, d.DocumentPath, d.IsTrackUserInfo,
        d.IsOpenInNewWindow, d.DisplayOrder, d.Version, d.UserModuleID, d.PortalID, d.AddedOn, d.UpdatedOn,
        d.AddedBy, d.UpdatedBy
    FROM DocumentLibraryDocument d
    JOIN DocumentLibraryCategoryDocument l ON l.DocumentID = d.DocumentID
    WHERE l.CategoryID = CategoryID AND d.UserModuleID = UserModuleID AND d.PortalID = PortalID AND d.IsDeleted = 0
        AND d.Name LIKE CONCAT('%', SearchText, '%')
        AND EXISTS (SELECT 1 FROM DocumentLibraryDocumentPermission p
            WHERE p.DocumentID = d.DocumentID
                AND (p.UserName = UserName OR p.RoleName IN (SELECT r.RoleName FROM UserRoles r WHERE r.UserName = UserName)))
    ORDER BY d.DisplayOrder, d.DocumentID;
END$$

CREATE PROCEDURE usp_GetDocumentRoleList(IN DocumentID INT, IN UserModuleID INT, IN PortalID INT)
BEGIN
    SELECT p.RoleName, p.UserName
    FROM DocumentLibraryDocumentPermission p
    JOIN DocumentLibraryDocument d ON d.DocumentID = p.DocumentID
    WHERE d.DocumentID = DocumentID AND d.UserModuleID = UserModuleID AND d.PortalID = PortalID AND d.IsDeleted = 0;
END$$

CREATE PROCEDURE usp_GetCategoryDocumentList(IN DocumentID INT, IN UserModuleID INT, IN PortalID INT)
BEGIN
    SELECT l.CategoryID, l.DocumentID
    FROM DocumentLibraryCategoryDocument l
    JOIN DocumentLibraryCategory c ON c.CategoryID = l.CategoryID
    WHERE l.DocumentID = DocumentID AND c.UserModuleID = UserModuleID AND c.PortalID = PortalID AND c.IsDeleted = 0
    ORDER BY l.CategoryID;
END$$

CREATE PROCEDURE usp_DeleteDocumentByID(IN DocumentID INT, IN UserModuleID INT, IN PortalID INT, IN UserName VARCHAR(256))
BEGIN
    UPDATE DocumentLibraryDocument d
    SET d.IsDeleted = 1, d.DeletedOn = NOW(), d.DeletedBy = UserName
    WHERE d.DocumentID = DocumentID AND d.UserModuleID = UserModuleID AND d.PortalID = PortalID;
END$$

-- Access records: each access is a row; the view count counts the distinct viewers (user and IP),
-- the download count every access.
CREATE PROCEDURE usp_GetDocumentUserInfo(IN DocumentID INT, IN UserModuleID INT, IN PortalID INT, IN UserName VARCHAR(256), IN IPAddress VARCHAR(50))
BEGIN
    INSERT INTO DocumentLibraryAccess (DocumentID, UserName, IPAddress, AccessedOn)
    SELECT d.DocumentID, UserName, IPAddress, NOW() FROM DocumentLibraryDocument d
    WHERE d.DocumentID = DocumentID AND d.UserModuleID = UserModuleID AND d.PortalID = PortalID;
END$$

CREATE PROCEDURE usp_GetViewCount(IN DocumentID INT, IN UserModuleID INT, IN PortalID INT)
BEGIN
    DECLARE vCount INT;
    SELECT COUNT(DISTINCT a.UserName, a.IPAddress) INTO vCount
    FROM DocumentLibraryAccess a
    JOIN DocumentLibraryDocument d ON d.DocumentID = a.DocumentID
    WHERE d.DocumentID = DocumentID AND d.UserModuleID = UserModuleID AND d.PortalID = PortalID;
    SELECT vCount AS ViewCount;
END$$

CREATE PROCEDURE usp_GetDownloadCount(IN DocumentID INT, IN UserModuleID INT, IN PortalID INT)
BEGIN
    DECLARE vCount INT;
    SELECT COUNT(*) INTO vCount
    FROM DocumentLibraryAccess a
    JOIN DocumentLibraryDocument d ON d.DocumentID = a.DocumentID
    WHERE d.DocumentID = DocumentID AND d.UserModuleID = UserModuleID AND d.PortalID = PortalID;
    SELECT vCount AS DownloadCount;
END$$

-- Settings of a user module: one key and its value per update, added when missing.
CREATE PROCEDURE usp_GetAllDocumentSetting(IN UserModuleID INT, IN PortalID INT)
BEGIN
    SELECT s.SettingID, s.UserModuleID, s.PortalID, s.SettingKey, s.SettingValue
    FROM DocumentLibrarySetting s
    WHERE s.UserModuleID = UserModuleID AND s.PortalID = PortalID
    ORDER BY s.SettingID;
END$$

CREATE PROCEDURE usp_GetDocumentSettingUpdate(IN SettingKeys VARCHAR(256), IN SettingValues LONGTEXT, IN UserModuleID INT, IN PortalID INT)
BEGIN
    INSERT INTO DocumentLibrarySetting (UserModuleID, PortalID, SettingKey, SettingValue)
    VALUES (UserModuleID, PortalID, SettingKeys, SettingValues)
    ON DUPLICATE KEY UPDATE SettingValue = VALUES(SettingValue);
END$$

-- The portal's users whose name holds the search text, in the given role (any role when none is given).
CREATE PROCEDURE sp_FentaTixUserListSearch(IN RoleID VARCHAR(256), IN SearchText VARCHAR(256), IN PortalID INT, IN UserName VARCHAR(256))
BEGIN
    SELECT u.UserName, u.Email
    FROM Users u
    WHERE u.PortalID = PortalID AND u.UserName LIKE CONCAT('%', SearchText, '%')
        AND (RoleID IS NULL OR RoleID = ''
            OR EXISTS (SELECT 1 FROM UserRoles r WHERE r.UserName = u.UserName AND r.RoleName = RoleID))
    ORDER BY u.UserName;
END$$

DELIMITER ;
