-- Blog (001): tables, default settings and the procedures BlogDataContext and SearchResult call.
-- MariaDB. Re-runnable: drops its own objects first.
-- Procedure parameters shadow columns of the same name, so columns are always written with their table's alias.
-- Settings: a BlogSetting row is a named category (General, Post, ...) of a portal, on or off; its
-- BlogSettingValue rows hold key/value pairs per portal and user module. Portal 0 holds the defaults:
-- its categories stand for every portal that has none of its own, and its values (user module 0)
-- stand for every portal and user module that has saved none under a category.

DROP PROCEDURE IF EXISTS sp_GetBlogSettingCountbyPortalID;
DROP PROCEDURE IF EXISTS sp_BlogSettingGetByKey;
DROP PROCEDURE IF EXISTS sp_GetBlogSettingValueCountbyPortalID;
DROP PROCEDURE IF EXISTS sp_BlogGetSettingKeyValueBySettingID;
DROP PROCEDURE IF EXISTS sp_BlogSettingGetAllByPortalID;
DROP PROCEDURE IF EXISTS sp_BlogSettingCount;
DROP PROCEDURE IF EXISTS sp_BlogSettingAdd;
DROP PROCEDURE IF EXISTS sp_BlogSettingValueInsert;
DROP PROCEDURE IF EXISTS sp_BlogSettingValueUpdate;
DROP PROCEDURE IF EXISTS sp_BlogPostGetAll;
DROP PROCEDURE IF EXISTS sp_BlogPostGetByBlogPostID;
DROP PROCEDURE IF EXISTS sp_BlogPostGetByCategory;
DROP PROCEDURE IF EXISTS sp_BlogPostGetByTags;
DROP PROCEDURE IF EXISTS sp_BlogPostGetByDate;
DROP PROCEDURE IF EXISTS sp_BlogPostGetByBloggers;
DROP PROCEDURE IF EXISTS sp_BlogPostGetForRSS;
DROP PROCEDURE IF EXISTS sp_BlogPostGetByCategoryIDS;
DROP PROCEDURE IF EXISTS sp_BlogTagsGetByBlogPostID;
DROP PROCEDURE IF EXISTS sp_BlogCategoryGetByBlogPostID;
DROP PROCEDURE IF EXISTS sp_BlogPostGetSingleImage;
DROP PROCEDURE IF EXISTS sp_BlogPostGetDocumentByBlogPostID;
DROP PROCEDURE IF EXISTS sp_BlogPostGetPhotoByBlogPostID;
DROP PROCEDURE IF EXISTS sp_BlogPostGetVideoByBlogPostID;
DROP PROCEDURE IF EXISTS sp_BlogPostLikeGetByBlogPostID;
DROP PROCEDURE IF EXISTS sp_BlogPostGetAllRating;
DROP PROCEDURE IF EXISTS sp_BlogPostGetCommentsByBlogPostID;
DROP PROCEDURE IF EXISTS sp_BlogPostCommentsGetPArentByBlogPostID;
DROP PROCEDURE IF EXISTS sp_BlogPostCommentGetChildByParentID;
DROP PROCEDURE IF EXISTS sp_BlogPostCommentDeepCount;
DROP PROCEDURE IF EXISTS sp_BlogPostCommentAdd;
DROP PROCEDURE IF EXISTS sp_BlogPostCommentGetEmailAddressByBlogPostID;
DROP PROCEDURE IF EXISTS sp_BlogPostGetRecentComments;
DROP PROCEDURE IF EXISTS sp_BlogBlackListAdd;
DROP PROCEDURE IF EXISTS sp_BlogBlackListSelect;
DROP PROCEDURE IF EXISTS sp_BlogArchiveGetYear;
DROP PROCEDURE IF EXISTS sp_BlogArchiveGetMonth;
DROP PROCEDURE IF EXISTS sp_BlogPostGetAllTags;
DROP PROCEDURE IF EXISTS sp_BlogTagsGetAll;
DROP PROCEDURE IF EXISTS sp_BlogTagUpdate;
DROP PROCEDURE IF EXISTS sp_BlogTagDeleteByBlogTagID;
DROP PROCEDURE IF EXISTS sp_BlogRollGetAll;
DROP PROCEDURE IF EXISTS sp_BlogRollCheckTitle;
DROP PROCEDURE IF EXISTS sp_BlogRollAdd;
DROP PROCEDURE IF EXISTS sp_BlogRollUpdate;
DROP PROCEDURE IF EXISTS sp_BlogRollDelete;
DROP PROCEDURE IF EXISTS sp_BlogRollGetByBlogRollTitle;
DROP PROCEDURE IF EXISTS sp_BlogSearch;

DROP TABLE IF EXISTS BlogSettingValue;
DROP TABLE IF EXISTS BlogSetting;
DROP TABLE IF EXISTS BlogPostTag;
DROP TABLE IF EXISTS BlogTag;
DROP TABLE IF EXISTS BlogPostCategory;
DROP TABLE IF EXISTS BlogCategory;
DROP TABLE IF EXISTS BlogPostImage;
DROP TABLE IF EXISTS BlogPostDocument;
DROP TABLE IF EXISTS BlogPostVideo;
DROP TABLE IF EXISTS BlogPostRating;
DROP TABLE IF EXISTS BlogPostComment;
DROP TABLE IF EXISTS BlogBlackList;
DROP TABLE IF EXISTS BlogRoll;
DROP TABLE IF EXISTS BlogPost;

CREATE TABLE BlogSetting (
    BlogSettingID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    PortalID INT NOT NULL,
    SettingName VARCHAR(100) NOT NULL,
    IsActive TINYINT(1) NOT NULL DEFAULT 1,
    AddedBy VARCHAR(256) NULL,
    UpdatedBy VARCHAR(256) NULL
);

CREATE TABLE BlogSettingValue (
    BlogSettingValueID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    BlogSettingID INT NOT NULL,
    PortalID INT NOT NULL,
    UserModuleID INT NOT NULL,
    SettingKey VARCHAR(256) NOT NULL,
    SettingValue LONGTEXT NULL,
    AddedBy VARCHAR(256) NULL,
    UpdatedBy VARCHAR(256) NULL
);

