-- Extensions (006): the tables and the procedures ExtensionDataProvider calls.
-- MariaDB. Re-runnable: drops its own objects first. Tables take the database's utf8mb4 character set and collation.
-- An extension's ExtensionCompatibility holds the VersionIds it works with, and its ExtensionIncludes the
-- component ids (ExtensionTypeID) it includes, each a comma-separated list.

DROP PROCEDURE IF EXISTS usp_ExtensionCategoryGet;
DROP PROCEDURE IF EXISTS usp_ExtensionCategoryAdd;
DROP PROCEDURE IF EXISTS usp_ExtensionCategoryDelete;
DROP PROCEDURE IF EXISTS usp_ExtensionVersionAdd;
DROP PROCEDURE IF EXISTS usp_ExtensionVersionGet;
DROP PROCEDURE IF EXISTS usp_ExtensionVersionDelete;
DROP PROCEDURE IF EXISTS usp_ExtensionComponentAdd;
DROP PROCEDURE IF EXISTS usp_ExtensionComponentGet;
DROP PROCEDURE IF EXISTS usp_ExtensionComponentDelete;
DROP PROCEDURE IF EXISTS usp_ExtensionAdd;
DROP PROCEDURE IF EXISTS usp_ExtensionDeveloperAdd;
DROP PROCEDURE IF EXISTS usp_ExtensionTagsAdd;
DROP PROCEDURE IF EXISTS usp_ExtensionImageAdd;
DROP PROCEDURE IF EXISTS usp_ExtensionUpdate;
DROP PROCEDURE IF EXISTS usp_ExtensionDeveloperUpdate;
DROP PROCEDURE IF EXISTS usp_ExtensionTagsUpdate;
DROP PROCEDURE IF EXISTS usp_ExtensionImageUpdate;
DROP PROCEDURE IF EXISTS usp_ExtensionDelete;
DROP PROCEDURE IF EXISTS usp_ExtensionImageDelete;
DROP PROCEDURE IF EXISTS usp_ExtensionTagDeleteWithID;
DROP PROCEDURE IF EXISTS usp_ExtensionsGetAll;
DROP PROCEDURE IF EXISTS usp_ExtensionsGetByCategory;
DROP PROCEDURE IF EXISTS usp_ExtensionsGetByUserWithCategory;
DROP PROCEDURE IF EXISTS usp_ExtensionsGetByFilter;
DROP PROCEDURE IF EXISTS usp_ExtensionsGetByUser;
DROP PROCEDURE IF EXISTS usp_ExtensionsGetMyList;
DROP PROCEDURE IF EXISTS usp_ExtensionsGetMyAllList;
DROP PROCEDURE IF EXISTS usp_ExtensionsGetSearchlist;
DROP PROCEDURE IF EXISTS usp_ExtensionGetDetails;
DROP PROCEDURE IF EXISTS usp_ExtensionGetExtension;
DROP PROCEDURE IF EXISTS usp_ExtensionGetOwner;
DROP PROCEDURE IF EXISTS usp_ExtensionGetUserEmail;
DROP PROCEDURE IF EXISTS usp_ExtensionExistingUserGet;
DROP PROCEDURE IF EXISTS usp_ExtensionImagesGet;
DROP PROCEDURE IF EXISTS usp_ExtensionImageGet;
DROP PROCEDURE IF EXISTS usp_ExtensionTagsGet;
DROP PROCEDURE IF EXISTS usp_ExtensionComponentsGet;
DROP PROCEDURE IF EXISTS usp_ExtensionCompatibilityGet;
DROP PROCEDURE IF EXISTS usp_ExtensionCommentsAdd;
DROP PROCEDURE IF EXISTS usp_ExtensionCommentsGet;
DROP PROCEDURE IF EXISTS usp_ExtensionGetReview;
DROP PROCEDURE IF EXISTS usp_ExtensionReviewGetAll;
DROP PROCEDURE IF EXISTS usp_ExtensionReviewApprove;
DROP PROCEDURE IF EXISTS usp_ExtensionReviewUpdate;
DROP PROCEDURE IF EXISTS usp_ExtensionReviewDelete;
DROP PROCEDURE IF EXISTS usp_ExtensionCommentDelete;
DROP PROCEDURE IF EXISTS usp_ExtensionsOpenCloseReview;
DROP PROCEDURE IF EXISTS usp_ExtensionsApprove;
DROP PROCEDURE IF EXISTS usp_ExtensionStarRatingCheckPreviousRating;
DROP PROCEDURE IF EXISTS usp_ExtensionRatingAdd;
DROP PROCEDURE IF EXISTS usp_ExtensionRatingGetAverage;
DROP PROCEDURE IF EXISTS usp_ExtensionsUpdateDownloadCount;
DROP PROCEDURE IF EXISTS usp_ExtensionSettingAddUpdate;
DROP PROCEDURE IF EXISTS usp_ExtensionSettingGetAll;

DROP VIEW IF EXISTS ExtensionList;
DROP TABLE IF EXISTS ExtensionSettings;
DROP TABLE IF EXISTS ExtensionRatings;
DROP TABLE IF EXISTS ExtensionReviews;
DROP TABLE IF EXISTS ExtensionImages;
DROP TABLE IF EXISTS ExtensionTags;
DROP TABLE IF EXISTS ExtensionDevelopers;
DROP TABLE IF EXISTS Extensions;
DROP TABLE IF EXISTS ExtensionComponents;
DROP TABLE IF EXISTS ExtensionVersions;
DROP TABLE IF EXISTS ExtensionCategories;

