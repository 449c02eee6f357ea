-- Tables of the golf-course administration site, one per model, with the status list and the
-- seeded admin. Columns carry the models' property names, since AppExtentions.ToCollection maps by name.
CREATE TABLE Status (
  ID SMALLINT PRIMARY KEY,
  Title VARCHAR(50) NOT NULL
);
INSERT INTO Status (ID, Title) VALUES (1, 'Active'), (2, 'Inactive');

CREATE TABLE Roles (
  ID BIGINT AUTO_INCREMENT PRIMARY KEY,
  Title VARCHAR(50) NOT NULL,
  Status_ID TINYINT NOT NULL DEFAULT 1
);
INSERT INTO Roles (Title) VALUES ('Administrator');

CREATE TABLE Admin (
  ID BIGINT AUTO_INCREMENT PRIMARY KEY,
  FirstName VARCHAR(50) NOT NULL,
  MiddleName VARCHAR(50),
  LastName VARCHAR(50),
  Email VARCHAR(100) NOT NULL UNIQUE,
  Password CHAR(64) NOT NULL,
  Roles_ID BIGINT NOT NULL REFERENCES Roles (ID),
  Status_ID TINYINT NOT NULL DEFAULT 1,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  CreatedBy BIGINT,
  ModifiedOn DATETIME,
  ModifiedBy BIGINT
);
-- Passwords are kept as their SHA-256 hex digest.
INSERT INTO Admin (FirstName, LastName, Email, Password, Roles_ID)
VALUES ('Site', 'Admin', 'admin@example.com', SHA2('admin123', 256), 1);

CREATE TABLE VerificationCode (
  ID BIGINT AUTO_INCREMENT PRIMARY KEY,
  VerificationCode CHAR(36) NOT NULL,
  Status_ID TINYINT NOT NULL DEFAULT 1,
  GeneratedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  User_ID BIGINT NOT NULL REFERENCES Admin (ID)
);

CREATE TABLE Course (
  ID BIGINT AUTO_INCREMENT PRIMARY KEY,
  Name VARCHAR(100) NOT NULL,
  Address VARCHAR(250) NOT NULL,
  HeaderColor VARCHAR(7) NOT NULL,
  Status_ID TINYINT NOT NULL DEFAULT 1,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  CreatedBy BIGINT,
  ModifiedOn DATETIME,
  ModifiedBy BIGINT,
  HoleCount SMALLINT NOT NULL DEFAULT 0,
  UniqueURL VARCHAR(250)
);

CREATE TABLE Teebox (
  ID BIGINT AUTO_INCREMENT PRIMARY KEY,
  CourseID BIGINT NOT NULL,
  Name VARCHAR(50),
  Color VARCHAR(20),
  Yardage INT,
  Rating DECIMAL(5,1),
  Slope INT,
  StatusID SMALLINT NOT NULL DEFAULT 1,
  FOREIGN KEY (CourseID) REFERENCES Course (ID) ON DELETE CASCADE
);

CREATE TABLE Hole (
  ID BIGINT AUTO_INCREMENT PRIMARY KEY,
  Course_ID BIGINT NOT NULL,
  HoleNo INT NOT NULL,
  Longitude DECIMAL(12,8),
  Latitude DECIMAL(12,8),
  Par INT,
  Yardage INT,
  Handicamp INT,
  TextDesc MEDIUMTEXT,
  ImageUrl VARCHAR(200),
  VideoUrl VARCHAR(200),
  Status_ID SMALLINT NOT NULL DEFAULT 1,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  CreatedBy BIGINT,
  ModifiedOn DATETIME,
  ModifiedBy BIGINT,
  FOREIGN KEY (Course_ID) REFERENCES Course (ID) ON DELETE CASCADE
);

CREATE TABLE Target (
  ID BIGINT AUTO_INCREMENT PRIMARY KEY,
  Hole_ID BIGINT NOT NULL,
  Title VARCHAR(100),
  Longitude DECIMAL(12,8),
  Latitude DECIMAL(12,8),
  Status_ID SMALLINT NOT NULL DEFAULT 1,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  CreatedBy BIGINT,
  ModifiedOn DATETIME,
  ModifiedBy BIGINT,
  FOREIGN KEY (Hole_ID) REFERENCES Hole (ID) ON DELETE CASCADE
);