CREATE TABLE BlogPost (
    BlogPostID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    PortalID INT NOT NULL,
    UserModuleID INT NOT NULL,
    BlogPostTitle VARCHAR(500) NOT NULL,
    BlogPostShortDescription LONGTEXT NULL,
    BlogPostLongDescription LONGTEXT NULL,
    IsActive TINYINT(1) NOT NULL DEFAULT 1,
    AddedBy VARCHAR(256) NULL,
    AddedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE BlogCategory (
    PostCategoryTypeID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    PortalID INT NOT NULL,
    UserModuleID INT NOT NULL,
    PostCategoryTypeTitle VARCHAR(256) NOT NULL
);

-- A post's categories (PostCategoryID is a BlogCategory's PostCategoryTypeID).
CREATE TABLE BlogPostCategory (
    BlogPostID INT NOT NULL,
    PostCategoryID INT NOT NULL,
    PRIMARY KEY (BlogPostID, PostCategoryID)
);

CREATE TABLE BlogTag (
    BlogTagID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    PortalID INT NOT NULL,
    UserModuleID INT NOT NULL,
    BlogTagTitle VARCHAR(256) NOT NULL,
    IsActive TINYINT(1) NOT NULL DEFAULT 1,
    AddedBy VARCHAR(256) NULL,
    AddedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    UpdatedBy VARCHAR(256) NULL
);

CREATE TABLE BlogPostTag (
    BlogPostID INT NOT NULL,
    BlogTagID INT NOT NULL,
    PRIMARY KEY (BlogPostID, BlogTagID)
);

CREATE TABLE BlogPostImage (
    BlogPostImageID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    BlogPostID INT NOT NULL,
    SmallImagePath VARCHAR(500) NOT NULL,
    LargeImagePath VARCHAR(500) NOT NULL,
    ImageExtension VARCHAR(10) NOT NULL
);

CREATE TABLE BlogPostDocument (
    BlogPostDocumentID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    BlogPostID INT NOT NULL,
    DocumentPath VARCHAR(500) NOT NULL,
    DocumentExtension VARCHAR(10) NOT NULL
);

CREATE TABLE BlogPostVideo (
    BlogPostVideoID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    BlogPostID INT NOT NULL,
    VideoPath VARCHAR(500) NOT NULL,
    VideoExtension VARCHAR(10) NOT NULL
);

