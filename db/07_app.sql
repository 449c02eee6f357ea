-- Course, hole, offer, instructor and round data for callers of BLApp (no page of its own).
DELIMITER //
CREATE PROCEDURE usp_Get_Course(IN ID BIGINT)
BEGIN
  CALL usp_Get_CoursesById(ID);
END //

-- The course's holes in hole order, with the fields a scorecard hole carries.
CREATE PROCEDURE usp_Get_HoleListForScoring(IN CourseID BIGINT)
BEGIN
  SELECT h.HoleNo, h.Par, h.Yardage, h.ImageUrl, h.VideoUrl, h.TextDesc
  FROM Hole h WHERE h.Course_ID = CourseID ORDER BY h.HoleNo;
END //

-- The course's holes with their targets, as Course/Details reads them.
CREATE PROCEDURE usp_Get_HoleTargetList(IN CourseID BIGINT)
BEGIN
  CALL usp_Get_CourseInfoDetail(CourseID);
END //

CREATE PROCEDURE usp_Get_HoleListWithTargets(IN ID BIGINT)
BEGIN
  CALL usp_Get_CourseInfoDetail(ID);
END //

CREATE PROCEDURE usp_Get_PromoMessageById(IN CourseID BIGINT)
BEGIN
  SELECT pm.*, c.Name AS Course FROM PromoMessage pm JOIN Course c ON c.ID = pm.CourseID
  WHERE pm.CourseID = CourseID ORDER BY pm.ID;
END //

CREATE PROCEDURE usp_Get_FoodOrder(IN CourseID BIGINT)
BEGIN
  SELECT f.*, c.Name AS Course FROM FoodBeverage f JOIN Course c ON c.ID = f.CourseID
  WHERE f.CourseID = CourseID ORDER BY f.ID;
END //

CREATE PROCEDURE usp_get_InstructorForCourse(IN CourseID BIGINT)
BEGIN
  SELECT i.*, c.Name AS Course FROM Instructor i JOIN Course c ON c.ID = i.CourseID
  WHERE i.CourseID = CourseID ORDER BY i.Name;
END //

CREATE PROCEDURE usp_Create_GameRound(IN RoundNo BIGINT, IN Course BIGINT, IN PlayingDate DATE, IN PlayerName VARCHAR(200),
  IN PlayerEmail VARCHAR(200), IN IP VARCHAR(50), IN IMEI VARCHAR(50), IN MobileNo VARCHAR(20), IN RoundData TEXT)
BEGIN
  INSERT INTO GameRound (RoundNo, Course, PlayingDate, PlayerName, PlayerEmail, IP, IMEI, MobileNo, RoundData)
  VALUES (RoundNo, Course, PlayingDate, PlayerName, PlayerEmail, IP, IMEI, MobileNo, RoundData);
END //

-- That player's rounds on that date.
CREATE PROCEDURE usp_Get_CurrentRounds(IN PlayingDate DATE, IN PlayerName VARCHAR(200), IN PlayerEmail VARCHAR(200))
BEGIN
  SELECT g.* FROM GameRound g
  WHERE g.PlayingDate = PlayingDate AND g.PlayerName = PlayerName AND g.PlayerEmail = PlayerEmail
  ORDER BY g.RoundNo, g.ID;
END //
DELIMITER ;