CREATE TABLE ExtensionCategories (
    ExtensionCategoryID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    CategoryName VARCHAR(256) NOT NULL,
    PortalID INT NOT NULL,
    UserModuleID INT NOT NULL,
    AddedBy VARCHAR(256) NULL,
    AddedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE ExtensionVersions (
    VersionId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    Name VARCHAR(256) NOT NULL,
    ImagePath VARCHAR(500) NULL,
    IsActive TINYINT(1) NOT NULL,
    PortalID INT NOT NULL,
    UserModuleID INT NOT NULL,
    AddedBy VARCHAR(256) NULL,
    AddedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE ExtensionComponents (
    ExtensionTypeID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    Name VARCHAR(256) NOT NULL,
    Description LONGTEXT NULL,
    ImagePath VARCHAR(500) NULL,
    IsActive TINYINT(1) NOT NULL,
    PortalID INT NOT NULL,
    UserModuleID INT NOT NULL,
    AddedBy VARCHAR(256) NULL,
    AddedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE Extensions (
    ExtensionID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    Name VARCHAR(256) NOT NULL,
    ExtensionName VARCHAR(256) NULL,
    Description LONGTEXT NULL,
    Installation LONGTEXT NULL,
    FAQ LONGTEXT NULL,
    ChangeLog LONGTEXT NULL,
    Version VARCHAR(50) NULL,
    License LONGTEXT NULL,
    Type VARCHAR(256) NULL,
    HomePageUrl VARCHAR(500) NULL,
    DownloadUrl VARCHAR(500) NULL,
    DemoUrl VARCHAR(500) NULL,
    DocumentationUrl VARCHAR(500) NULL,
    LicensePageUrl VARCHAR(500) NULL,
    SupportForumUrl VARCHAR(500) NULL,
    ExtensionPath VARCHAR(500) NULL,
    ExtensionCompatibility VARCHAR(1000) NULL,
    ExtensionIncludes VARCHAR(1000) NULL,
    ExtensionCategoryID INT NOT NULL,
    IsApproved TINYINT(1) NOT NULL,
    IsActive TINYINT(1) NOT NULL,
    AllowComment TINYINT(1) NOT NULL,
    IsReviewOpen TINYINT(1) NOT NULL DEFAULT 1,
    DownloadCount INT NOT NULL DEFAULT 0,
    PortalID INT NOT NULL,
    UserModuleID INT NOT NULL,
    AddedBy VARCHAR(256) NULL,
    AddedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    UpdatedBy VARCHAR(256) NULL,
    UpdatedOn DATETIME NULL
);

CREATE TABLE ExtensionDevelopers (
    ExtensionDeveloperID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    ExtensionID INT NOT NULL,
    DeveloperName VARCHAR(256) NULL,
    PrimaryContact VARCHAR(256) NULL,
    SecondaryContact VARCHAR(256) NULL,
    IsActive TINYINT(1) NOT NULL,
    PortalID INT NOT NULL,
    UserModuleID INT NOT NULL,
    AddedBy VARCHAR(256) NULL,
    AddedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE ExtensionTags (
    ExtensionTagID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    ExtensionID INT NOT NULL,
    ExtensionTagTitle VARCHAR(256) NOT NULL,
    IsActive TINYINT(1) NOT NULL,
    PortalID INT NOT NULL,
    UserModuleID INT NOT NULL,
    AddedBy VARCHAR(256) NULL,
    AddedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE ExtensionImages (
    ExtensionImageID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    ExtensionID INT NOT NULL,
    ImageName VARCHAR(256) NOT NULL,
    ImagePath VARCHAR(500) NULL,
    IsThumbNail TINYINT(1) NOT NULL,
    IsActive TINYINT(1) NOT NULL,
    PortalID INT NOT NULL,
    UserModuleID INT NOT NULL,
    AddedBy VARCHAR(256) NULL,
    AddedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE ExtensionReviews (
    ExtensionReviewID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    ExtensionID INT NOT NULL,
    CommentedByName VARCHAR(256) NULL,
    CommentedByEmail VARCHAR(256) NULL,
    CommentedByWebsite VARCHAR(500) NULL,
    CommentByClientIP VARCHAR(50) NULL,
    Comment LONGTEXT NULL,
    Rating INT NOT NULL,
    IsApproved TINYINT(1) NOT NULL,
    UserModuleID INT NOT NULL,
    AddedBy VARCHAR(256) NULL,
    AddedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    UpdatedBy VARCHAR(256) NULL,
    UpdatedOn DATETIME NULL
);

CREATE TABLE ExtensionRatings (
    ExtensionRatingID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    ExtensionID INT NOT NULL,
    IP VARCHAR(50) NULL,
    IsLiked TINYINT(1) NOT NULL,
    Rating INT NOT NULL,
    IsRating TINYINT(1) NOT NULL,
    UserModuleID INT NOT NULL,
    AddedBy VARCHAR(256) NULL,
    AddedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE ExtensionSettings (
    ExtensionSettingID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    SettingKey VARCHAR(256) NOT NULL,
    SettingValue LONGTEXT NULL,
    IsActive TINYINT(1) NOT NULL,
    PortalID INT NOT NULL,
    UserModuleID INT NOT NULL,
    AddedBy VARCHAR(256) NULL,
    AddedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    UpdatedBy VARCHAR(256) NULL,
    UpdatedOn DATETIME NULL
);

-- Every extension with the columns the lists read: its category's name, its thumbnail (else its first image),
-- its developer, its average star rating and its approved and pending review counts.
CREATE VIEW ExtensionList AS
SELECT e.ExtensionID, e.Name, e.ExtensionName, e.Description, e.Installation, e.FAQ, e.ChangeLog, e.Version, e.License,
       e.Type, e.HomePageUrl, e.DownloadUrl, e.DemoUrl, e.DocumentationUrl, e.LicensePageUrl, e.SupportForumUrl,
       e.ExtensionPath, e.ExtensionCompatibility, e.ExtensionIncludes, e.ExtensionCategoryID, c.CategoryName,
       e.IsApproved, e.IsActive, e.AllowComment, e.IsReviewOpen, e.DownloadCount, e.PortalID, e.UserModuleID,
       e.AddedBy, e.AddedOn,
       (SELECT i.ImagePath FROM ExtensionImages i WHERE i.ExtensionID = e.ExtensionID
         ORDER BY i.IsThumbNail DESC, i.ExtensionImageID LIMIT 1) AS ImagePath,
       (SELECT i.ImageName FROM ExtensionImages i WHERE i.ExtensionID = e.ExtensionID
         ORDER BY i.IsThumbNail DESC, i.ExtensionImageID LIMIT 1) AS ImageName,
       d.DeveloperName, d.PrimaryContact, d.SecondaryContact,
       (SELECT CAST(IFNULL(ROUND(AVG(r.Rating)), 0) AS SIGNED) FROM ExtensionRatings r
         WHERE r.ExtensionID = e.ExtensionID AND r.IsRating = 1) AS Rating,
       (SELECT COUNT(*) FROM ExtensionReviews v WHERE v.ExtensionID = e.ExtensionID AND v.IsApproved = 1) AS ReviewCount,
       (SELECT COUNT(*) FROM ExtensionReviews v WHERE v.ExtensionID = e.ExtensionID AND v.IsApproved = 0) AS PendingReview
  FROM Extensions e
  LEFT JOIN ExtensionCategories c ON c.ExtensionCategoryID = e.ExtensionCategoryID
  LEFT JOIN ExtensionDevelopers d ON d.ExtensionID = e.ExtensionID;

DELIMITER $$

-- Categories, versions and components of a module.
CREATE PROCEDURE usp_ExtensionCategoryGet(IN UserModuleID INT)
BEGIN
    SELECT c.ExtensionCategoryID, c.CategoryName FROM ExtensionCategories c
     WHERE c.UserModuleID = UserModuleID ORDER BY c.CategoryName, c.ExtensionCategoryID;
END$$

CREATE PROCEDURE usp_ExtensionCategoryAdd(IN CategoryName VARCHAR(256), IN UserModuleID INT, IN PortalID INT, IN AddedBy VARCHAR(256))
BEGIN
    INSERT INTO ExtensionCategories (CategoryName, PortalID, UserModuleID, AddedBy, AddedOn)
    VALUES (CategoryName, PortalID, UserModuleID, AddedBy, NOW());
END$$

CREATE PROCEDURE usp_ExtensionCategoryDelete(IN ExtensionCategoryID INT)
BEGIN
    DELETE FROM ExtensionCategories WHERE ExtensionCategories.ExtensionCategoryID = ExtensionCategoryID;
END$$

-- VersionInfo.IsActive is a string ('True' or '1' is active).
CREATE PROCEDURE usp_ExtensionVersionAdd(IN Name VARCHAR(256), IN ImagePath VARCHAR(500), IN IsActive VARCHAR(10),
    IN AddedBy VARCHAR(256), IN PortalID INT, IN UserModuleID INT)
BEGIN
    INSERT INTO ExtensionVersions (Name, ImagePath, IsActive, PortalID, UserModuleID, AddedBy, AddedOn)
    VALUES (Name, ImagePath, IFNULL(IsActive IN ('True', '1'), 0), PortalID, UserModuleID, AddedBy, NOW());
END$$

CREATE PROCEDURE usp_ExtensionVersionGet(IN UserModuleID INT)
BEGIN
    SELECT v.VersionId, v.Name, v.ImagePath FROM ExtensionVersions v
     WHERE v.UserModuleID = UserModuleID ORDER BY v.Name, v.VersionId;
END$$

CREATE PROCEDURE usp_ExtensionVersionDelete(IN VersionId INT)
BEGIN
    DELETE FROM ExtensionVersions WHERE ExtensionVersions.VersionId = VersionId;
END$$

CREATE PROCEDURE usp_ExtensionComponentAdd(IN Name VARCHAR(256), IN Description LONGTEXT, IN ImagePath VARCHAR(500),
    IN IsActive TINYINT(1), IN AddedBy VARCHAR(256), IN PortalID INT, IN UserModuleID INT)
BEGIN
    INSERT INTO ExtensionComponents (Name, Description, ImagePath, IsActive, PortalID, UserModuleID, AddedBy, AddedOn)
    VALUES (Name, Description, ImagePath, IsActive, PortalID, UserModuleID, AddedBy, NOW());
END$$

CREATE PROCEDURE usp_ExtensionComponentGet(IN UserModuleID INT)
BEGIN
    SELECT t.ExtensionTypeID, t.Name, t.Description, t.ImagePath FROM ExtensionComponents t
     WHERE t.UserModuleID = UserModuleID ORDER BY t.Name, t.ExtensionTypeID;
END$$

CREATE PROCEDURE usp_ExtensionComponentDelete(IN ExtensionComponentId INT)
BEGIN
    DELETE FROM ExtensionComponents WHERE ExtensionComponents.ExtensionTypeID = ExtensionComponentId;
END$$

-- Adds an extension; NewID is its id.
CREATE PROCEDURE usp_ExtensionAdd(IN Name VARCHAR(256), IN Description LONGTEXT, IN Installation LONGTEXT, IN FAQ LONGTEXT,
    IN ChangeLog LONGTEXT, IN Version VARCHAR(50), IN License LONGTEXT, IN Type VARCHAR(256), IN ExtensionName VARCHAR(256),
    IN HomePageUrl VARCHAR(500), IN DownloadUrl VARCHAR(500), IN DemoUrl VARCHAR(500), IN DocumentationUrl VARCHAR(500),
    IN LicensePageUrl VARCHAR(500), IN SupportForumUrl VARCHAR(500), IN ExtensionPath VARCHAR(500),
    IN ExtensionCompatibility VARCHAR(1000), IN ExtensionIncludes VARCHAR(1000), IN ExtensionCategoryID INT,
    IN IsApproved TINYINT(1), IN IsActive TINYINT(1), IN AddedBy VARCHAR(256), IN AllowComment TINYINT(1),
    IN PortalID INT, IN UserModuleID INT, OUT NewID INT)
BEGIN
    INSERT INTO Extensions (Name, ExtensionName, Description, Installation, FAQ, ChangeLog, Version, License, Type,
        HomePageUrl, DownloadUrl, DemoUrl, DocumentationUrl, LicensePageUrl, SupportForumUrl, ExtensionPath,
        ExtensionCompatibility, ExtensionIncludes, ExtensionCategoryID, IsApproved, IsActive, AllowComment,
        PortalID, UserModuleID, AddedBy, AddedOn)
    VALUES (Name, ExtensionName, Description, Installation, FAQ, ChangeLog, Version, License, Type,
        HomePageUrl, DownloadUrl, DemoUrl, DocumentationUrl, LicensePageUrl, SupportForumUrl, ExtensionPath,
        ExtensionCompatibility, ExtensionIncludes, ExtensionCategoryID, IsApproved, IsActive, AllowComment,
        PortalID, UserModuleID, AddedBy, NOW());
    SET NewID = LAST_INSERT_ID();
END$$

CREATE PROCEDURE usp_ExtensionDeveloperAdd(IN DeveloperName VARCHAR(256), IN PrimaryContact VARCHAR(256), IN ExtensionID INT,
    IN SecondaryContact VARCHAR(256), IN IsActive TINYINT(1), IN AddedBy VARCHAR(256), IN UserModuleID INT, IN PortalID INT)
BEGIN
    INSERT INTO ExtensionDevelopers (ExtensionID, DeveloperName, PrimaryContact, SecondaryContact, IsActive,
        PortalID, UserModuleID, AddedBy, AddedOn)
    VALUES (ExtensionID, DeveloperName, PrimaryContact, SecondaryContact, IsActive, PortalID, UserModuleID, AddedBy, NOW());
END$$

CREATE PROCEDURE usp_ExtensionTagsAdd(IN ExtensionID INT, IN ExtensionTagTitle VARCHAR(256), IN IsActive TINYINT(1),
    IN AddedBy VARCHAR(256), IN UserModuleID INT, IN PortalID INT)
BEGIN
    INSERT INTO ExtensionTags (ExtensionID, ExtensionTagTitle, IsActive, PortalID, UserModuleID, AddedBy, AddedOn)
    VALUES (ExtensionID, ExtensionTagTitle, IsActive, PortalID, UserModuleID, AddedBy, NOW());
END$$

CREATE PROCEDURE usp_ExtensionImageAdd(IN ImageName VARCHAR(256), IN ImagePath VARCHAR(500), IN IsThumbNail TINYINT(1),
    IN ExtensionID INT, IN IsActive TINYINT(1), IN AddedBy VARCHAR(256), IN UserModuleID INT, IN PortalID INT)
BEGIN
    INSERT INTO ExtensionImages (ExtensionID, ImageName, ImagePath, IsThumbNail, IsActive, PortalID, UserModuleID, AddedBy, AddedOn)
    VALUES (ExtensionID, ImageName, ImagePath, IsThumbNail, IsActive, PortalID, UserModuleID, AddedBy, NOW());
END$$

CREATE PROCEDURE usp_ExtensionUpdate(IN ExtensionID INT, IN Name VARCHAR(256), IN ExtensionName VARCHAR(256),
    IN Description LONGTEXT, IN Installation LONGTEXT, IN FAQ LONGTEXT, IN ChangeLog LONGTEXT, IN Version VARCHAR(50),
    IN License LONGTEXT, IN Type VARCHAR(256), IN HomePageUrl VARCHAR(500), IN DownloadUrl VARCHAR(500),
    IN DemoUrl VARCHAR(500), IN DocumentationUrl VARCHAR(500), IN LicensePageUrl VARCHAR(500),
    IN SupportForumUrl VARCHAR(500), IN ExtensionPath VARCHAR(500), IN ExtensionCompatibility VARCHAR(1000),
    IN ExtensionIncludes VARCHAR(1000), IN ExtensionCategoryID INT, IN IsApproved TINYINT(1), IN IsActive TINYINT(1),
    IN AddedBy VARCHAR(256), IN AllowComment TINYINT(1), IN PortalID INT, IN UserModuleID INT)
BEGIN
    UPDATE Extensions e
       SET e.Name = Name, e.ExtensionName = ExtensionName, e.Description = Description, e.Installation = Installation,
           e.FAQ = FAQ, e.ChangeLog = ChangeLog, e.Version = Version, e.License = License, e.Type = Type,
           e.HomePageUrl = HomePageUrl, e.DownloadUrl = DownloadUrl, e.DemoUrl = DemoUrl,
           e.DocumentationUrl = DocumentationUrl, e.LicensePageUrl = LicensePageUrl, e.SupportForumUrl = SupportForumUrl,
           e.ExtensionPath = ExtensionPath, e.ExtensionCompatibility = ExtensionCompatibility,
           e.ExtensionIncludes = ExtensionIncludes, e.ExtensionCategoryID = ExtensionCategoryID,
           e.IsApproved = IsApproved, e.IsActive = IsActive, e.AllowComment = AllowComment,
           e.UpdatedBy = AddedBy, e.UpdatedOn = NOW()
     WHERE e.ExtensionID = ExtensionID;
END$$

CREATE PROCEDURE usp_ExtensionDeveloperUpdate(IN DeveloperName VARCHAR(256), IN PrimaryContact VARCHAR(256), IN ExtensionID INT,
    IN SecondaryContact VARCHAR(256), IN IsActive TINYINT(1), IN AddedBy VARCHAR(256), IN UserModuleID INT, IN PortalID INT)
BEGIN
    UPDATE ExtensionDevelopers d
       SET d.DeveloperName = DeveloperName, d.PrimaryContact = PrimaryContact, d.SecondaryContact = SecondaryContact,
           d.IsActive = IsActive
     WHERE d.ExtensionID = ExtensionID;
END$$

-- The update's tags and images: those the extension lacks are added (tags by title, images by name); an image it has
-- takes the new path and thumbnail flag.
CREATE PROCEDURE usp_ExtensionTagsUpdate(IN ExtensionID INT, IN ExtensionTagTitle VARCHAR(256), IN IsActive TINYINT(1),
    IN AddedBy VARCHAR(256), IN UserModuleID INT, IN PortalID INT)
BEGIN
    IF NOT EXISTS (SELECT 1 FROM ExtensionTags t WHERE t.ExtensionID = ExtensionID AND t.ExtensionTagTitle = ExtensionTagTitle) THEN
        CALL usp_ExtensionTagsAdd(ExtensionID, ExtensionTagTitle, IsActive, AddedBy, UserModuleID, PortalID);
    END IF;
END$$

CREATE PROCEDURE usp_ExtensionImageUpdate(IN ImageName VARCHAR(256), IN ImagePath VARCHAR(500), IN IsThumbNail TINYINT(1),
    IN ExtensionID INT, IN IsActive TINYINT(1), IN AddedBy VARCHAR(256), IN UserModuleID INT, IN PortalID INT)
BEGIN
    IF EXISTS (SELECT 1 FROM ExtensionImages i WHERE i.ExtensionID = ExtensionID AND i.ImageName = ImageName) THEN
        UPDATE ExtensionImages i SET i.ImagePath = ImagePath, i.IsThumbNail = IsThumbNail, i.IsActive = IsActive
         WHERE i.ExtensionID = ExtensionID AND i.ImageName = ImageName;
    ELSE
        CALL usp_ExtensionImageAdd(ImageName, ImagePath, IsThumbNail, ExtensionID, IsActive, AddedBy, UserModuleID, PortalID);
    END IF;
END$$

-- Deletes an extension with its developer, tags, images, reviews and ratings.
CREATE PROCEDURE usp_ExtensionDelete(IN ExtensionID INT)
BEGIN
    DELETE FROM ExtensionDevelopers WHERE ExtensionDevelopers.ExtensionID = ExtensionID;
    DELETE FROM ExtensionTags WHERE ExtensionTags.ExtensionID = ExtensionID;
    DELETE FROM ExtensionImages WHERE ExtensionImages.ExtensionID = ExtensionID;
    DELETE FROM ExtensionReviews WHERE ExtensionReviews.ExtensionID = ExtensionID;
    DELETE FROM ExtensionRatings WHERE ExtensionRatings.ExtensionID = ExtensionID;
    DELETE FROM Extensions WHERE Extensions.ExtensionID = ExtensionID;
END$$

-- Deletes the images of that name.
CREATE PROCEDURE usp_ExtensionImageDelete(IN Image VARCHAR(256))
BEGIN
    DELETE FROM ExtensionImages WHERE ExtensionImages.ImageName = Image;
END$$

CREATE PROCEDURE usp_ExtensionTagDeleteWithID(IN TagID INT)
BEGIN
    DELETE FROM ExtensionTags WHERE ExtensionTags.ExtensionTagID = TagID;
END$$

-- Lists, newest first. The module's admin list holds every extension; the users' lists only approved ones.
CREATE PROCEDURE usp_ExtensionsGetAll(IN UserModuleID INT)
BEGIN
    SELECT * FROM ExtensionList l WHERE l.UserModuleID = UserModuleID ORDER BY l.AddedOn DESC, l.ExtensionID DESC;
END$$

CREATE PROCEDURE usp_ExtensionsGetByCategory(IN ExtensionCategoryID INT)
BEGIN
    SELECT * FROM ExtensionList l WHERE l.ExtensionCategoryID = ExtensionCategoryID AND l.IsApproved = 1
     ORDER BY l.AddedOn DESC, l.ExtensionID DESC;
END$$

CREATE PROCEDURE usp_ExtensionsGetByUserWithCategory(IN CategoryID INT, IN UserModuleID INT)
BEGIN
    SELECT * FROM ExtensionList l WHERE l.UserModuleID = UserModuleID AND l.ExtensionCategoryID = CategoryID AND l.IsApproved = 1
     ORDER BY l.AddedOn DESC, l.ExtensionID DESC;
END$$

-- FilteredID is a VersionId: the approved extensions compatible with that version.
CREATE PROCEDURE usp_ExtensionsGetByFilter(IN FilteredID INT, IN UserModuleID INT)
BEGIN
    SELECT * FROM ExtensionList l
     WHERE l.UserModuleID = UserModuleID AND FIND_IN_SET(FilteredID, l.ExtensionCompatibility) > 0 AND l.IsApproved = 1
     ORDER BY l.AddedOn DESC, l.ExtensionID DESC;
END$$

CREATE PROCEDURE usp_ExtensionsGetByUser(IN UserModuleID INT)
BEGIN
    SELECT * FROM ExtensionList l WHERE l.UserModuleID = UserModuleID AND l.IsApproved = 1
     ORDER BY l.AddedOn DESC, l.ExtensionID DESC;
END$$

-- The user's approved extensions.
CREATE PROCEDURE usp_ExtensionsGetMyList(IN UserModuleID INT, IN userName VARCHAR(256))
BEGIN
    SELECT * FROM ExtensionList l WHERE l.UserModuleID = UserModuleID AND l.AddedBy = userName AND l.IsApproved = 1
     ORDER BY l.AddedOn DESC, l.ExtensionID DESC;
END$$

-- Every extension of the user, each row with the counts of the user's approved, pending and all extensions.
CREATE PROCEDURE usp_ExtensionsGetMyAllList(IN UserModuleID INT, IN userName VARCHAR(256))
BEGIN
    SELECT l.*,
           (SELECT COUNT(*) FROM Extensions e WHERE e.UserModuleID = UserModuleID AND e.AddedBy = userName AND e.IsApproved = 1) AS ExtensionApproved,
           (SELECT COUNT(*) FROM Extensions e WHERE e.UserModuleID = UserModuleID AND e.AddedBy = userName AND e.IsApproved = 0) AS ExtensionPending,
           (SELECT COUNT(*) FROM Extensions e WHERE e.UserModuleID = UserModuleID AND e.AddedBy = userName) AS TotalExtension
      FROM ExtensionList l WHERE l.UserModuleID = UserModuleID AND l.AddedBy = userName
     ORDER BY l.AddedOn DESC, l.ExtensionID DESC;
END$$

-- Approved extensions whose name or description holds the text, in the category (0: in any).
CREATE PROCEDURE usp_ExtensionsGetSearchlist(IN SearchText VARCHAR(256), IN CategoryID INT)
BEGIN
    SELECT * FROM ExtensionList l
     WHERE (l.Name LIKE CONCAT('%', SearchText, '%') OR l.Description LIKE CONCAT('%', SearchText, '%'))
       AND (CategoryID = 0 OR l.ExtensionCategoryID = CategoryID) AND l.IsApproved = 1
     ORDER BY l.AddedOn DESC, l.ExtensionID DESC;
END$$

-- One extension.
CREATE PROCEDURE usp_ExtensionGetDetails(IN ExtensionID INT, IN UserModuleID INT)
BEGIN
    SELECT * FROM ExtensionList l WHERE l.ExtensionID = ExtensionID AND l.UserModuleID = UserModuleID;
END$$

CREATE PROCEDURE usp_ExtensionGetExtension(IN ExtensionID INT)
BEGIN
    SELECT l.*, l.CategoryName AS ExtensionCategory, l.ImagePath AS Thumbnail FROM ExtensionList l WHERE l.ExtensionID = ExtensionID;
END$$

CREATE PROCEDURE usp_ExtensionGetOwner(IN ExtensionID INT)
BEGIN
    SELECT e.ExtensionID, e.Name, e.AddedBy FROM Extensions e WHERE e.ExtensionID = ExtensionID;
END$$

-- The developer of the extension, with the e-mail address of the user who added it (UserEmailAddress).
CREATE PROCEDURE usp_ExtensionGetUserEmail(IN ExtensionID INT)
BEGIN
    SELECT d.ExtensionDeveloperID, d.DeveloperName, d.PrimaryContact, d.SecondaryContact, d.IsActive, e.AddedBy,
           e.PortalID, e.UserModuleID, u.Email AS UserEmailAddress
      FROM Extensions e
      LEFT JOIN ExtensionDevelopers d ON d.ExtensionID = e.ExtensionID
      LEFT JOIN Users u ON u.UserName = e.AddedBy
     WHERE e.ExtensionID = ExtensionID;
END$$

-- The users who have reviewed the extension.
CREATE PROCEDURE usp_ExtensionExistingUserGet(IN ExtensionID INT)
BEGIN
    SELECT DISTINCT v.AddedBy FROM ExtensionReviews v WHERE v.ExtensionID = ExtensionID ORDER BY v.AddedBy;
END$$

CREATE PROCEDURE usp_ExtensionImagesGet(IN ExtensionID INT)
BEGIN
    SELECT i.ExtensionImageID, i.ImageName, i.ImagePath, i.IsThumbNail FROM ExtensionImages i
     WHERE i.ExtensionID = ExtensionID ORDER BY i.ExtensionImageID;
END$$

CREATE PROCEDURE usp_ExtensionImageGet(IN ExtensionID INT)
BEGIN
    SELECT i.ImageName FROM ExtensionImages i WHERE i.ExtensionID = ExtensionID ORDER BY i.ExtensionImageID;
END$$

CREATE PROCEDURE usp_ExtensionTagsGet(IN ExtensionID INT)
BEGIN
    SELECT t.ExtensionID, t.ExtensionTagID, t.ExtensionTagTitle FROM ExtensionTags t
     WHERE t.ExtensionID = ExtensionID ORDER BY t.ExtensionTagID;
END$$

-- The components named in the extension's ExtensionIncludes, the versions in its ExtensionCompatibility.
CREATE PROCEDURE usp_ExtensionComponentsGet(IN ExtensionID INT)
BEGIN
    SELECT t.ExtensionTypeID, t.Name, t.ImagePath FROM Extensions e
      JOIN ExtensionComponents t ON FIND_IN_SET(t.ExtensionTypeID, e.ExtensionIncludes) > 0
     WHERE e.ExtensionID = ExtensionID ORDER BY t.Name, t.ExtensionTypeID;
END$$

CREATE PROCEDURE usp_ExtensionCompatibilityGet(IN ExtensionID INT)
BEGIN
    SELECT v.VersionId, v.Name, v.ImagePath FROM Extensions e
      JOIN ExtensionVersions v ON FIND_IN_SET(v.VersionId, e.ExtensionCompatibility) > 0
     WHERE e.ExtensionID = ExtensionID ORDER BY v.Name, v.VersionId;
END$$

-- Reviews.
CREATE PROCEDURE usp_ExtensionCommentsAdd(IN ExtensionID INT, IN CommentedByName VARCHAR(256), IN CommentedByEmail VARCHAR(256),
    IN CommentedByWebsite VARCHAR(500), IN CommentByClientIP VARCHAR(50), IN Comment LONGTEXT, IN Rating INT,
    IN IsApproved TINYINT(1), IN AddedBy VARCHAR(256), IN UserModuleID INT)
BEGIN
    INSERT INTO ExtensionReviews (ExtensionID, CommentedByName, CommentedByEmail, CommentedByWebsite, CommentByClientIP,
        Comment, Rating, IsApproved, UserModuleID, AddedBy, AddedOn)
    VALUES (ExtensionID, CommentedByName, CommentedByEmail, CommentedByWebsite, CommentByClientIP,
        Comment, Rating, IsApproved, UserModuleID, AddedBy, NOW());
END$$

-- The extension's newest NoOfCommnets reviews whose IsApproved is the one asked for (1 approved, 0 not).
CREATE PROCEDURE usp_ExtensionCommentsGet(IN ExtensionID INT, IN IsApproved INT, IN UserModuleID INT, IN NoOfCommnets INT)
BEGIN
    SELECT v.ExtensionReviewID, v.ExtensionID, v.Comment, v.CommentedByName, v.CommentedByEmail, v.CommentedByWebsite,
           v.CommentByClientIP, v.Rating, e.AllowComment, v.AddedBy, v.AddedOn
      FROM ExtensionReviews v JOIN Extensions e ON e.ExtensionID = v.ExtensionID
     WHERE v.ExtensionID = ExtensionID AND v.IsApproved = IsApproved
     ORDER BY v.AddedOn DESC, v.ExtensionReviewID DESC
     LIMIT NoOfCommnets;
END$$

-- Every review of the extension, for moderation.
CREATE PROCEDURE usp_ExtensionGetReview(IN ExtensionID INT)
BEGIN
    SELECT v.ExtensionReviewID, v.ExtensionID, v.Comment, v.CommentedByName, v.CommentedByEmail, v.CommentedByWebsite,
           v.IsApproved
      FROM ExtensionReviews v WHERE v.ExtensionID = ExtensionID ORDER BY v.ExtensionReviewID;
END$$

-- Every review of the module's extensions, with the extension's name.
CREATE PROCEDURE usp_ExtensionReviewGetAll(IN UserModuleID INT, IN PortalID INT)
BEGIN
    SELECT v.ExtensionReviewID, v.ExtensionID, e.Name, v.Comment, v.CommentedByName, v.CommentedByEmail, v.IsApproved
      FROM ExtensionReviews v JOIN Extensions e ON e.ExtensionID = v.ExtensionID
     WHERE e.UserModuleID = UserModuleID AND e.PortalID = PortalID
     ORDER BY v.AddedOn DESC, v.ExtensionReviewID DESC;
END$$

CREATE PROCEDURE usp_ExtensionReviewApprove(IN ExtensionReviewID INT, IN IsApproved TINYINT(1))
BEGIN
    UPDATE ExtensionReviews v SET v.IsApproved = IsApproved WHERE v.ExtensionReviewID = ExtensionReviewID;
END$$

CREATE PROCEDURE usp_ExtensionReviewUpdate(IN ExtensionReviewID INT, IN Comment LONGTEXT, IN UpdatedBy VARCHAR(256))
BEGIN
    UPDATE ExtensionReviews v SET v.Comment = Comment, v.UpdatedBy = UpdatedBy, v.UpdatedOn = NOW()
     WHERE v.ExtensionReviewID = ExtensionReviewID;
END$$

CREATE PROCEDURE usp_ExtensionReviewDelete(IN ExtensionReviewID INT, IN DeletedBy VARCHAR(256))
BEGIN
    DELETE FROM ExtensionReviews WHERE ExtensionReviews.ExtensionReviewID = ExtensionReviewID;
END$$

CREATE PROCEDURE usp_ExtensionCommentDelete(IN ReviewID INT)
BEGIN
    DELETE FROM ExtensionReviews WHERE ExtensionReviews.ExtensionReviewID = ReviewID;
END$$

CREATE PROCEDURE usp_ExtensionsOpenCloseReview(IN ExtensionID INT, IN IsReviewOpen TINYINT(1))
BEGIN
    UPDATE Extensions e SET e.IsReviewOpen = IsReviewOpen WHERE e.ExtensionID = ExtensionID;
END$$

CREATE PROCEDURE usp_ExtensionsApprove(IN ExtensionID INT, IN IsApproved TINYINT(1))
BEGIN
    UPDATE Extensions e SET e.IsApproved = IsApproved WHERE e.ExtensionID = ExtensionID;
END$$

-- Count: the extension's ratings made in the Time hours before CurrentTime from that IP (IsIPTracked) or by that user.
CREATE PROCEDURE usp_ExtensionStarRatingCheckPreviousRating(IN UserName VARCHAR(256), IN IP VARCHAR(50), IN Time FLOAT,
    IN ExtensionID INT, IN IsIPTracked TINYINT(1), IN CurrentTime DATETIME, OUT Count INT)
BEGIN
    SELECT COUNT(*) INTO Count FROM ExtensionRatings r
     WHERE r.ExtensionID = ExtensionID AND r.IsRating = 1
       AND r.AddedOn >= DATE_SUB(CurrentTime, INTERVAL ROUND(Time * 3600) SECOND)
       AND ((IsIPTracked = 1 AND r.IP = IP) OR (IsIPTracked = 0 AND r.AddedBy = UserName));
END$$

CREATE PROCEDURE usp_ExtensionRatingAdd(IN ExtensionID INT, IN IP VARCHAR(50), IN IsLiked TINYINT(1), IN Rating INT,
    IN AddedBy VARCHAR(256), IN IsRating TINYINT(1), IN UserModuleID INT)
BEGIN
    INSERT INTO ExtensionRatings (ExtensionID, IP, IsLiked, Rating, IsRating, UserModuleID, AddedBy, AddedOn)
    VALUES (ExtensionID, IP, IsLiked, Rating, IsRating, UserModuleID, AddedBy, NOW());
END$$

-- Count: the extension's average star rating, rounded (0 when unrated).
CREATE PROCEDURE usp_ExtensionRatingGetAverage(IN ExtensionID INT, OUT Count INT)
BEGIN
    SELECT l.Rating INTO Count FROM ExtensionList l WHERE l.ExtensionID = ExtensionID;
END$$

-- Counts a download; CurrentCount is the new count.
CREATE PROCEDURE usp_ExtensionsUpdateDownloadCount(IN ExtensionID INT, OUT CurrentCount INT)
BEGIN
    UPDATE Extensions e SET e.DownloadCount = e.DownloadCount + 1 WHERE e.ExtensionID = ExtensionID;
    SELECT e.DownloadCount INTO CurrentCount FROM Extensions e WHERE e.ExtensionID = ExtensionID;
END$$

-- Settings: one row per key of a module.
CREATE PROCEDURE usp_ExtensionSettingAddUpdate(IN UserModuleID INT, IN SettingKey VARCHAR(256), IN SettingValue LONGTEXT,
    IN IsActive TINYINT(1), IN PortalID INT, IN UpdatedBy VARCHAR(256), IN AddedBy VARCHAR(256))
BEGIN
    IF EXISTS (SELECT 1 FROM ExtensionSettings s
                WHERE s.PortalID = PortalID AND s.UserModuleID = UserModuleID AND s.SettingKey = SettingKey) THEN
        UPDATE ExtensionSettings s SET s.SettingValue = SettingValue, s.IsActive = IsActive, s.UpdatedBy = UpdatedBy,
               s.UpdatedOn = NOW()
         WHERE s.PortalID = PortalID AND s.UserModuleID = UserModuleID AND s.SettingKey = SettingKey;
    ELSE
        INSERT INTO ExtensionSettings (SettingKey, SettingValue, IsActive, PortalID, UserModuleID, AddedBy, AddedOn)
        VALUES (SettingKey, SettingValue, IsActive, PortalID, UserModuleID, AddedBy, NOW());
    END IF;
END$$

-- The module's settings by key; GetExtensionSetting reads the first.
CREATE PROCEDURE usp_ExtensionSettingGetAll(IN UserModuleID INT, IN PortalID INT)
BEGIN
    SELECT s.SettingKey, s.SettingValue, s.IsActive, s.AddedBy, s.PortalID, s.UserModuleID FROM ExtensionSettings s
     WHERE s.PortalID = PortalID AND s.UserModuleID = UserModuleID ORDER BY s.SettingKey;
END$$

DELIMITER ;
