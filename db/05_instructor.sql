-- Instructors (InstructorController, BLInstructorInfo).
DELIMITER //
CREATE PROCEDURE usp_Get_InstructorsPageByPage(IN PageNo INT, IN SizePage INT)
BEGIN
  CALL usp_Get_InstructorSearchResult(PageNo, SizePage, '');
END //

-- Instructors whose name contains Name, page by page, with the paging row as in 02_course.sql.
CREATE PROCEDURE usp_Get_InstructorSearchResult(IN PageNo INT, IN SizePage INT, IN Name VARCHAR(200))
BEGIN
  DECLARE Pattern VARCHAR(202) DEFAULT CONCAT('%', IFNULL(Name, ''), '%');
  DECLARE Pages BIGINT;
  SELECT CEIL(COUNT(*) / SizePage) INTO Pages FROM Instructor i WHERE i.Name LIKE Pattern;
  SELECT IFNULL(p.RowNo, 0) AS SNo, Pages AS TotalPages, p.*
  FROM (SELECT 1 AS k UNION ALL SELECT 0) m
  LEFT JOIN (SELECT ROW_NUMBER() OVER (ORDER BY i.Name, i.ID) AS RowNo, i.*, c.Name AS Course
             FROM Instructor i JOIN Course c ON c.ID = i.CourseID WHERE i.Name LIKE Pattern) p
    ON m.k = 1 AND p.RowNo > (PageNo - 1) * SizePage AND p.RowNo <= PageNo * SizePage
  WHERE m.k = 0 OR p.RowNo IS NOT NULL
  ORDER BY m.k DESC, p.RowNo;
END //

CREATE PROCEDURE usp_Delete_InstructorInfo(IN ID BIGINT)
BEGIN
  DELETE FROM Instructor WHERE Instructor.ID = ID;
END //

CREATE PROCEDURE usp_Create_InstructorInfo(IN Name VARCHAR(50), IN Email VARCHAR(100), IN ContactNo VARCHAR(20), IN CourseID BIGINT)
BEGIN
  INSERT INTO Instructor (Name, Email, ContactNo, CourseID) VALUES (Name, Email, ContactNo, CourseID);
END //

CREATE PROCEDURE usp_get_InstructorInfo(IN ID BIGINT)
BEGIN
  SELECT i.*, c.Name AS Course FROM Instructor i JOIN Course c ON c.ID = i.CourseID WHERE i.ID = ID;
END //

CREATE PROCEDURE usp_Update_InstructorInfo(IN Name VARCHAR(50), IN Email VARCHAR(100), IN ContactNo VARCHAR(20),
  IN CourseID BIGINT, IN ID BIGINT)
BEGIN
  UPDATE Instructor i SET i.Name = Name, i.Email = Email, i.ContactNo = ContactNo, i.CourseID = CourseID WHERE i.ID = ID;
END //
DELIMITER ;
