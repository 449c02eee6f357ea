-- Holes and their targets (HoleInfoController, BLHoleInfo).
DELIMITER //
-- The course's holes page by page, with the paging row as in 02_course.sql.
CREATE PROCEDURE usp_Get_HoleInfoPageByPage(IN PageNo INT, IN SizePage INT, IN CourseId BIGINT)
BEGIN
  DECLARE Pages BIGINT;
  SELECT CEIL(COUNT(*) / SizePage) INTO Pages FROM Hole h WHERE h.Course_ID = CourseId;
  SELECT IFNULL(p.RowNo, 0) AS SNo, Pages AS TotalPages, p.*
  FROM (SELECT 1 AS k UNION ALL SELECT 0) m
  LEFT JOIN (SELECT ROW_NUMBER() OVER (ORDER BY h.HoleNo, h.ID) AS RowNo, h.ID AS HoleID, h.HoleNo, h.Longitude,
                    h.Latitude, h.Par, h.Yardage, h.ImageUrl, h.Course_ID, c.Name, c.Address
             FROM Hole h JOIN Course c ON c.ID = h.Course_ID WHERE h.Course_ID = CourseId) p
    ON m.k = 1 AND p.RowNo > (PageNo - 1) * SizePage AND p.RowNo <= PageNo * SizePage
  WHERE m.k = 0 OR p.RowNo IS NOT NULL
  ORDER BY m.k DESC, p.RowNo;
END //

CREATE PROCEDURE usp_Delete_Image(IN ID BIGINT)
BEGIN
  UPDATE Hole h SET h.ImageUrl = NULL WHERE h.ID = ID;
END //

CREATE PROCEDURE usp_Delete_Video(IN ID BIGINT)
BEGIN
  UPDATE Hole h SET h.VideoUrl = NULL WHERE h.ID = ID;
END //

CREATE PROCEDURE usp_Delete_HoleInfo(IN ID BIGINT)
BEGIN
  DELETE FROM Hole WHERE Hole.ID = ID;
END //

CREATE PROCEDURE usp_Get_ActiveCourseSelectList()
BEGIN
  SELECT c.ID AS Value, c.Name AS Text FROM Course c WHERE c.Status_ID = 1 ORDER BY c.Name;
END //

CREATE PROCEDURE usp_Get_ActiveCourses()
BEGIN
  SELECT c.ID AS Value, c.Name AS Text, 0 AS Selected, c.* FROM Course c WHERE c.Status_ID = 1 ORDER BY c.Name;
END //

-- Adds one target per name of the comma lists (names, longitudes and latitudes in the same order).
CREATE PROCEDURE usp_Add_Targets(IN HoleId BIGINT, IN TargetNames MEDIUMTEXT, IN TargetLongitude MEDIUMTEXT,
  IN TargetLatitude MEDIUMTEXT, IN CreatedBy BIGINT)
BEGIN
  DECLARE i INT DEFAULT 1;
  WHILE i <= fn_ListCount(TargetNames, ',') DO
    INSERT INTO Target (Hole_ID, Title, Longitude, Latitude, CreatedBy)
    VALUES (HoleId, fn_ListItem(TargetNames, ',', i), fn_ListNumber(TargetLongitude, ',', i),
            fn_ListNumber(TargetLatitude, ',', i), CreatedBy);
    SET i = i + 1;
  END WHILE;
END //

-- Returns the new hole's id; '#' in ImageUrl and VideoUrl becomes that id.
CREATE PROCEDURE usp_Create_HoleInfo(IN CourseId BIGINT, IN TargetNames MEDIUMTEXT, IN TargetLongitude MEDIUMTEXT,
  IN TargetLatitude MEDIUMTEXT, IN ImageUrl VARCHAR(200), IN VideoUrl VARCHAR(200), IN Par INT,
  IN Longitude DECIMAL(12,8), IN Latitude DECIMAL(12,8), IN ModifiedBy BIGINT, IN Yardage DECIMAL(10,2),
  IN HoleNo INT, IN Handicamp INT, IN TextDesc MEDIUMTEXT)
BEGIN
  DECLARE NewId BIGINT;
  INSERT INTO Hole (Course_ID, HoleNo, Longitude, Latitude, Par, Yardage, Handicamp, TextDesc, CreatedBy)
  VALUES (CourseId, HoleNo, Longitude, Latitude, Par, Yardage, Handicamp, TextDesc, ModifiedBy);
  SET NewId = LAST_INSERT_ID();
  UPDATE Hole h SET h.ImageUrl = REPLACE(ImageUrl, '#', NewId), h.VideoUrl = REPLACE(VideoUrl, '#', NewId)
  WHERE h.ID = NewId;
  CALL usp_Add_Targets(NewId, TargetNames, TargetLongitude, TargetLatitude, ModifiedBy);
  SELECT CAST(NewId AS SIGNED) AS ID;
END //

-- A listed target id updates that target, an empty id adds one, and the hole's targets that are
-- not listed go.
CREATE PROCEDURE usp_Update_HoleInfo(IN HoleId BIGINT, IN CourseId BIGINT, IN TargetNames MEDIUMTEXT,
  IN TargetIds MEDIUMTEXT, IN TargetLongitude MEDIUMTEXT, IN TargetLatitude MEDIUMTEXT, IN ImageUrl VARCHAR(200),
  IN Par INT, IN Longitude DECIMAL(12,8), IN Latitude DECIMAL(12,8), IN ModifiedBy BIGINT, IN Yardage INT,
  IN Handicamp INT, IN TextDesc MEDIUMTEXT, IN VideoUrl VARCHAR(200))
