CREATE DATABASE IF NOT EXISTS webplat DEFAULT CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci;
USE webplat;
SET NAMES utf8mb4;

-- WebPlat: users, roles and rights (appSettings ConnWebPlat).
-- LoginID is not an identity: registration takes max(loginID)+1.
CREATE TABLE UserInfo (
  LoginID      INT          NOT NULL,
  LoginName    VARCHAR(50)  NOT NULL,
  Password     VARCHAR(100) NULL,
  UserType     VARCHAR(20)  NULL,                -- 管理用户 | 企业用户 | 网站用户
  UserVerify   VARCHAR(20)  NULL,                -- 通过审核 | 未通过审核
  UserRegTime  DATETIME     NULL,
  UserEndTime  DATETIME     NULL,
  UserRealName VARCHAR(200) NULL,
  UserSex      VARCHAR(10)  NULL,
  OrgName      VARCHAR(100) NULL,
  OrgUnitName  VARCHAR(100) NULL,
  UserState    VARCHAR(50)  NULL,
  UserCity     VARCHAR(50)  NULL,
  UserZipcode  VARCHAR(20)  NULL,
  UserAddress  VARCHAR(200) NULL,
  UserTel      VARCHAR(50)  NULL,
  UserFax      VARCHAR(50)  NULL,
  PRIMARY KEY (LoginID),
  UNIQUE KEY ux_userinfo_loginname (LoginName)
);

CREATE TABLE UserRoles (
  LoginID INT NOT NULL,
  RoleID  INT NOT NULL,
  PRIMARY KEY (LoginID, RoleID),
  KEY ix_userroles_role (RoleID)
);

-- Rights of a role on enterprises/persons, matched on (QyType, Qyfl) or (QyType, BelongArea).
CREATE TABLE QyRy_RoleRights (
  RightID      INT         NOT NULL AUTO_INCREMENT,
  RoleID       INT         NOT NULL,
  QyType       VARCHAR(10) NOT NULL,
  Qyfl         VARCHAR(50) NULL,
  BelongArea   VARCHAR(50) NULL,
  Right_View   TINYINT(1)  NOT NULL DEFAULT 0,
  Right_Edit   TINYINT(1)  NOT NULL DEFAULT 0,
  Right_Verify TINYINT(1)  NOT NULL DEFAULT 0,
  PRIMARY KEY (RightID),
  KEY ix_qyryrr_role (RoleID, QyType)
);

-- Rights of a role on the project modules: XMDJ HTGL PJPY XZCF ZLSG AQSG.
CREATE TABLE Cxxm_RoleRights (
  RoleID       INT         NOT NULL,
  CxxmInfoType VARCHAR(10) NOT NULL,
  Right_View   TINYINT(1)  NOT NULL DEFAULT 0,
  Right_Edit   TINYINT(1)  NOT NULL DEFAULT 0,
  Right_Verify TINYINT(1)  NOT NULL DEFAULT 0,
  PRIMARY KEY (RoleID, CxxmInfoType)
);

-- Data needed before first use.
-- 1 = first administrator (role 1, all rights); 2 = GUEST (role 2, view only), used for
-- anonymous and OperateType=VIEW pages; no password, so nobody signs in as GUEST.
INSERT INTO UserInfo (LoginID, LoginName, Password, UserType, UserVerify, UserRegTime, UserEndTime, UserRealName) VALUES
 (1, 'admin', 'admin', '管理用户', '通过审核', NOW(), '2099-12-31 00:00:00', '系统管理员'),
 (2, 'GUEST', NULL,    '网站用户', '通过审核', NOW(), '2099-12-31 00:00:00', '访客');

INSERT INTO UserRoles (LoginID, RoleID) VALUES (1, 1), (2, 2);

INSERT INTO Cxxm_RoleRights (RoleID, CxxmInfoType, Right_View, Right_Edit, Right_Verify) VALUES
 (1, 'XMDJ', 1, 1, 1), (1, 'HTGL', 1, 1, 1), (1, 'PJPY', 1, 1, 1),
 (1, 'XZCF', 1, 1, 1), (1, 'ZLSG', 1, 1, 1), (1, 'AQSG', 1, 1, 1);

-- every QyType x every Qyfl, BelongArea as written at registration
INSERT INTO QyRy_RoleRights (RoleID, QyType, Qyfl, BelongArea, Right_View, Right_Edit, Right_Verify)
SELECT r.RoleID, t.QyType, f.Qyfl, '昆山市', 1, r.R, r.R
FROM (SELECT 1 AS RoleID, 1 AS R UNION ALL SELECT 2, 0) r
CROSS JOIN (SELECT 'FJQY' AS QyType UNION ALL SELECT 'SZQY' UNION ALL SELECT 'JLQY' UNION ALL SELECT 'KCQY'
      UNION ALL SELECT 'SJQY' UNION ALL SELECT 'ZJZX' UNION ALL SELECT 'ZBDL' UNION ALL SELECT 'JCJG'
      UNION ALL SELECT 'FCQY' UNION ALL SELECT 'YLLH') t
CROSS JOIN (SELECT '本地企业' AS Qyfl UNION ALL SELECT '外地常驻企业' UNION ALL SELECT '单项进市企业') f
ORDER BY r.RoleID, t.QyType, f.Qyfl;