-- Star ratings (IsStar 1, Rating the stars given) and thumb ratings (IsStar 0, Rating 1 like, 0 dislike).
CREATE TABLE BlogPostRating (
    BlogPostRatingID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    BlogPostID INT NOT NULL,
    PortalID INT NOT NULL,
    IsStar TINYINT(1) NOT NULL,
    Rating INT NOT NULL,
    AddedBy VARCHAR(256) NULL,
    IPAddress VARCHAR(50) NULL,
    AddedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- ParentID 0: a comment on the post itself, else a reply to that comment.
CREATE TABLE BlogPostComment (
    BlogPostCommentID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    BlogPostID INT NOT NULL,
    ParentID INT NOT NULL DEFAULT 0,
    CommentedByName VARCHAR(256) NOT NULL,
    CommentedByEmail VARCHAR(256) NOT NULL,
    CommentedByURL VARCHAR(500) NULL,
    CommentedByIP VARCHAR(50) NULL,
    BlogPostComment LONGTEXT NOT NULL,
    IsApproved TINYINT(1) NOT NULL,
    IsNotify TINYINT(1) NOT NULL,
    PortalID INT NOT NULL,
    AddedBy VARCHAR(256) NULL,
    AddedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE BlogBlackList (
    BlogBlackListID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    IPAddress VARCHAR(50) NULL,
    Email VARCHAR(256) NULL,
    UserName VARCHAR(256) NULL,
    BlogComment LONGTEXT NULL,
    UserModuleID INT NOT NULL,
    PortalID INT NOT NULL,
    AddedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE BlogRoll (
    BlogRollID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    BlogRollTitle VARCHAR(256) NOT NULL,
    BlogRoleWebsite VARCHAR(500) NULL,
    BlogRollDescrtion LONGTEXT NULL,
    IsActive TINYINT(1) NOT NULL,
    UserModuleID INT NOT NULL,
    PortalID INT NOT NULL,
    AddedBy VARCHAR(256) NULL,
    UpdatedBy VARCHAR(256) NULL
);

-- The default setting categories (portal 0), all on.
INSERT INTO BlogSetting (PortalID, SettingName, IsActive, AddedBy) VALUES
    (0, 'General', 1, 'system'), (0, 'Post', 1, 'system'), (0, 'Comment', 1, 'system'), (0, 'Search', 1, 'system'),
    (0, 'RecentPost', 1, 'system'), (0, 'RecentComment', 1, 'system'), (0, 'Tag', 1, 'system'), (0, 'Category', 1, 'system'),
    (0, 'Archive', 1, 'system'), (0, 'Blogger', 1, 'system'), (0, 'BlogRoll', 1, 'system'), (0, 'Template', 1, 'system'),
    (0, 'RSS', 1, 'system'), (0, 'RelatedPost', 1, 'system'), (0, 'RatingController', 1, 'system');

-- The default values the views read (portal 0, user module 0), in the order the views apply them.
INSERT INTO BlogSettingValue (BlogSettingID, PortalID, UserModuleID, SettingKey, SettingValue, AddedBy)
SELECT s.BlogSettingID, 0, 0, d.SettingKey, d.SettingValue, 'system'
FROM BlogSetting s JOIN (
    SELECT 1 AS Seq, 'General' AS SettingName, 'BlogTitle' AS SettingKey, 'Blog' AS SettingValue
    UNION ALL SELECT 2, 'General', 'DateFormat', 'd'
    UNION ALL SELECT 3, 'General', 'BlogEmail', ''
    UNION ALL SELECT 10, 'Post', 'NumberOfPostPerPage', '10'
    UNION ALL SELECT 11, 'Post', 'DisplayAuthorOnListing', 'Yes'
    UNION ALL SELECT 12, 'Post', 'DisplayCategoryOnListing', 'Yes'
    UNION ALL SELECT 13, 'Post', 'DisplayTagsOnListing', 'Yes'
    UNION ALL SELECT 14, 'Post', 'DisplayDateOnListing', 'Yes'
    UNION ALL SELECT 15, 'Post', 'DisplayShortDescription', 'Yes'
    UNION ALL SELECT 16, 'Post', 'NumberOfCharacters', '300'
    UNION ALL SELECT 17, 'Post', 'ReadMoreText', 'Read more'
    UNION ALL SELECT 18, 'Post', 'ReadMorePageName', 'Blog'
    UNION ALL SELECT 19, 'Post', 'AllowImageUpload', 'Yes'
    UNION ALL SELECT 20, 'Post', 'AllowDocumentUpload', 'Yes'
    UNION ALL SELECT 21, 'Post', 'AllowVideoUpload', 'Yes'
    UNION ALL SELECT 22, 'Post', 'VideoHeight', '500'
    UNION ALL SELECT 23, 'Post', 'VideoWidth', '600'
    UNION ALL SELECT 24, 'Post', 'DisplayBookMark', 'No'
    UNION ALL SELECT 25, 'Post', 'BookMarkScript', ''
    UNION ALL SELECT 30, 'Comment', 'DisplayComment', 'Yes'
    UNION ALL SELECT 31, 'Comment', 'CloseCommentAfter', '0'
    UNION ALL SELECT 32, 'Comment', 'CommentEditor', 'TextArea'
    UNION ALL SELECT 33, 'Comment', 'FormatEmotion', 'Yes'
    UNION ALL SELECT 34, 'Comment', 'CommentorAllowed', 'All'
    UNION ALL SELECT 35, 'Comment', 'DisplayCaptcha', 'Yes'
    UNION ALL SELECT 36, 'Comment', 'DisplaySubscribeComment', 'Yes'
    UNION ALL SELECT 37, 'Comment', 'MaxNumberOfCommentRootLevel', '0'
    UNION ALL SELECT 38, 'Comment', 'MaxNumberOfCommentDeepLevel', '0'
    UNION ALL SELECT 39, 'Comment', 'IsCommentModerated', 'No'
    UNION ALL SELECT 40, 'Comment', 'ModerateCommentIfNumberOfLinks', '0'
    UNION ALL SELECT 41, 'Comment', 'ModerateIfCommentContains', ''
    UNION ALL SELECT 42, 'Comment', 'RemoveIfCommentContains', ''
    UNION ALL SELECT 43, 'Comment', 'BlackListIfCommentContains', ''
    UNION ALL SELECT 44, 'Comment', 'EmailNotificationOnNewComment', 'No'
    UNION ALL SELECT 45, 'Comment', 'EnableNestedComment', 'Yes'
    UNION ALL SELECT 46, 'Comment', 'DisplayCommentsAtTop', 'ASC'
    UNION ALL SELECT 50, 'Search', 'DisplaySearch', 'Yes'
    UNION ALL SELECT 51, 'Search', 'SearchButtonText', 'Search'
    UNION ALL SELECT 52, 'Search', 'SearchFieldText', 'Search the blog'
    UNION ALL SELECT 53, 'Search', 'ShowUrl', 'Yes'
    UNION ALL SELECT 54, 'Search', 'ShowType', 'Yes'
    UNION ALL SELECT 55, 'Search', 'ShowTags', 'Yes'
    UNION ALL SELECT 56, 'Search', 'ShowCategory', 'Yes'
    UNION ALL SELECT 57, 'Search', 'ShowDescription', 'Yes'
    UNION ALL SELECT 58, 'Search', 'NumberOfCharacter', '200'
    UNION ALL SELECT 59, 'Search', 'NumberOfSearchedResultPerPage', '10'
    UNION ALL SELECT 60, 'RecentComment', 'ShowRecentComment', 'Yes'
    UNION ALL SELECT 61, 'RecentComment', 'RecentCommentTitle', 'Recent Comments'
    UNION ALL SELECT 62, 'RecentComment', 'NumberOfRecentComment', '5'
    UNION ALL SELECT 63, 'RecentComment', 'RecentCommentsAssumptionDays', '30'
    UNION ALL SELECT 70, 'Tag', 'ShowTags', 'Yes'
    UNION ALL SELECT 71, 'Tag', 'TagsTitle', 'Tags'
    UNION ALL SELECT 72, 'Tag', 'TagOrderBy', 'BlogTagTitle'
    UNION ALL SELECT 73, 'Tag', 'TagOrder', 'ASC'
    UNION ALL SELECT 80, 'Archive', 'ShowArchive', 'Yes'
    UNION ALL SELECT 81, 'Archive', 'ArchiveTitle', 'Archive'
    UNION ALL SELECT 82, 'Archive', 'DisplayMonthIn', 'DropDown'
    UNION ALL SELECT 83, 'Archive', 'YearOrder', 'DESC'
    UNION ALL SELECT 84, 'Archive', 'MonthOrder', 'DESC'
    UNION ALL SELECT 90, 'BlogRoll', 'DisplayBlogRoll', 'Yes'
    UNION ALL SELECT 91, 'BlogRoll', 'BlogRollTitle', 'Blogroll'
    UNION ALL SELECT 92, 'BlogRoll', 'DisplayBlogRollOrder', 'ASC'
    UNION ALL SELECT 93, 'BlogRoll', 'MaxNumberOfLink', '0'
    UNION ALL SELECT 100, 'Template', 'PCTemplate', 'Default'
    UNION ALL SELECT 101, 'Template', 'MobileTemplate', 'Default'
    UNION ALL SELECT 110, 'RSS', 'ShowRSS', 'Yes'
    UNION ALL SELECT 111, 'RSS', 'NumberOfFeed', '10'
    UNION ALL SELECT 120, 'RelatedPost', 'ShowRelatedPost', 'Yes'
    UNION ALL SELECT 121, 'RelatedPost', 'RelatedPostTitle', 'Related Posts'
    UNION ALL SELECT 122, 'RelatedPost', 'NumberOfRelatedPost', '5'
    UNION ALL SELECT 123, 'RelatedPost', 'ShowDesc', 'Yes'
    UNION ALL SELECT 124, 'RelatedPost', 'DescriptionLength', '100'
    UNION ALL SELECT 130, 'RatingController', 'DisplayRatingOnListing', 'Yes'
    UNION ALL SELECT 131, 'RatingController', 'DisplayStarRatingWhileListing', 'Yes'
    UNION ALL SELECT 132, 'RatingController', 'DisplayThumbRatingWhileListing', 'Yes'
    UNION ALL SELECT 133, 'RatingController', 'RatingViewDetail', 'Yes'
    UNION ALL SELECT 134, 'RatingController', 'StarRatingType', 'Full'
    UNION ALL SELECT 135, 'RatingController', 'NumberOfStars', '5'
    UNION ALL SELECT 136, 'RatingController', 'RateUpText', 'Like'
    UNION ALL SELECT 137, 'RatingController', 'RateDownText', 'Dislike'
    UNION ALL SELECT 138, 'RatingController', 'VoteText', 'Votes'
    UNION ALL SELECT 139, 'RatingController', 'RatingTracking', 'IP'
    UNION ALL SELECT 140, 'RatingController', 'RatingTrackingTime', '0'
    UNION ALL SELECT 141, 'RatingController', 'StarLabel',
        '0.5:Poor,1:Poor,1.5:Poor,2:Poor,2.5:Fair,3:Fair,3.5:Fair,4:Fair,4.5:Good,5:Good,5.5:Good,6:Good,6.5:Very good,7:Very good,7.5:Very good,8:Very good,8.5:Excellent,9:Excellent,9.5:Excellent,10:Excellent'
) d ON d.SettingName = s.SettingName
WHERE s.PortalID = 0
ORDER BY d.Seq;

DELIMITER $$

-- ---- settings ----

-- How many categories of this name the portal has of its own.
CREATE PROCEDURE sp_GetBlogSettingCountbyPortalID(IN portalID INT, OUT count INT, IN settingName VARCHAR(100))
BEGIN
    SELECT COUNT(*) INTO count FROM BlogSetting s WHERE s.PortalID = portalID AND s.SettingName = settingName;
END$$

CREATE PROCEDURE sp_BlogSettingGetByKey(IN portalID INT, IN settingName VARCHAR(100))
BEGIN
    SELECT s.BlogSettingID, s.IsActive FROM BlogSetting s WHERE s.PortalID = portalID AND s.SettingName = settingName;
END$$

-- How many values the portal's user module keeps under the category; when none, returnSettingID
-- names portal 0's category of the same name, whose values are the defaults.
CREATE PROCEDURE sp_GetBlogSettingValueCountbyPortalID(IN portalID INT, IN userModuleID INT, IN blogSettingID INT,
    OUT count INT, OUT returnSettingID INT)
BEGIN
    SELECT COUNT(*) INTO count FROM BlogSettingValue v
    WHERE v.PortalID = portalID AND v.UserModuleID = userModuleID AND v.BlogSettingID = blogSettingID;
    SET returnSettingID = blogSettingID;
    IF count = 0 THEN
        SELECT d.BlogSettingID INTO returnSettingID FROM BlogSetting d JOIN BlogSetting s ON s.SettingName = d.SettingName
        WHERE s.BlogSettingID = blogSettingID AND d.PortalID = 0 LIMIT 1;
    END IF;
END$$

-- The values the portal's user module keeps under the category, else the defaults of that category.
CREATE PROCEDURE sp_BlogGetSettingKeyValueBySettingID(IN portalID INT, IN blogSettingID INT, IN userModuleID INT)
BEGIN
    IF EXISTS (SELECT 1 FROM BlogSettingValue v
               WHERE v.PortalID = portalID AND v.BlogSettingID = blogSettingID AND v.UserModuleID = userModuleID) THEN
        SELECT v.SettingKey, v.SettingValue FROM BlogSettingValue v
        WHERE v.PortalID = portalID AND v.BlogSettingID = blogSettingID AND v.UserModuleID = userModuleID
        ORDER BY v.BlogSettingValueID;
    ELSE
        SELECT v.SettingKey, v.SettingValue FROM BlogSettingValue v
        JOIN BlogSetting d ON d.BlogSettingID = v.BlogSettingID
        JOIN BlogSetting s ON s.SettingName = d.SettingName
        WHERE s.BlogSettingID = blogSettingID AND d.PortalID = 0 AND v.PortalID = 0 AND v.UserModuleID = 0
        ORDER BY v.BlogSettingValueID;
    END IF;
END$$

-- The portal's categories, else the default ones.
CREATE PROCEDURE sp_BlogSettingGetAllByPortalID(IN portalID INT)
BEGIN
    SELECT s.SettingName, s.IsActive, s.PortalID FROM BlogSetting s
    WHERE s.PortalID = IF(EXISTS (SELECT 1 FROM BlogSetting o WHERE o.PortalID = portalID), portalID, 0)
    ORDER BY s.BlogSettingID;
END$$

CREATE PROCEDURE sp_BlogSettingCount(IN portalID INT)
BEGIN
    SELECT s.BlogSettingID FROM BlogSetting s WHERE s.PortalID = portalID;
END$$

CREATE PROCEDURE sp_BlogSettingAdd(IN portalID INT, IN settingName VARCHAR(100), IN isActive TINYINT(1),
    IN addedBy VARCHAR(256), IN isInsert TINYINT(1))
BEGIN
    IF isInsert THEN
        INSERT INTO BlogSetting (PortalID, SettingName, IsActive, AddedBy) VALUES (portalID, settingName, isActive, addedBy);
    ELSE
        UPDATE BlogSetting s SET s.IsActive = isActive, s.UpdatedBy = addedBy
        WHERE s.PortalID = portalID AND s.SettingName = settingName;
    END IF;
END$$

CREATE PROCEDURE sp_BlogSettingValueInsert(IN blogSettingID INT, IN userModuleID INT, IN settingKey VARCHAR(256),
    IN settingValue LONGTEXT, IN addedBy VARCHAR(256), IN portalID INT)
BEGIN
    INSERT INTO BlogSettingValue (BlogSettingID, PortalID, UserModuleID, SettingKey, SettingValue, AddedBy)
    VALUES (blogSettingID, portalID, userModuleID, settingKey, settingValue, addedBy);
END$$

CREATE PROCEDURE sp_BlogSettingValueUpdate(IN blogSettingID INT, IN userModuleID INT, IN settingKey VARCHAR(256),
    IN settingValue LONGTEXT, IN addedBy VARCHAR(256), IN portalID INT)
BEGIN
    UPDATE BlogSettingValue v SET v.SettingValue = settingValue, v.UpdatedBy = addedBy
    WHERE v.BlogSettingID = blogSettingID AND v.PortalID = portalID AND v.UserModuleID = userModuleID AND v.SettingKey = settingKey;
END$$

-- ---- posts (active ones, newest first) ----

CREATE PROCEDURE sp_BlogPostGetAll(IN portalID INT, IN userModuleID INT, IN isActive TINYINT(1))
BEGIN
    SELECT p.BlogPostID, p.BlogPostTitle, p.BlogPostShortDescription, p.BlogPostLongDescription, p.AddedBy, p.AddedOn
    FROM BlogPost p
    WHERE p.PortalID = portalID AND p.UserModuleID = userModuleID AND (p.IsActive = 1 OR NOT isActive)
    ORDER BY p.AddedOn DESC, p.BlogPostID DESC;
END$$

CREATE PROCEDURE sp_BlogPostGetByBlogPostID(IN blogPostID INT, IN portalID INT, IN userModuleID INT)
BEGIN
    SELECT p.BlogPostID, p.BlogPostTitle, p.BlogPostShortDescription, p.BlogPostLongDescription, p.AddedBy, p.AddedOn
    FROM BlogPost p
    WHERE p.BlogPostID = blogPostID AND p.PortalID = portalID AND p.UserModuleID = userModuleID AND p.IsActive = 1;
END$$

CREATE PROCEDURE sp_BlogPostGetByCategory(IN categoryID INT, IN portalID INT, IN userModuleID INT)
BEGIN
    SELECT p.BlogPostID, p.BlogPostTitle, p.BlogPostShortDescription, p.BlogPostLongDescription, p.AddedBy, p.AddedOn
    FROM BlogPost p JOIN BlogPostCategory c ON c.BlogPostID = p.BlogPostID
    WHERE c.PostCategoryID = categoryID AND p.PortalID = portalID AND p.UserModuleID = userModuleID AND p.IsActive = 1
    ORDER BY p.AddedOn DESC, p.BlogPostID DESC;
END$$

CREATE PROCEDURE sp_BlogPostGetByTags(IN blogTagID INT, IN userModuleID INT, IN portalID INT)
BEGIN
    SELECT p.BlogPostID, p.BlogPostTitle, p.BlogPostShortDescription, p.BlogPostLongDescription, p.AddedBy, p.AddedOn
    FROM BlogPost p JOIN BlogPostTag t ON t.BlogPostID = p.BlogPostID
    WHERE t.BlogTagID = blogTagID AND p.PortalID = portalID AND p.UserModuleID = userModuleID AND p.IsActive = 1
    ORDER BY p.AddedOn DESC, p.BlogPostID DESC;
END$$

-- The posts of a year (byYear) or of a month of a year (byMonth).
CREATE PROCEDURE sp_BlogPostGetByDate(IN userModuleID INT, IN portalID INT, IN byYear TINYINT(1), IN byMonth TINYINT(1),
    IN archiveMonth INT, IN archiveYear INT)
BEGIN
    SELECT p.BlogPostID, p.BlogPostTitle, p.BlogPostShortDescription, p.BlogPostLongDescription, p.AddedBy, p.AddedOn
    FROM BlogPost p
    WHERE p.PortalID = portalID AND p.UserModuleID = userModuleID AND p.IsActive = 1
      AND (byYear OR byMonth) AND YEAR(p.AddedOn) = archiveYear AND (NOT byMonth OR MONTH(p.AddedOn) = archiveMonth)
    ORDER BY p.AddedOn DESC, p.BlogPostID DESC;
END$$

CREATE PROCEDURE sp_BlogPostGetByBloggers(IN blogger VARCHAR(256), IN portalID INT, IN userModuleID INT)
BEGIN
    SELECT p.BlogPostID, p.BlogPostTitle, p.BlogPostShortDescription, p.BlogPostLongDescription, p.AddedBy, p.AddedOn
    FROM BlogPost p
    WHERE p.AddedBy = blogger AND p.PortalID = portalID AND p.UserModuleID = userModuleID AND p.IsActive = 1
    ORDER BY p.AddedOn DESC, p.BlogPostID DESC;
END$$

CREATE PROCEDURE sp_BlogPostGetForRSS(IN portalID INT, IN userModuleID INT, IN numberOfFeed INT)
BEGIN
    SELECT p.BlogPostID, p.BlogPostTitle, p.BlogPostLongDescription, p.AddedOn
    FROM BlogPost p
    WHERE p.PortalID = portalID AND p.UserModuleID = userModuleID AND p.IsActive = 1
    ORDER BY p.AddedOn DESC, p.BlogPostID DESC
    LIMIT numberOfFeed;
END$$

-- Other posts in any of the categories; categoryIDS is a condition the caller writes on
-- PostCategory.PostCategoryID ("PostCategory.PostCategoryID=3 OR PostCategory.PostCategoryID=5").
CREATE PROCEDURE sp_BlogPostGetByCategoryIDS(IN portalID INT, IN userModuleID INT, IN categoryIDS LONGTEXT,
    IN numberOfPost INT, IN blogPostID INT)
BEGIN
    SET @sql = CONCAT('SELECT DISTINCT p.BlogPostID, p.BlogPostTitle, p.BlogPostShortDescription, p.AddedOn ',
        'FROM BlogPost p JOIN BlogPostCategory PostCategory ON PostCategory.BlogPostID = p.BlogPostID ',
        'WHERE p.PortalID = ? AND p.UserModuleID = ? AND p.IsActive = 1 AND p.BlogPostID <> ? AND (', categoryIDS, ') ',
        'ORDER BY p.AddedOn DESC, p.BlogPostID DESC LIMIT ?');
    PREPARE related FROM @sql;
    EXECUTE related USING portalID, userModuleID, blogPostID, numberOfPost;
    DEALLOCATE PREPARE related;
END$$

CREATE PROCEDURE sp_BlogTagsGetByBlogPostID(IN blogPostID INT)
BEGIN
    SELECT t.BlogTagID, t.BlogTagTitle FROM BlogTag t JOIN BlogPostTag pt ON pt.BlogTagID = t.BlogTagID
    WHERE pt.BlogPostID = blogPostID AND t.IsActive = 1 ORDER BY t.BlogTagTitle;
END$$

CREATE PROCEDURE sp_BlogCategoryGetByBlogPostID(IN blogPostID INT)
BEGIN
    SELECT c.PostCategoryTypeID, c.PostCategoryTypeTitle FROM BlogCategory c
    JOIN BlogPostCategory pc ON pc.PostCategoryID = c.PostCategoryTypeID
    WHERE pc.BlogPostID = blogPostID ORDER BY c.PostCategoryTypeTitle;
END$$

CREATE PROCEDURE sp_BlogPostGetSingleImage(IN blogPostID INT)
BEGIN
    SELECT i.SmallImagePath, i.LargeImagePath, i.ImageExtension FROM BlogPostImage i
    WHERE i.BlogPostID = blogPostID ORDER BY i.BlogPostImageID LIMIT 1;
END$$

CREATE PROCEDURE sp_BlogPostGetDocumentByBlogPostID(IN blogPostID INT)
BEGIN
    SELECT d.DocumentPath, d.DocumentExtension FROM BlogPostDocument d
    WHERE d.BlogPostID = blogPostID ORDER BY d.BlogPostDocumentID;
END$$

CREATE PROCEDURE sp_BlogPostGetPhotoByBlogPostID(IN blogPostID INT)
BEGIN
    SELECT i.SmallImagePath, i.LargeImagePath, i.ImageExtension FROM BlogPostImage i
    WHERE i.BlogPostID = blogPostID ORDER BY i.BlogPostImageID;
END$$

CREATE PROCEDURE sp_BlogPostGetVideoByBlogPostID(IN blogPostID INT)
BEGIN
    SELECT v.VideoPath, v.VideoExtension FROM BlogPostVideo v
    WHERE v.BlogPostID = blogPostID ORDER BY v.BlogPostVideoID;
END$$

-- ---- ratings ----

-- Likes and dislikes of the post (its thumb ratings).
CREATE PROCEDURE sp_BlogPostLikeGetByBlogPostID(IN blogPostID INT, IN portalID INT, IN isThumb TINYINT(1),
    OUT likeCount INT, OUT dislikeCount INT)
BEGIN
    SELECT COALESCE(SUM(r.Rating = 1), 0), COALESCE(SUM(r.Rating = 0), 0) INTO likeCount, dislikeCount
    FROM BlogPostRating r WHERE r.BlogPostID = blogPostID AND r.PortalID = portalID AND r.IsStar = 0;
END$$

CREATE PROCEDURE sp_BlogPostGetAllRating(IN blogPostID INT, IN portalID INT, IN isStar TINYINT(1))
BEGIN
    SELECT r.Rating, r.AddedBy, r.AddedOn FROM BlogPostRating r
    WHERE r.BlogPostID = blogPostID AND r.PortalID = portalID AND r.IsStar = isStar
    ORDER BY r.AddedOn DESC, r.BlogPostRatingID DESC;
END$$

-- ---- comments (approved ones) ----

CREATE PROCEDURE sp_BlogPostGetCommentsByBlogPostID(IN blogPostID INT)
BEGIN
    SELECT c.BlogPostCommentID, c.CommentedByName, c.BlogPostComment, c.AddedOn, c.ParentID FROM BlogPostComment c
    WHERE c.BlogPostID = blogPostID AND c.IsApproved = 1 ORDER BY c.AddedOn, c.BlogPostCommentID;
END$$

CREATE PROCEDURE sp_BlogPostCommentsGetPArentByBlogPostID(IN blogPostID INT, IN displayOrder VARCHAR(4))
BEGIN
    SELECT c.BlogPostCommentID, c.CommentedByName, c.BlogPostComment, c.AddedOn FROM BlogPostComment c
    WHERE c.BlogPostID = blogPostID AND c.ParentID = 0 AND c.IsApproved = 1
    ORDER BY IF(displayOrder = 'DESC', -UNIX_TIMESTAMP(c.AddedOn), UNIX_TIMESTAMP(c.AddedOn)),
             IF(displayOrder = 'DESC', -c.BlogPostCommentID, c.BlogPostCommentID);
END$$

CREATE PROCEDURE sp_BlogPostCommentGetChildByParentID(IN parentID INT, IN blogPostID INT)
BEGIN
    SELECT c.BlogPostCommentID, c.CommentedByName, c.BlogPostComment, c.AddedOn, c.ParentID FROM BlogPostComment c
    WHERE c.ParentID = parentID AND c.BlogPostID = blogPostID AND c.IsApproved = 1
    ORDER BY c.AddedOn, c.BlogPostCommentID;
END$$

-- The comment's own parent (0 at the root): callers walk up to count a reply's depth.
CREATE PROCEDURE sp_BlogPostCommentDeepCount(IN parentID INT, IN blogPostID INT)
BEGIN
    SELECT c.ParentID FROM BlogPostComment c WHERE c.BlogPostCommentID = parentID AND c.BlogPostID = blogPostID;
END$$

CREATE PROCEDURE sp_BlogPostCommentAdd(IN blogPostID INT, IN commentedByName VARCHAR(256), IN commentedByEmail VARCHAR(256),
    IN commentedByURL VARCHAR(500), IN commentedByIP VARCHAR(50), IN blogPostComment LONGTEXT, IN isApproved TINYINT(1),
    IN parentID INT, IN isNotify TINYINT(1), IN portalID INT, IN addedBy VARCHAR(256))
BEGIN
    INSERT INTO BlogPostComment (BlogPostID, ParentID, CommentedByName, CommentedByEmail, CommentedByURL, CommentedByIP,
        BlogPostComment, IsApproved, IsNotify, PortalID, AddedBy)
    VALUES (blogPostID, COALESCE(parentID, 0), commentedByName, commentedByEmail, commentedByURL, commentedByIP,
        blogPostComment, isApproved, isNotify, portalID, addedBy);
END$$

-- Who asked to hear of new comments on the post.
CREATE PROCEDURE sp_BlogPostCommentGetEmailAddressByBlogPostID(IN blogPostID INT, IN portalID INT)
BEGIN
    SELECT DISTINCT c.CommentedByEmail FROM BlogPostComment c
    WHERE c.BlogPostID = blogPostID AND c.PortalID = portalID AND c.IsNotify = 1 AND c.CommentedByEmail <> '';
END$$

CREATE PROCEDURE sp_BlogPostGetRecentComments(IN portalID INT, IN userModuleID INT, IN numberOfComment INT, IN since DATETIME)
BEGIN
    SELECT c.BlogPostID, c.BlogPostCommentID, c.CommentedByName, c.BlogPostComment, c.AddedOn
    FROM BlogPostComment c JOIN BlogPost p ON p.BlogPostID = c.BlogPostID
    WHERE p.PortalID = portalID AND p.UserModuleID = userModuleID AND p.IsActive = 1 AND c.IsApproved = 1 AND c.AddedOn >= since
    ORDER BY c.AddedOn DESC, c.BlogPostCommentID DESC
    LIMIT numberOfComment;
END$$

CREATE PROCEDURE sp_BlogBlackListAdd(IN ipAddress VARCHAR(50), IN email VARCHAR(256), IN userName VARCHAR(256),
    IN blogComment LONGTEXT, IN userModuleID INT, IN portalID INT)
BEGIN
    INSERT INTO BlogBlackList (IPAddress, Email, UserName, BlogComment, UserModuleID, PortalID)
    VALUES (ipAddress, email, userName, blogComment, userModuleID, portalID);
END$$

-- Blacklist entries that match the commenter's IP address or e-mail, or a registered user's name.
CREATE PROCEDURE sp_BlogBlackListSelect(IN userName VARCHAR(256), IN email VARCHAR(256), IN ipAddress VARCHAR(50),
    IN isRegistered TINYINT(1), IN userModuleID INT, IN portalID INT)
BEGIN
    SELECT b.BlogBlackListID FROM BlogBlackList b
    WHERE b.UserModuleID = userModuleID AND b.PortalID = portalID
      AND (b.IPAddress = ipAddress OR (email <> '' AND b.Email = email) OR (isRegistered AND b.UserName = userName));
END$$

-- ---- archive and tags ----

CREATE PROCEDURE sp_BlogArchiveGetYear(IN portalID INT, IN userModuleID INT, IN yearOrder VARCHAR(4))
BEGIN
    SELECT DISTINCT YEAR(p.AddedOn) AS ArchiveYear FROM BlogPost p
    WHERE p.PortalID = portalID AND p.UserModuleID = userModuleID AND p.IsActive = 1
    ORDER BY IF(yearOrder = 'DESC', -YEAR(p.AddedOn), YEAR(p.AddedOn));
END$$

CREATE PROCEDURE sp_BlogArchiveGetMonth(IN portalID INT, IN userModuleID INT, IN archiveYear INT, IN monthOrder VARCHAR(4))
BEGIN
    SELECT DISTINCT MONTH(p.AddedOn) AS ArchiveMonthValue, MONTHNAME(p.AddedOn) AS ArchiveMonth FROM BlogPost p
    WHERE p.PortalID = portalID AND p.UserModuleID = userModuleID AND p.IsActive = 1 AND YEAR(p.AddedOn) = archiveYear
    ORDER BY IF(monthOrder = 'DESC', -MONTH(p.AddedOn), MONTH(p.AddedOn));
END$$

-- The tag cloud: active tags with the number of active posts that carry each (Counter) and the
-- largest such number (MaxCounter); ordered by BlogTagTitle or AddedOn, ASC or DESC.
-- (The counts go through INT columns so that they come back as int, as LINQ to SQL reads them.)
CREATE PROCEDURE sp_BlogPostGetAllTags(IN userModuleID INT, IN portalID INT, IN tagOrderBy VARCHAR(50), IN tagOrder VARCHAR(4))
BEGIN
    DECLARE maxCounter INT;
    DROP TEMPORARY TABLE IF EXISTS BlogTagCloud;
    CREATE TEMPORARY TABLE BlogTagCloud (BlogTagID INT NOT NULL, BlogTagTitle VARCHAR(256) NOT NULL, AddedOn DATETIME NOT NULL, Counter INT NOT NULL);
    INSERT INTO BlogTagCloud (BlogTagID, BlogTagTitle, AddedOn, Counter)
    SELECT t.BlogTagID, t.BlogTagTitle, t.AddedOn, COUNT(*)
    FROM BlogTag t JOIN BlogPostTag pt ON pt.BlogTagID = t.BlogTagID JOIN BlogPost p ON p.BlogPostID = pt.BlogPostID
    WHERE t.UserModuleID = userModuleID AND t.PortalID = portalID AND t.IsActive = 1 AND p.IsActive = 1
    GROUP BY t.BlogTagID, t.BlogTagTitle, t.AddedOn;
    SELECT MAX(c.Counter) INTO maxCounter FROM BlogTagCloud c;
    SELECT c.BlogTagID, c.BlogTagTitle, c.Counter, maxCounter AS MaxCounter FROM BlogTagCloud c
    ORDER BY CASE WHEN tagOrderBy = 'AddedOn' AND tagOrder = 'DESC' THEN c.AddedOn END DESC,
             CASE WHEN tagOrderBy = 'AddedOn' THEN c.AddedOn END,
             CASE WHEN tagOrder = 'DESC' THEN c.BlogTagTitle END DESC,
             c.BlogTagTitle;
    DROP TEMPORARY TABLE BlogTagCloud;
END$$

CREATE PROCEDURE sp_BlogTagsGetAll(IN portalID INT, IN userModuleID INT, IN isActive TINYINT(1))
BEGIN
    SELECT t.BlogTagID, t.BlogTagTitle, t.IsActive FROM BlogTag t
    WHERE t.PortalID = portalID AND t.UserModuleID = userModuleID AND (t.IsActive = 1 OR NOT isActive)
    ORDER BY t.BlogTagTitle;
END$$

-- status 1: updated; 0: another tag of the user module has that title.
CREATE PROCEDURE sp_BlogTagUpdate(IN blogTagTitle VARCHAR(256), IN userModuleID INT, IN portalID INT, IN updatedBy VARCHAR(256),
    IN isActive TINYINT(1), IN blogTagID INT, OUT status INT)
BEGIN
    IF EXISTS (SELECT 1 FROM BlogTag t WHERE t.BlogTagTitle = blogTagTitle AND t.BlogTagID <> blogTagID
               AND t.UserModuleID = userModuleID AND t.PortalID = portalID) THEN
        SET status = 0;
    ELSE
        UPDATE BlogTag t SET t.BlogTagTitle = blogTagTitle, t.IsActive = isActive, t.UpdatedBy = updatedBy
        WHERE t.BlogTagID = blogTagID AND t.UserModuleID = userModuleID AND t.PortalID = portalID;
        SET status = 1;
    END IF;
END$$

CREATE PROCEDURE sp_BlogTagDeleteByBlogTagID(IN blogTagID INT, IN userModuleID INT, IN portalID INT, IN deletedBy VARCHAR(256))
BEGIN
    DELETE pt FROM BlogPostTag pt JOIN BlogTag t ON t.BlogTagID = pt.BlogTagID
    WHERE t.BlogTagID = blogTagID AND t.UserModuleID = userModuleID AND t.PortalID = portalID;
    DELETE t FROM BlogTag t WHERE t.BlogTagID = blogTagID AND t.UserModuleID = userModuleID AND t.PortalID = portalID;
END$$

-- ---- blog roll ----

CREATE PROCEDURE sp_BlogRollGetAll(IN userModuleID INT, IN portalID INT, IN isActive TINYINT(1), IN sortOrder VARCHAR(4))
BEGIN
    SELECT r.BlogRollTitle, r.BlogRoleWebsite, r.BlogRollDescrtion, r.IsActive FROM BlogRoll r
    WHERE r.UserModuleID = userModuleID AND r.PortalID = portalID AND (r.IsActive = 1 OR NOT isActive)
    ORDER BY CASE WHEN sortOrder = 'DESC' THEN r.BlogRollTitle END DESC, r.BlogRollTitle;
END$$

CREATE PROCEDURE sp_BlogRollCheckTitle(OUT count INT, IN blogRollTitle VARCHAR(256), IN portalID INT, IN userModuleID INT)
BEGIN
    SELECT COUNT(*) INTO count FROM BlogRoll r
    WHERE r.BlogRollTitle = blogRollTitle AND r.PortalID = portalID AND r.UserModuleID = userModuleID;
END$$

CREATE PROCEDURE sp_BlogRollAdd(IN blogRollTitle VARCHAR(256), IN userModuleID INT, IN blogRollDescrtion LONGTEXT,
    IN blogRoleWebsite VARCHAR(500), IN portalID INT, IN isActive TINYINT(1), IN addedBy VARCHAR(256))
BEGIN
    INSERT INTO BlogRoll (BlogRollTitle, BlogRoleWebsite, BlogRollDescrtion, IsActive, UserModuleID, PortalID, AddedBy)
    VALUES (blogRollTitle, blogRoleWebsite, blogRollDescrtion, isActive, userModuleID, portalID, addedBy);
END$$

CREATE PROCEDURE sp_BlogRollUpdate(IN newBlogRollTitle VARCHAR(256), IN oldBlogRollTitle VARCHAR(256), IN blogRollDescrtion LONGTEXT,
    IN isActive TINYINT(1), IN blogRoleWebsite VARCHAR(500), IN userModuleID INT, IN portalID INT, IN updatedBy VARCHAR(256))
BEGIN
    UPDATE BlogRoll r SET r.BlogRollTitle = newBlogRollTitle, r.BlogRollDescrtion = blogRollDescrtion, r.IsActive = isActive,
        r.BlogRoleWebsite = blogRoleWebsite, r.UpdatedBy = updatedBy
    WHERE r.BlogRollTitle = oldBlogRollTitle AND r.UserModuleID = userModuleID AND r.PortalID = portalID;
END$$

CREATE PROCEDURE sp_BlogRollDelete(IN blogRollTitle VARCHAR(256), IN deletedBy VARCHAR(256), IN userModuleID INT, IN portalID INT)
BEGIN
    DELETE r FROM BlogRoll r WHERE r.BlogRollTitle = blogRollTitle AND r.UserModuleID = userModuleID AND r.PortalID = portalID;
END$$

CREATE PROCEDURE sp_BlogRollGetByBlogRollTitle(IN blogRollTitle VARCHAR(256), IN userModuleID INT, IN portalID INT)
BEGIN
    SELECT r.BlogRollTitle, r.BlogRoleWebsite, r.BlogRollDescrtion, r.IsActive FROM BlogRoll r
    WHERE r.BlogRollTitle = blogRollTitle AND r.UserModuleID = userModuleID AND r.PortalID = portalID;
END$$

-- ---- search ----

-- Table 0: the active posts whose title, description, tags or categories hold the text (TypeID 0),
-- or that have an approved comment holding it (1), or both (2). Table 1: those comments.
CREATE PROCEDURE sp_BlogSearch(IN searchKeys VARCHAR(500), IN portalID INT, IN userModuleID INT, IN username VARCHAR(256))
BEGIN
    DECLARE pattern VARCHAR(510) DEFAULT CONCAT('%', searchKeys, '%');
    SELECT p.BlogPostID, p.BlogPostTitle, p.BlogPostShortDescription, p.BlogPostLongDescription, p.AddedBy, p.AddedOn,
        CASE WHEN m.PostMatch AND m.CommentMatch THEN 2 WHEN m.CommentMatch THEN 1 ELSE 0 END AS TypeID
    FROM BlogPost p
    JOIN (SELECT q.BlogPostID,
              (q.BlogPostTitle LIKE pattern OR q.BlogPostShortDescription LIKE pattern OR q.BlogPostLongDescription LIKE pattern
               OR EXISTS (SELECT 1 FROM BlogPostTag pt JOIN BlogTag t ON t.BlogTagID = pt.BlogTagID
                          WHERE pt.BlogPostID = q.BlogPostID AND t.IsActive = 1 AND t.BlogTagTitle LIKE pattern)
               OR EXISTS (SELECT 1 FROM BlogPostCategory pc JOIN BlogCategory c ON c.PostCategoryTypeID = pc.PostCategoryID
                          WHERE pc.BlogPostID = q.BlogPostID AND c.PostCategoryTypeTitle LIKE pattern)) AS PostMatch,
              EXISTS (SELECT 1 FROM BlogPostComment c WHERE c.BlogPostID = q.BlogPostID AND c.IsApproved = 1
                      AND c.BlogPostComment LIKE pattern) AS CommentMatch
          FROM BlogPost q
          WHERE q.PortalID = portalID AND q.UserModuleID = userModuleID AND q.IsActive = 1) m ON m.BlogPostID = p.BlogPostID
    WHERE m.PostMatch OR m.CommentMatch
    ORDER BY p.AddedOn DESC, p.BlogPostID DESC;

    SELECT c.BlogPostID, c.BlogPostCommentID, c.BlogPostComment, c.CommentedByName, c.AddedOn
    FROM BlogPostComment c JOIN BlogPost p ON p.BlogPostID = c.BlogPostID
    WHERE p.PortalID = portalID AND p.UserModuleID = userModuleID AND p.IsActive = 1 AND c.IsApproved = 1
      AND c.BlogPostComment LIKE pattern
    ORDER BY c.AddedOn, c.BlogPostCommentID;
END$$

DELIMITER ;

-- ---- rating (BlogWebService) ----

DROP PROCEDURE IF EXISTS sp_BlogPostRatingAdd;

DELIMITER $$

-- Stores a star or thumb rating unless the rater (the user name when trackByUser, else the IP address)
-- rated the post the same way within the last trackingTime minutes: isAdded 1 stored, 0 refused.
CREATE PROCEDURE sp_BlogPostRatingAdd(IN blogPostID INT, IN portalID INT, IN isStar TINYINT(1), IN rating INT,
    IN addedBy VARCHAR(256), IN ipAddress VARCHAR(50), IN trackByUser TINYINT(1), IN trackingTime INT, OUT isAdded INT)
BEGIN
    IF EXISTS (SELECT 1 FROM BlogPostRating r
               WHERE r.BlogPostID = blogPostID AND r.PortalID = portalID AND r.IsStar = isStar
                 AND IF(trackByUser, r.AddedBy = addedBy, r.IPAddress = ipAddress)
                 AND r.AddedOn > NOW() - INTERVAL trackingTime MINUTE) THEN
        SET isAdded = 0;
    ELSE
        INSERT INTO BlogPostRating (BlogPostID, PortalID, IsStar, Rating, AddedBy, IPAddress)
        VALUES (blogPostID, portalID, isStar, rating, addedBy, ipAddress);
        SET isAdded = 1;
    END IF;
END$$

DELIMITER ;
