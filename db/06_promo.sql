-- Promo messages (PromoMessageController, BLPromoMessage).
DELIMITER //
-- Messages page by page, with the paging row as in 02_course.sql. CourseId 0 means every course,
-- an empty Title every title, else titles containing it.
CREATE PROCEDURE usp_Get_PromoMessagesPageByPage(IN PageNo INT, IN SizePage INT, IN CourseId BIGINT, IN Title VARCHAR(500))
BEGIN
  DECLARE Pattern VARCHAR(502) DEFAULT CONCAT('%', IFNULL(Title, ''), '%');
  DECLARE Pages BIGINT;
  SELECT CEIL(COUNT(*) / SizePage) INTO Pages FROM PromoMessage pm
  WHERE (CourseId = 0 OR pm.CourseID = CourseId) AND pm.Title LIKE Pattern;
  SELECT IFNULL(p.RowNo, 0) AS SNo, Pages AS TotalPages, p.*
  FROM (SELECT 1 AS k UNION ALL SELECT 0) m
  LEFT JOIN (SELECT ROW_NUMBER() OVER (ORDER BY pm.ID DESC) AS RowNo, pm.*, c.Name AS Course
             FROM PromoMessage pm JOIN Course c ON c.ID = pm.CourseID
             WHERE (CourseId = 0 OR pm.CourseID = CourseId) AND pm.Title LIKE Pattern) p
    ON m.k = 1 AND p.RowNo > (PageNo - 1) * SizePage AND p.RowNo <= PageNo * SizePage
  WHERE m.k = 0 OR p.RowNo IS NOT NULL
  ORDER BY m.k DESC, p.RowNo;
END //

CREATE PROCEDURE usp_Delete_PromoMessage(IN ID BIGINT)
BEGIN
  DELETE FROM PromoMessage WHERE PromoMessage.ID = ID;
END //

CREATE PROCEDURE usp_Get_PromoMessage(IN ID BIGINT)
BEGIN
  SELECT pm.*, c.Name AS Course FROM PromoMessage pm JOIN Course c ON c.ID = pm.CourseID WHERE pm.ID = ID;
END //

CREATE PROCEDURE usp_Add_PromoMessage(IN Title VARCHAR(100), IN CreatedBy BIGINT, IN RawHtml MEDIUMTEXT, IN CourseID BIGINT)
BEGIN
  INSERT INTO PromoMessage (Title, CreatedBy, RawHtml, CourseID) VALUES (Title, CreatedBy, RawHtml, CourseID);
END //

CREATE PROCEDURE usp_Update_PromoMessage(IN Title VARCHAR(100), IN ModifiedBy BIGINT, IN ID BIGINT,
  IN RawHtml MEDIUMTEXT, IN CourseID BIGINT)
BEGIN
  UPDATE PromoMessage pm SET pm.Title = Title, pm.ModifiedBy = ModifiedBy, pm.ModifiedOn = NOW(), pm.RawHtml = RawHtml,
    pm.CourseID = CourseID
  WHERE pm.ID = ID;
END //
DELIMITER ;