CREATE TABLE FoodBeverage (
  ID BIGINT AUTO_INCREMENT PRIMARY KEY,
  CourseID BIGINT NOT NULL,
  Title VARCHAR(100),
  WhenToShow VARCHAR(200),
  RawHtml MEDIUMTEXT,
  UploadPath VARCHAR(200),
  CallNo1 VARCHAR(20),
  CallNo2 VARCHAR(20),
  CallNo3 VARCHAR(20),
  Status_ID TINYINT NOT NULL DEFAULT 1,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  CreatedBy BIGINT,
  ModifiedOn DATETIME,
  ModifiedBy BIGINT,
  FOREIGN KEY (CourseID) REFERENCES Course (ID) ON DELETE CASCADE
);

CREATE TABLE PromoMessage (
  ID BIGINT AUTO_INCREMENT PRIMARY KEY,
  CourseID BIGINT NOT NULL,
  Title VARCHAR(100),
  RawHtml MEDIUMTEXT,
  UploadPath VARCHAR(200),
  Status_ID TINYINT NOT NULL DEFAULT 1,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  CreatedBy BIGINT,
  ModifiedOn DATETIME,
  ModifiedBy BIGINT,
  FOREIGN KEY (CourseID) REFERENCES Course (ID) ON DELETE CASCADE
);

CREATE TABLE Instructor (
  ID BIGINT AUTO_INCREMENT PRIMARY KEY,
  CourseID BIGINT NOT NULL,
  Name VARCHAR(50),
  Email VARCHAR(100),
  ContactNo VARCHAR(20),
  StatusID SMALLINT NOT NULL DEFAULT 1,
  FOREIGN KEY (CourseID) REFERENCES Course (ID) ON DELETE CASCADE
);

CREATE TABLE GameRound (
  ID BIGINT AUTO_INCREMENT PRIMARY KEY,
  RoundNo BIGINT,
  Course BIGINT,
  PlayingDate DATE,
  PlayerName VARCHAR(200),
  PlayerEmail VARCHAR(200),
  IP VARCHAR(50),
  IMEI VARCHAR(50),
  MobileNo VARCHAR(20),
  StatusId SMALLINT NOT NULL DEFAULT 1,
  RoundData TEXT
);

DELIMITER //
-- Lists that the site sends as one string (tee boxes joined by '#', targets by ','):
-- the number of items, item N (from 1) trimmed or '' past the end, and item N as a number (NULL when empty).
CREATE FUNCTION fn_ListCount(Items MEDIUMTEXT, Sep VARCHAR(1)) RETURNS INT DETERMINISTIC
  RETURN IF(IFNULL(Items, '') = '', 0, CHAR_LENGTH(Items) - CHAR_LENGTH(REPLACE(Items, Sep, '')) + 1) //

CREATE FUNCTION fn_ListItem(Items MEDIUMTEXT, Sep VARCHAR(1), N INT) RETURNS MEDIUMTEXT DETERMINISTIC
  RETURN IF(N > fn_ListCount(Items, Sep), '', TRIM(SUBSTRING_INDEX(SUBSTRING_INDEX(Items, Sep, N), Sep, -1))) //

CREATE FUNCTION fn_ListNumber(Items MEDIUMTEXT, Sep VARCHAR(1), N INT) RETURNS DECIMAL(20,8) DETERMINISTIC
  RETURN CAST(NULLIF(fn_ListItem(Items, Sep, N), '') AS DECIMAL(20,8)) //

-- The AdminInfo row of an active admin whose email and password match; no row otherwise.
CREATE PROCEDURE usp_Login(IN Email VARCHAR(100), IN Password VARCHAR(100))
BEGIN
  SELECT a.ID, a.FirstName, a.MiddleName, a.LastName, a.Email, a.Roles_ID, a.Status_ID,
         a.CreatedOn, a.CreatedBy, a.ModifiedOn, a.ModifiedBy
  FROM Admin a
  WHERE a.Email = Email AND a.Password = SHA2(Password, 256) AND a.Status_ID = 1;
END //
DELIMITER ;
