-- Report-a-bug (004): tables, fixed lists, settings and the procedures ReportABugSqlProvider calls.
-- MariaDB. Re-runnable: drops its own objects first. Tables take the database's utf8mb4 character set and collation.

DROP PROCEDURE IF EXISTS usp_RAB_GetIssues;
DROP PROCEDURE IF EXISTS usp_RAB_GetRABInfoByID;
DROP PROCEDURE IF EXISTS usp_RAB_AttachmentPath;
DROP PROCEDURE IF EXISTS usp_RAB_BindComments;
DROP PROCEDURE IF EXISTS usp_RAB_GetEditComment;
DROP PROCEDURE IF EXISTS usp_RAB_DeleteComments;
DROP PROCEDURE IF EXISTS usp_RAB_DeletingIssues;
DROP PROCEDURE IF EXISTS usp_RAB_GetAllSettings;
DROP PROCEDURE IF EXISTS usp_RAB_IssueType;
DROP PROCEDURE IF EXISTS usp_RAB_ComponentAffected;
DROP PROCEDURE IF EXISTS usp_RAB_GettingPriorityIssue;
DROP PROCEDURE IF EXISTS usp_RAB_GettingSeverity;
DROP PROCEDURE IF EXISTS usp_RAB_VersionReportedIn;
DROP PROCEDURE IF EXISTS usp_RAB_Visibility;
DROP PROCEDURE IF EXISTS usp_RAB_ResolutionIssue;
DROP PROCEDURE IF EXISTS usp_RAB_IssueStatus;
DROP PROCEDURE IF EXISTS usp_RAB_InsertUpdateComment;

DROP TABLE IF EXISTS RAB_IssueComment;
DROP TABLE IF EXISTS RAB_Attachment;
DROP TABLE IF EXISTS RAB_Issue;
DROP TABLE IF EXISTS RAB_Settings;
DROP TABLE IF EXISTS RAB_IssueType;
DROP TABLE IF EXISTS RAB_ComponentAffected;
DROP TABLE IF EXISTS RAB_Priority;
DROP TABLE IF EXISTS RAB_Severity;
DROP TABLE IF EXISTS RAB_VersionReportedIn;
DROP TABLE IF EXISTS RAB_Visibility;
DROP TABLE IF EXISTS RAB_Resolution;
DROP TABLE IF EXISTS RAB_Status;

