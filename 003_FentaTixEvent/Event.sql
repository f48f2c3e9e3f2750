-- Events (003): the events table and the procedures EventDataProvider calls.
-- MariaDB. Re-runnable: drops its own objects first. Tables take the database's utf8mb4 character set and collation.

DROP PROCEDURE IF EXISTS usp_Event_AddUpdate;
DROP PROCEDURE IF EXISTS usp_Event_GetListOnGrid;
DROP PROCEDURE IF EXISTS usp_Event_GetByID;
DROP PROCEDURE IF EXISTS usp_Event_Delete;
DROP PROCEDURE IF EXISTS usp_Event_GetListOnCalenderView;
DROP PROCEDURE IF EXISTS usp_Event_GetListView;
DROP PROCEDURE IF EXISTS usp_Event_GetLatestList;

DROP TABLE IF EXISTS Events;

CREATE TABLE Events (
    EventID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    Title VARCHAR(256) NOT NULL,
    Address VARCHAR(500) NULL,
    Details LONGTEXT NULL,
    StartDate DATETIME NOT NULL,
    EndDate DATETIME NOT NULL,
    StartTime VARCHAR(50) NULL,
    EndTime VARCHAR(50) NULL,
    CultureCode VARCHAR(20) NOT NULL,
    PortalID INT NOT NULL,
    UserModuleID INT NOT NULL,
    IsActive TINYINT(1) NOT NULL,
    AddedBy VARCHAR(256) NULL,
    AddedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    UpdatedBy VARCHAR(256) NULL,
    UpdatedOn DATETIME NULL
);

DELIMITER $$

-- EventID 0 adds an event, else updates that event.
CREATE PROCEDURE usp_Event_AddUpdate(IN EventID INT, IN Title VARCHAR(256), IN Address VARCHAR(500), IN Details LONGTEXT,
    IN StartDate DATETIME, IN EndDate DATETIME, IN CultureCode VARCHAR(20), IN AddedBy VARCHAR(256), IN IsActive TINYINT(1),
    IN PortalID INT, IN UserModuleID INT, IN StartTime VARCHAR(50), IN EndTime VARCHAR(50))
BEGIN
    IF EventID = 0 THEN
        INSERT INTO Events (Title, Address, Details, StartDate, EndDate, StartTime, EndTime, CultureCode,
                            PortalID, UserModuleID, IsActive, AddedBy, AddedOn)
        VALUES (Title, Address, Details, StartDate, EndDate, StartTime, EndTime, CultureCode,
                PortalID, UserModuleID, IsActive, AddedBy, NOW());
    ELSE
        UPDATE Events e
           SET e.Title = Title, e.Address = Address, e.Details = Details, e.StartDate = StartDate, e.EndDate = EndDate,
               e.StartTime = StartTime, e.EndTime = EndTime, e.CultureCode = CultureCode, e.IsActive = IsActive,
               e.UpdatedBy = AddedBy, e.UpdatedOn = NOW()
         WHERE e.EventID = EventID;
    END IF;
END$$

-- Every event of the module (active or not), for the admin grid.
CREATE PROCEDURE usp_Event_GetListOnGrid(IN PortalID INT, IN UserModuleID INT, IN CultureCode VARCHAR(20))
BEGIN
    SELECT e.EventID, e.Title, e.Address, e.Details, e.StartDate, e.EndDate, e.StartTime, e.EndTime, e.CultureCode,
           e.PortalID, e.UserModuleID, e.IsActive, e.AddedBy, e.AddedOn, e.UpdatedBy, e.UpdatedOn
      FROM Events e
     WHERE e.PortalID = PortalID AND e.UserModuleID = UserModuleID AND e.CultureCode = CultureCode
     ORDER BY e.StartDate, e.EventID;
END$$

CREATE PROCEDURE usp_Event_GetByID(IN EventID INT)
BEGIN
    SELECT e.EventID, e.Title, e.Address, e.Details, e.StartDate, e.EndDate, e.StartTime, e.EndTime, e.CultureCode,
           e.PortalID, e.UserModuleID, e.IsActive, e.AddedBy, e.AddedOn, e.UpdatedBy, e.UpdatedOn
      FROM Events e
     WHERE e.EventID = EventID;
END$$

CREATE PROCEDURE usp_Event_Delete(IN EventID INT)
BEGIN
    DELETE FROM Events WHERE Events.EventID = EventID;
END$$

-- The module's active events for the calendar; Start and End are the date with its time.
CREATE PROCEDURE usp_Event_GetListOnCalenderView(IN PortalID INT, IN UserModuleID INT, IN CultureCode VARCHAR(20))
BEGIN
    SELECT e.EventID, e.Title, e.Address, e.Details, e.StartDate, e.EndDate, e.StartTime, e.EndTime,
           TRIM(CONCAT(DATE_FORMAT(e.StartDate, '%Y-%m-%d'), ' ', IFNULL(e.StartTime, ''))) AS Start,
           TRIM(CONCAT(DATE_FORMAT(e.EndDate, '%Y-%m-%d'), ' ', IFNULL(e.EndTime, ''))) AS End
      FROM Events e
     WHERE e.PortalID = PortalID AND e.UserModuleID = UserModuleID AND e.CultureCode = CultureCode AND e.IsActive = 1
     ORDER BY e.StartDate, e.EventID;
END$$

-- One page of the module's active events: Offset rows skipped, at most Limit rows; RowTotal is the number of all.
CREATE PROCEDURE usp_Event_GetListView(IN PortalID INT, IN UserModuleID INT, IN CultureCode VARCHAR(20), IN `Offset` INT, IN `Limit` INT)
BEGIN
    SELECT e.EventID, e.Title, e.Address, e.Details, e.StartDate, e.EndDate, e.StartTime, e.EndTime,
           COUNT(*) OVER () AS RowTotal
      FROM Events e
     WHERE e.PortalID = PortalID AND e.UserModuleID = UserModuleID AND e.CultureCode = CultureCode AND e.IsActive = 1
     ORDER BY e.StartDate, e.EventID
     LIMIT `Limit` OFFSET `Offset`;
END$$

-- The portal's active events that have not ended yet, the soonest first.
CREATE PROCEDURE usp_Event_GetLatestList(IN CultureCode VARCHAR(20), IN PortalID INT)
BEGIN
    SELECT e.EventID, e.Title, e.Address, e.Details, e.StartDate, e.EndDate, e.StartTime, e.EndTime, e.UserModuleID
      FROM Events e
     WHERE e.PortalID = PortalID AND e.CultureCode = CultureCode AND e.IsActive = 1 AND e.EndDate >= CURDATE()
     ORDER BY e.StartDate, e.EventID;
END$$

DELIMITER ;
