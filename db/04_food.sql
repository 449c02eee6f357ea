-- Food and beverage offers (FoodController, BLFoodBeverage).
DELIMITER //
-- Offers page by page, with the paging row as in 02_course.sql. CourseId 0 means every course,
-- an empty Title every title, else titles containing it.
CREATE PROCEDURE usp_Get_FoodAndBeveragePageByPage(IN PageNo INT, IN SizePage INT, IN CourseId BIGINT, IN Title VARCHAR(500))
BEGIN
  DECLARE Pattern VARCHAR(502) DEFAULT CONCAT('%', IFNULL(Title, ''), '%');
  DECLARE Pages BIGINT;
  SELECT CEIL(COUNT(*) / SizePage) INTO Pages FROM FoodBeverage f
  WHERE (CourseId = 0 OR f.CourseID = CourseId) AND f.Title LIKE Pattern;
  SELECT IFNULL(p.RowNo, 0) AS SNo, Pages AS TotalPages, p.*
  FROM (SELECT 1 AS k UNION ALL SELECT 0) m
  LEFT JOIN (SELECT ROW_NUMBER() OVER (ORDER BY f.ID DESC) AS RowNo, f.*, c.Name AS Course
             FROM FoodBeverage f JOIN Course c ON c.ID = f.CourseID
             WHERE (CourseId = 0 OR f.CourseID = CourseId) AND f.Title LIKE Pattern) p
    ON m.k = 1 AND p.RowNo > (PageNo - 1) * SizePage AND p.RowNo <= PageNo * SizePage
  WHERE m.k = 0 OR p.RowNo IS NOT NULL
  ORDER BY m.k DESC, p.RowNo;
END //

CREATE PROCEDURE usp_Delete_FoodAndBeverageInfo(IN ID BIGINT)
BEGIN
  DELETE FROM FoodBeverage WHERE FoodBeverage.ID = ID;
END //

CREATE PROCEDURE usp_Get_FoodAndBeverage(IN ID BIGINT)
BEGIN
  SELECT f.*, c.Name AS Course FROM FoodBeverage f JOIN Course c ON c.ID = f.CourseID WHERE f.ID = ID;
END //

-- Returns the new offer's id.
CREATE PROCEDURE usp_Add_FoodAndBeverage(IN Title VARCHAR(100), IN CreatedBy BIGINT, IN RawHtml MEDIUMTEXT,
  IN UploadPath VARCHAR(200), IN CourseID BIGINT, IN WhenToShow VARCHAR(200))
BEGIN
  INSERT INTO FoodBeverage (Title, CreatedBy, RawHtml, UploadPath, CourseID, WhenToShow)
  VALUES (Title, CreatedBy, RawHtml, UploadPath, CourseID, WhenToShow);
  SELECT CAST(LAST_INSERT_ID() AS SIGNED) AS ID;
END //

CREATE PROCEDURE usp_Update_FoodAndBeverage(IN Title VARCHAR(100), IN ModifiedBy BIGINT, IN ID BIGINT,
  IN RawHtml MEDIUMTEXT, IN WhenToShow VARCHAR(200), IN CourseID BIGINT)
BEGIN
  UPDATE FoodBeverage f SET f.Title = Title, f.ModifiedBy = ModifiedBy, f.ModifiedOn = NOW(), f.RawHtml = RawHtml,
    f.WhenToShow = WhenToShow, f.CourseID = CourseID
  WHERE f.ID = ID;
END //
DELIMITER ;