-- Fixed lists (per portal where the list's info class has a PortalID)
CREATE TABLE RAB_IssueType (
    IssueTypeID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    IssueType VARCHAR(100) NOT NULL,
    PortalID INT NOT NULL
);

CREATE TABLE RAB_ComponentAffected (
    ComponentAffectedID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    ComponentAffected VARCHAR(100) NOT NULL,
    PortalID INT NOT NULL
);

CREATE TABLE RAB_Priority (
    PriorityID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    Priority VARCHAR(100) NOT NULL,
    PortalID INT NOT NULL
);

CREATE TABLE RAB_Severity (
    SeverityID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    Severity VARCHAR(100) NOT NULL,
    PortalID INT NOT NULL
);

CREATE TABLE RAB_VersionReportedIn (
    VersionReportedInID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    VersionReportedIn VARCHAR(100) NOT NULL,
    PortalID INT NOT NULL
);

CREATE TABLE RAB_Visibility (
    VisibilityID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    Visibility VARCHAR(100) NOT NULL,
    PortalID INT NOT NULL
);

CREATE TABLE RAB_Resolution (
    ResolutionID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    Resolution VARCHAR(100) NOT NULL
);

CREATE TABLE RAB_Status (
    StatusID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    Status VARCHAR(100) NOT NULL
);

CREATE TABLE RAB_Settings (
    SettindValueID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    PortalID INT NOT NULL,
    ShowReportedBug VARCHAR(10) NOT NULL,
    EnableBugReporting VARCHAR(10) NOT NULL,
    AllowBugEditing VARCHAR(10) NOT NULL,
    IsAllowEditDelete TINYINT(1) NOT NULL
);

-- Issues; ComponentAffectedID holds the ids of the components affected, comma-separated
CREATE TABLE RAB_Issue (
    IssueID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    IssueTypeID INT NOT NULL,
    IssueTitle VARCHAR(256) NOT NULL,
    ComponentAffectedID VARCHAR(256) NULL,
    Description LONGTEXT NULL,
    PriorityID INT NOT NULL,
    SeverityID INT NOT NULL,
    VersionReportedInID INT NOT NULL,
    VisibilityID INT NOT NULL,
    ResolutionID INT NOT NULL,
    StatusID INT NOT NULL,
    PortalID INT NOT NULL,
    AddedBy VARCHAR(256) NOT NULL,
    AddedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    IsDeleted TINYINT(1) NOT NULL DEFAULT 0,
    DeletedBy VARCHAR(256) NULL,
    DeletedOn DATETIME NULL
);

CREATE TABLE RAB_Attachment (
    AttachmentID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    IssueID INT NOT NULL,
    AttachmentPath VARCHAR(500) NOT NULL,
    PortalID INT NOT NULL
);

CREATE TABLE RAB_IssueComment (
    IssueCommentID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    IssueID INT NOT NULL,
    Comment LONGTEXT NULL,
    VisibilityID INT NOT NULL,
    AttachmentPath VARCHAR(500) NULL,
    PortalID INT NOT NULL,
    AddedBy VARCHAR(256) NOT NULL,
    AddedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    UpdatedBy VARCHAR(256) NULL,
    UpdatedOn DATETIME NULL,
    IsDeleted TINYINT(1) NOT NULL DEFAULT 0,
    DeletedBy VARCHAR(256) NULL,
    DeletedOn DATETIME NULL
);

-- Rows of the fixed lists and the settings for the program's portal (1)
INSERT INTO RAB_IssueType (IssueType, PortalID) VALUES
    ('Bug', 1), ('New Feature', 1), ('Improvement', 1), ('Task', 1);
INSERT INTO RAB_ComponentAffected (ComponentAffected, PortalID) VALUES
    ('Blog', 1), ('Document Library', 1), ('Events', 1), ('Report a Bug', 1), ('Extensions', 1), ('FAQs', 1);
INSERT INTO RAB_Priority (Priority, PortalID) VALUES
    ('Low', 1), ('Normal', 1), ('High', 1), ('Urgent', 1);
INSERT INTO RAB_Severity (Severity, PortalID) VALUES
    ('Trivial', 1), ('Minor', 1), ('Major', 1), ('Critical', 1), ('Blocker', 1);
INSERT INTO RAB_VersionReportedIn (VersionReportedIn, PortalID) VALUES
    ('1.0', 1), ('1.1', 1), ('2.0', 1);
INSERT INTO RAB_Visibility (Visibility, PortalID) VALUES
    ('Public', 1), ('Private', 1);
INSERT INTO RAB_Resolution (Resolution) VALUES
    ('Unresolved'), ('Fixed'), ('Won''t Fix'), ('Duplicate'), ('Cannot Reproduce');
INSERT INTO RAB_Status (Status) VALUES
    ('Open'), ('In Progress'), ('Resolved'), ('Closed'), ('Reopened');
INSERT INTO RAB_Settings (PortalID, ShowReportedBug, EnableBugReporting, AllowBugEditing, IsAllowEditDelete) VALUES
    (1, 'true', 'true', 'true', 1);

DELIMITER $$

-- A user sees the public issues and his own; an admin sees all. Each may edit/delete his own, an admin all.
CREATE PROCEDURE usp_RAB_GetIssues(IN PortalID INT, IN Username VARCHAR(256), IN IsAdmin TINYINT(1))
BEGIN
    SELECT i.IssueID, i.IssueTitle, i.Description, i.PortalID,
           i.IssueTypeID, t.IssueType, i.ComponentAffectedID,
           (SELECT GROUP_CONCAT(c.ComponentAffected ORDER BY c.ComponentAffectedID SEPARATOR ', ')
              FROM RAB_ComponentAffected c WHERE FIND_IN_SET(c.ComponentAffectedID, i.ComponentAffectedID)) AS ComponentAffected,
           i.PriorityID, p.Priority, i.SeverityID, s.Severity, i.VersionReportedInID, r.VersionReportedIn,
           i.VisibilityID, v.Visibility, i.ResolutionID, res.Resolution, i.StatusID, st.Status,
           i.AddedBy AS ReportedBy, i.AddedBy, i.AddedOn,
           (IsAdmin OR i.AddedBy = Username) AS IsAllowEditDelete
      FROM RAB_Issue i
      LEFT JOIN RAB_IssueType t ON t.IssueTypeID = i.IssueTypeID
      LEFT JOIN RAB_Priority p ON p.PriorityID = i.PriorityID
      LEFT JOIN RAB_Severity s ON s.SeverityID = i.SeverityID
      LEFT JOIN RAB_VersionReportedIn r ON r.VersionReportedInID = i.VersionReportedInID
      LEFT JOIN RAB_Visibility v ON v.VisibilityID = i.VisibilityID
      LEFT JOIN RAB_Resolution res ON res.ResolutionID = i.ResolutionID
      LEFT JOIN RAB_Status st ON st.StatusID = i.StatusID
     WHERE i.PortalID = PortalID AND i.IsDeleted = 0
       AND (IsAdmin OR i.AddedBy = Username OR v.Visibility = 'Public')
     ORDER BY i.AddedOn DESC, i.IssueID DESC;
END$$

CREATE PROCEDURE usp_RAB_GetRABInfoByID(IN IssueID INT, IN PortalID INT)
BEGIN
    SELECT i.IssueID, i.IssueTitle, i.Description, i.PortalID,
           i.IssueTypeID, t.IssueType, i.ComponentAffectedID,
           (SELECT GROUP_CONCAT(c.ComponentAffected ORDER BY c.ComponentAffectedID SEPARATOR ', ')
              FROM RAB_ComponentAffected c WHERE FIND_IN_SET(c.ComponentAffectedID, i.ComponentAffectedID)) AS ComponentAffected,
           i.PriorityID, p.Priority, i.SeverityID, s.Severity, i.VersionReportedInID, r.VersionReportedIn,
           i.VisibilityID, v.Visibility, i.ResolutionID, res.Resolution, i.StatusID, st.Status,
           i.AddedBy AS ReportedBy, i.AddedBy, i.AddedOn
      FROM RAB_Issue i
      LEFT JOIN RAB_IssueType t ON t.IssueTypeID = i.IssueTypeID
      LEFT JOIN RAB_Priority p ON p.PriorityID = i.PriorityID
      LEFT JOIN RAB_Severity s ON s.SeverityID = i.SeverityID
      LEFT JOIN RAB_VersionReportedIn r ON r.VersionReportedInID = i.VersionReportedInID
      LEFT JOIN RAB_Visibility v ON v.VisibilityID = i.VisibilityID
      LEFT JOIN RAB_Resolution res ON res.ResolutionID = i.ResolutionID
      LEFT JOIN RAB_Status st ON st.StatusID = i.StatusID
     WHERE i.IssueID = IssueID AND i.PortalID = PortalID AND i.IsDeleted = 0;
END$$

CREATE PROCEDURE usp_RAB_AttachmentPath(IN IssueID INT, IN PortalID INT)
BEGIN
    SELECT a.AttachmentID, a.AttachmentPath, a.IssueID, a.PortalID, i.IssueTitle
      FROM RAB_Attachment a
      JOIN RAB_Issue i ON i.IssueID = a.IssueID
     WHERE a.IssueID = IssueID AND a.PortalID = PortalID
     ORDER BY a.AttachmentID;
END$$

CREATE PROCEDURE usp_RAB_DeletingIssues(IN IssueID INT, IN PortalID INT, IN DeletedBy VARCHAR(256))
BEGIN
    UPDATE RAB_Issue i
       SET i.IsDeleted = 1, i.DeletedBy = DeletedBy, i.DeletedOn = NOW()
     WHERE i.IssueID = IssueID AND i.PortalID = PortalID;
END$$

-- IssueCommentID 0 adds a comment, else updates that comment.
CREATE PROCEDURE usp_RAB_InsertUpdateComment(IN IssueCommentID INT, IN IssueID INT, IN Comment LONGTEXT,
    IN VisibilityID INT, IN AttachmentPath VARCHAR(500), IN PortalID INT, IN Username VARCHAR(256))
BEGIN
    IF IssueCommentID = 0 THEN
        INSERT INTO RAB_IssueComment (IssueID, Comment, VisibilityID, AttachmentPath, PortalID, AddedBy, AddedOn)
        VALUES (IssueID, Comment, VisibilityID, AttachmentPath, PortalID, Username, NOW());
    ELSE
        UPDATE RAB_IssueComment c
           SET c.Comment = Comment, c.VisibilityID = VisibilityID, c.AttachmentPath = AttachmentPath,
               c.UpdatedBy = Username, c.UpdatedOn = NOW()
         WHERE c.IssueCommentID = IssueCommentID AND c.PortalID = PortalID;
    END IF;
END$$

-- A user sees the public comments and his own; an admin sees all.
CREATE PROCEDURE usp_RAB_BindComments(IN IssueID INT, IN PortalID INT, IN Username VARCHAR(256), IN IsAdmin TINYINT(1))
BEGIN
    SELECT c.IssueCommentID, c.IssueID, c.Comment, c.VisibilityID, v.Visibility, c.AttachmentPath,
           c.PortalID, c.AddedBy, c.AddedOn, (IsAdmin OR c.AddedBy = Username) AS IsAllowEditDelete
      FROM RAB_IssueComment c
      LEFT JOIN RAB_Visibility v ON v.VisibilityID = c.VisibilityID
     WHERE c.IssueID = IssueID AND c.PortalID = PortalID AND c.IsDeleted = 0
       AND (IsAdmin OR c.AddedBy = Username OR v.Visibility = 'Public')
     ORDER BY c.AddedOn, c.IssueCommentID;
END$$

CREATE PROCEDURE usp_RAB_GetEditComment(IN IssueCommentID INT, IN PortalID INT)
BEGIN
    SELECT c.IssueCommentID, c.IssueID, c.Comment, c.VisibilityID, v.Visibility, c.AttachmentPath,
           c.PortalID, c.AddedBy, c.AddedOn
      FROM RAB_IssueComment c
      LEFT JOIN RAB_Visibility v ON v.VisibilityID = c.VisibilityID
     WHERE c.IssueCommentID = IssueCommentID AND c.PortalID = PortalID AND c.IsDeleted = 0;
END$$

CREATE PROCEDURE usp_RAB_DeleteComments(IN IssueCommentID INT, IN PortalID INT, IN DeletedBy VARCHAR(256))
BEGIN
    UPDATE RAB_IssueComment c
       SET c.IsDeleted = 1, c.DeletedBy = DeletedBy, c.DeletedOn = NOW()
     WHERE c.IssueCommentID = IssueCommentID AND c.PortalID = PortalID;
END$$

CREATE PROCEDURE usp_RAB_GetAllSettings(IN PortalID INT)
BEGIN
    SELECT s.SettindValueID, s.PortalID, s.ShowReportedBug, s.EnableBugReporting, s.AllowBugEditing, s.IsAllowEditDelete
      FROM RAB_Settings s
     WHERE s.PortalID = PortalID;
END$$

CREATE PROCEDURE usp_RAB_IssueType(IN PortalID INT)
BEGIN
    SELECT t.IssueTypeID, t.IssueType, t.PortalID FROM RAB_IssueType t WHERE t.PortalID = PortalID ORDER BY t.IssueTypeID;
END$$

CREATE PROCEDURE usp_RAB_ComponentAffected(IN PortalID INT)
BEGIN
    SELECT c.ComponentAffectedID, c.ComponentAffected, c.PortalID FROM RAB_ComponentAffected c
     WHERE c.PortalID = PortalID ORDER BY c.ComponentAffectedID;
END$$

CREATE PROCEDURE usp_RAB_GettingPriorityIssue(IN PortalID INT)
BEGIN
    SELECT p.PriorityID, p.Priority, p.PortalID FROM RAB_Priority p WHERE p.PortalID = PortalID ORDER BY p.PriorityID;
END$$

CREATE PROCEDURE usp_RAB_GettingSeverity(IN PortalID INT)
BEGIN
    SELECT s.SeverityID, s.Severity, s.PortalID FROM RAB_Severity s WHERE s.PortalID = PortalID ORDER BY s.SeverityID;
END$$

CREATE PROCEDURE usp_RAB_VersionReportedIn(IN PortalID INT)
BEGIN
    SELECT r.VersionReportedInID, r.VersionReportedIn, r.PortalID FROM RAB_VersionReportedIn r
     WHERE r.PortalID = PortalID ORDER BY r.VersionReportedInID;
END$$

CREATE PROCEDURE usp_RAB_Visibility(IN PortalID INT)
BEGIN
    SELECT v.VisibilityID, v.Visibility, v.PortalID FROM RAB_Visibility v WHERE v.PortalID = PortalID ORDER BY v.VisibilityID;
END$$

CREATE PROCEDURE usp_RAB_ResolutionIssue(IN PortalID INT)
BEGIN
    SELECT r.ResolutionID, r.Resolution FROM RAB_Resolution r ORDER BY r.ResolutionID;
END$$

CREATE PROCEDURE usp_RAB_IssueStatus(IN PortalID INT)
BEGIN
    SELECT s.StatusID, s.Status FROM RAB_Status s ORDER BY s.StatusID;
END$$

DELIMITER ;
