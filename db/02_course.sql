-- Courses and their tee boxes (CourseController, BLAdminInfo, BLCourseInfo).
-- Paged lists return the page's rows, numbered by SNo and carrying TotalPages, then one last row
-- with SNo 0 and TotalPages, present even when nothing matches: the marker row m.k = 0 joins no row.
DELIMITER //
CREATE PROCEDURE usp_Get_CoursesPageByPage(IN PageNo INT, IN SizePage INT)
BEGIN
  CALL usp_Get_CourseSearchResult('', PageNo, SizePage);
END //

-- Courses whose name or address contains SeacrhTerm.
CREATE PROCEDURE usp_Get_CourseSearchResult(IN SeacrhTerm VARCHAR(100), IN PageNo INT, IN SizePage INT)
BEGIN
  DECLARE Pattern VARCHAR(102) DEFAULT CONCAT('%', IFNULL(SeacrhTerm, ''), '%');
  DECLARE Pages BIGINT;
  SELECT CEIL(COUNT(*) / SizePage) INTO Pages FROM Course c WHERE c.Name LIKE Pattern OR c.Address LIKE Pattern;
  SELECT IFNULL(p.RowNo, 0) AS SNo, Pages AS TotalPages, p.*
  FROM (SELECT 1 AS k UNION ALL SELECT 0) m
  LEFT JOIN (SELECT ROW_NUMBER() OVER (ORDER BY c.ID DESC) AS RowNo, c.* FROM Course c
             WHERE c.Name LIKE Pattern OR c.Address LIKE Pattern) p
    ON m.k = 1 AND p.RowNo > (PageNo - 1) * SizePage AND p.RowNo <= PageNo * SizePage
  WHERE m.k = 0 OR p.RowNo IS NOT NULL
  ORDER BY m.k DESC, p.RowNo;
END //

CREATE PROCEDURE usp_Check_AvailabilityForCourse(IN Name VARCHAR(100), IN Address VARCHAR(250))
BEGIN
  DECLARE IsExists BOOLEAN DEFAULT EXISTS(SELECT 1 FROM Course c WHERE c.Name = Name AND c.Address = Address);
  SELECT IsExists;
END //

-- Replaces the course's tee boxes with those in TeeBoxData: boxes joined by '#', each one
-- 'Name,Color,Yardage,Rating,Slope'; an empty box is skipped.
CREATE PROCEDURE usp_Save_Teeboxes(IN CourseId BIGINT, IN TeeBoxData MEDIUMTEXT)
BEGIN
  DECLARE i INT DEFAULT 1;
  DECLARE Box MEDIUMTEXT;
  DELETE FROM Teebox WHERE Teebox.CourseID = CourseId;
  WHILE i <= fn_ListCount(TeeBoxData, '#') DO
    SET Box = fn_ListItem(TeeBoxData, '#', i);
    IF Box <> '' THEN
      INSERT INTO Teebox (CourseID, Name, Color, Yardage, Rating, Slope)
      VALUES (CourseId, fn_ListItem(Box, ',', 1), fn_ListItem(Box, ',', 2),
              fn_ListNumber(Box, ',', 3), fn_ListNumber(Box, ',', 4), fn_ListNumber(Box, ',', 5));
    END IF;
    SET i = i + 1;
  END WHILE;
END //

CREATE PROCEDURE usp_Add_CourseInfo(IN Name VARCHAR(100), IN HeaderColor VARCHAR(7), IN Address VARCHAR(250),
  IN CreatedBy BIGINT, IN HoleCount SMALLINT, IN UniqueURL VARCHAR(250), IN TeeBoxData MEDIUMTEXT)
BEGIN
  INSERT INTO Course (Name, HeaderColor, Address, CreatedBy, HoleCount, UniqueURL)
  VALUES (Name, HeaderColor, Address, CreatedBy, HoleCount, UniqueURL);
  CALL usp_Save_Teeboxes(LAST_INSERT_ID(), TeeBoxData);
END //

CREATE PROCEDURE usp_Update_CourseInfo(IN CourseId BIGINT, IN Name VARCHAR(100), IN Address VARCHAR(250),
  IN BgColor VARCHAR(7), IN HoleCount SMALLINT, IN UniqueURL VARCHAR(250), IN TeeBoxData MEDIUMTEXT)
BEGIN
  UPDATE Course c SET c.Name = Name, c.Address = Address, c.HeaderColor = BgColor, c.HoleCount = HoleCount,
    c.UniqueURL = UniqueURL, c.ModifiedOn = NOW()
  WHERE c.ID = CourseId;
  CALL usp_Save_Teeboxes(CourseId, TeeBoxData);
END //

-- The course with its holes and their targets, one row per target (a hole without targets gives
-- one row); no row when the course has no holes.
CREATE PROCEDURE usp_Get_CourseInfoDetail(IN CourseId BIGINT)
BEGIN
  SELECT c.ID AS CourseID, c.Name AS CourseName, c.Address AS CourseAddress, c.HeaderColor AS HeaderBgColor,
         c.Status_ID AS CourseStatus, c.CreatedOn AS CourseCreatedOn, c.HoleCount,
         h.ID AS HoleID, h.HoleNo, h.Longitude AS HoleLongitude, h.Latitude AS HoleLatitude, h.Par, h.Yardage,
         h.ImageUrl, h.VideoUrl, h.TextDesc, h.Handicamp, h.Status_ID AS HoleStatus, h.CreatedOn AS HoleCreatedOn,
         t.ID AS TargetID, t.Title, t.Longitude AS TargetLongitude, t.Latitude AS TargetLatitude,
         t.Status_ID AS TargetStatus, t.CreatedOn AS TargetCreatedOn
  FROM Course c
  JOIN Hole h ON h.Course_ID = c.ID
  LEFT JOIN Target t ON t.Hole_ID = h.ID
  WHERE c.ID = CourseId
  ORDER BY h.HoleNo, t.ID;
END //

CREATE PROCEDURE usp_Delete_CourseInfo(IN CourseId BIGINT)
BEGIN
  DELETE FROM Course WHERE Course.ID = CourseId;
END //

CREATE PROCEDURE usp_Get_CoursesById(IN ID BIGINT)
BEGIN
  SELECT c.* FROM Course c WHERE c.ID = ID;
END //

CREATE PROCEDURE usp_Get_CourseIdByUrl(IN URL VARCHAR(250))
BEGIN
  SELECT CAST(c.ID AS SIGNED) FROM Course c WHERE c.UniqueURL = URL ORDER BY c.ID LIMIT 1;
END //

CREATE PROCEDURE usp_Get_TeeboxesByCourseId(IN CourseID BIGINT)
BEGIN
  SELECT t.* FROM Teebox t WHERE t.CourseID = CourseID ORDER BY t.ID;
END //
DELIMITER ;