BEGIN
  DECLARE i INT DEFAULT 1;
  DECLARE TargetId VARCHAR(20);
  UPDATE Hole h SET h.Course_ID = CourseId, h.ImageUrl = ImageUrl, h.VideoUrl = VideoUrl, h.Par = Par,
    h.Longitude = Longitude, h.Latitude = Latitude, h.Yardage = Yardage, h.Handicamp = Handicamp,
    h.TextDesc = TextDesc, h.ModifiedBy = ModifiedBy, h.ModifiedOn = NOW()
  WHERE h.ID = HoleId;
  DELETE FROM Target WHERE Target.Hole_ID = HoleId AND FIND_IN_SET(Target.ID, REPLACE(IFNULL(TargetIds, ''), ' ', '')) = 0;
  WHILE i <= fn_ListCount(TargetNames, ',') DO
    SET TargetId = fn_ListItem(TargetIds, ',', i);
    IF TargetId IN ('', '0') THEN
      CALL usp_Add_Targets(HoleId, fn_ListItem(TargetNames, ',', i), fn_ListItem(TargetLongitude, ',', i),
                           fn_ListItem(TargetLatitude, ',', i), ModifiedBy);
    ELSE
      UPDATE Target t SET t.Title = fn_ListItem(TargetNames, ',', i),
        t.Longitude = fn_ListNumber(TargetLongitude, ',', i),
        t.Latitude = fn_ListNumber(TargetLatitude, ',', i),
        t.ModifiedBy = ModifiedBy, t.ModifiedOn = NOW()
      WHERE t.ID = TargetId AND t.Hole_ID = HoleId;
    END IF;
    SET i = i + 1;
  END WHILE;
END //

CREATE PROCEDURE usp_Get_HoleById(IN ID BIGINT)
BEGIN
  SELECT h.* FROM Hole h WHERE h.ID = ID;
END //

CREATE PROCEDURE usp_Get_HoleByCourseIdAndHoleNo(IN CourseID BIGINT, IN HoleNo INT)
BEGIN
  SELECT h.* FROM Hole h WHERE h.Course_ID = CourseID AND h.HoleNo = HoleNo;
END //

-- True when the course already has a hole with that number.
CREATE PROCEDURE usp_Check_AvailabilityHoleNoForCourse(IN CourseId BIGINT, IN HoleNo INT)
BEGIN
  DECLARE IsExists BOOLEAN DEFAULT EXISTS(SELECT 1 FROM Hole h WHERE h.Course_ID = CourseId AND h.HoleNo = HoleNo);
  SELECT IsExists;
END //

-- JsonUploadHole is a DataTable of JsonUploadHole rows as XML (one element per row under the
-- root). Each row creates the hole of its course and number once, or updates it, and adds the
-- row's target when it names one.
CREATE PROCEDURE usp_Upload_HoleInfo(IN JsonUploadHole MEDIUMTEXT, IN CreatedBy BIGINT)
BEGIN
  DECLARE i INT DEFAULT 1;
  DECLARE RowCount INT DEFAULT ExtractValue(JsonUploadHole, 'count(/*/*)');
  DECLARE RowPath VARCHAR(30);
  DECLARE RowCourse BIGINT;
  DECLARE RowHoleNo INT;
  DECLARE HoleId BIGINT;
  WHILE i <= RowCount DO
    SET RowPath = CONCAT('/*/*[', i, ']/');
    SET RowCourse = ExtractValue(JsonUploadHole, CONCAT(RowPath, 'CourseID'));
    SET RowHoleNo = ExtractValue(JsonUploadHole, CONCAT(RowPath, 'HoleNo'));
    SET HoleId = (SELECT h.ID FROM Hole h WHERE h.Course_ID = RowCourse AND h.HoleNo = RowHoleNo ORDER BY h.ID LIMIT 1);
    IF HoleId IS NULL THEN
      INSERT INTO Hole (Course_ID, HoleNo, CreatedBy) VALUES (RowCourse, RowHoleNo, CreatedBy);
      SET HoleId = LAST_INSERT_ID();
    END IF;
    UPDATE Hole h SET h.Longitude = ExtractValue(JsonUploadHole, CONCAT(RowPath, 'Longitude')),
      h.Latitude = ExtractValue(JsonUploadHole, CONCAT(RowPath, 'Latitude')),
      h.Par = ExtractValue(JsonUploadHole, CONCAT(RowPath, 'Par')),
      h.Yardage = ExtractValue(JsonUploadHole, CONCAT(RowPath, 'Yardage')),
      h.Handicamp = ExtractValue(JsonUploadHole, CONCAT(RowPath, 'Handicamp')),
      h.ModifiedBy = CreatedBy, h.ModifiedOn = NOW()
    WHERE h.ID = HoleId;
    IF ExtractValue(JsonUploadHole, CONCAT(RowPath, 'Target')) <> '' THEN
      CALL usp_Add_Targets(HoleId, ExtractValue(JsonUploadHole, CONCAT(RowPath, 'Target')),
                           ExtractValue(JsonUploadHole, CONCAT(RowPath, 'TargetLongitude')),
                           ExtractValue(JsonUploadHole, CONCAT(RowPath, 'TargetLatitude')), CreatedBy);
    END IF;
    SET i = i + 1;
  END WHILE;
END //
DELIMITER ;
