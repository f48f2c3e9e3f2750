-- The program's core: the users of the sign-in stand-in (written in web.config) and their roles, per portal.
-- MariaDB. Re-runnable: drops its own objects first.

DROP TABLE IF EXISTS UserRoles;
DROP TABLE IF EXISTS Users;

CREATE TABLE Users (
    UserName VARCHAR(256) NOT NULL PRIMARY KEY,
    Email VARCHAR(256) NOT NULL,
    PortalID INT NOT NULL
);

CREATE TABLE UserRoles (
    UserName VARCHAR(256) NOT NULL,
    RoleName VARCHAR(256) NOT NULL,
    PRIMARY KEY (UserName, RoleName)
);

INSERT INTO Users (UserName, Email, PortalID) VALUES
    ('admin', 'admin@fentatix.local', 1),
    ('john', 'john@fentatix.local', 1);

INSERT INTO UserRoles (UserName, RoleName) VALUES
    ('admin', 'Administrator'),
    ('john', 'Registered User');
