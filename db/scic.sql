CREATE DATABASE IF NOT EXISTS scic DEFAULT CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci;
USE scic;
SET NAMES utf8mb4;

-- SCIC: enterprises, persons, projects and code tables (appSettings ConnSCIC).
-- No foreign keys: the code deletes/renames parents first and links use '' ids.

-- SQL Server LEN(): length without trailing blanks (企业编号/人员编号 generation).
DELIMITER //
CREATE FUNCTION LEN(s LONGTEXT) RETURNS INT
  DETERMINISTIC NO SQL
  RETURN CHAR_LENGTH(TRIM(TRAILING ' ' FROM s)) //
DELIMITER ;

-- 企业基本情况. Key = NodeID(6) + QyType(4) + 7-digit serial (QyAndRyZCBLL.GetEnterpriseID).
CREATE TABLE qyjbqkb (
  Enterprise_ID  VARCHAR(20)  NOT NULL,
  LoginID        INT          NULL,               -- webplat.UserInfo.LoginID
  LoginName      VARCHAR(50)  NULL,               -- only read by QyDetailBLL
  enterp_nam     VARCHAR(200) NULL,
  QyType         VARCHAR(10)  NULL,               -- FJQY SZQY JLQY KCQY SJQY ZJZX ZBDL JCJG FCQY YLLH ...
  QyFl           VARCHAR(50)  NULL,               -- '外地常驻企业' | '单项进市企业' | local category
  BelongCity     VARCHAR(50)  NULL,               -- '苏州市' (hard-coded at registration)
  BelongArea     VARCHAR(50)  NULL,               -- '昆山市' (hard-coded at registration)
  ParentNode     VARCHAR(20)  NULL,               -- appSettings ParentNode
  NodeID         VARCHAR(20)  NULL,               -- appSettings NodeID
  quali_num      VARCHAR(50)  NULL,               -- Qyjbqk_List search TB_quali_num
  detail_add     VARCHAR(200) NULL,
  detail_zipcode VARCHAR(20)  NULL,
  Qylxr          VARCHAR(50)  NULL,
  qylxdh         VARCHAR(50)  NULL,
  fax_code       VARCHAR(50)  NULL,
  email_name     VARCHAR(100) NULL,
  web_address    VARCHAR(200) NULL,
  chie_admin     VARCHAR(100) NULL,
  bz             TEXT         NULL,
  issue_bz       TINYINT(1)   NOT NULL DEFAULT 0,
  check_man      VARCHAR(50)  NULL,
  check_date     DATETIME     NULL,
  PRIMARY KEY (Enterprise_ID),
  KEY ix_qyjbqkb_login (LoginID),
  KEY ix_qyjbqkb_type  (QyType, QyFl)
);

-- 外地常驻企业附加信息: one row per enterprise.
CREATE TABLE wdqyfjxxb (
  Enterprise_ID VARCHAR(20)  NOT NULL,
  address       VARCHAR(200) NULL,
  zipcode       VARCHAR(20)  NULL,
  faxcode       VARCHAR(50)  NULL,
  lxr           VARCHAR(50)  NULL,
  lxdh          VARCHAR(50)  NULL,
  wtfrxm        VARCHAR(50)  NULL,
  wtfrzw        VARCHAR(50)  NULL,
  wtfrdh        VARCHAR(50)  NULL,
  wtfrsj        VARCHAR(50)  NULL,
  sqqx          VARCHAR(100) NULL,
  cjywfw        TEXT         NULL,
  PRIMARY KEY (Enterprise_ID)
);

-- 企业资质. InnerNo is never set by code -> identity.
CREATE TABLE qyzzqkb (
  InnerNo       INT          NOT NULL AUTO_INCREMENT,
  Enterprise_ID VARCHAR(20)  NOT NULL,
  MainFlag      VARCHAR(20)  NULL,                -- '主项' (code) | other d_MainSign.name
  type_id       VARCHAR(100) NULL,                -- stores d_TypeId/d_JlTypeId.type_name text
  level_id      VARCHAR(100) NULL,                -- stores d_Levelid/d_JlLevelid.level_name text
  visa_unit     VARCHAR(100) NULL,                -- d_ChieMana.chie_admin
  zzzsh         VARCHAR(100) NULL,                -- 资质证书号
  issue_bz      TINYINT(1)   NOT NULL DEFAULT 0,
  check_man     VARCHAR(50)  NULL,
  check_date    DATETIME     NULL,
  PRIMARY KEY (InnerNo),
  KEY ix_qyzz_ent (Enterprise_ID, MainFlag),
  KEY ix_qyzz_zs (zzzsh)
);

-- 企业管理证书 (with scanned image).
CREATE TABLE qyglzsb (
  InnerNo         INT          NOT NULL AUTO_INCREMENT,
  Enterprise_ID   VARCHAR(20)  NOT NULL,
  zsmc            VARCHAR(100) NULL,              -- d_qyzslx.zsmc
  zsbfdw          VARCHAR(100) NULL,
  zsbfsj          DATETIME     NULL,
  zsyxqsj         DATETIME     NULL,
  zsyxzsj         DATETIME     NULL,
  zssm            VARCHAR(1000) NULL,
  status          VARCHAR(50)  NULL,
  zs_RealFileName VARCHAR(255) NULL,
  zs_FileName     VARCHAR(255) NULL,
  zs_FileSize     BIGINT       NULL,              -- read as (long) -> must be signed BIGINT
  zs_FileContent  LONGBLOB     NULL,              -- read as (byte[])
  issue_bz        TINYINT(1)   NOT NULL DEFAULT 0,
  check_man       VARCHAR(50)  NULL,
  check_date      DATETIME     NULL,
  PRIMARY KEY (InnerNo),
  KEY ix_qyglzs_ent (Enterprise_ID)
);

-- 人员基本情况. Key = NodeID(6) + RyType(4) + 7-digit serial (Ryjbqk_DetailBLL.GetRyNum).
CREATE TABLE ryjbqkb (
  Person_ID     VARCHAR(20)  NOT NULL,
  Enterprise_ID VARCHAR(20)  NOT NULL,
  RyType        VARCHAR(10)  NULL,                -- d_rylx.rydh: XMJL ZCJL ZCJG ZCJZ ZCZJ DLRY ZPJL JSRY GLRY
  name          VARCHAR(50)  NULL,
  sfzh          VARCHAR(30)  NULL,
  numb          VARCHAR(100) NULL,
  zy            VARCHAR(100) NULL,
  qualigrade    VARCHAR(100) NULL,
  zc            VARCHAR(50)  NULL,
  zw            VARCHAR(50)  NULL,
  xl            VARCHAR(50)  NULL,
  tel           VARCHAR(50)  NULL,
  mobile        VARCHAR(50)  NULL,
  yjkh          VARCHAR(50)  NULL,
  ParentNode    VARCHAR(20)  NULL,
  NodeID        VARCHAR(20)  NULL,
  issue_bz      TINYINT(1)   NOT NULL DEFAULT 0,
  check_man     VARCHAR(50)  NULL,
  check_date    DATETIME     NULL,
  PRIMARY KEY (Person_ID),
  KEY ix_ry_ent (Enterprise_ID),
  KEY ix_ry_type (RyType),
  KEY ix_ry_sfzh (sfzh)
);

-- 人员管理证书 (with scanned image).
CREATE TABLE ryglzsb (
  InnerNo         INT          NOT NULL AUTO_INCREMENT,
  Person_ID       VARCHAR(20)  NOT NULL,
  zsmc            VARCHAR(100) NULL,              -- d_ryzslx.zsmc
  zsbfdw          VARCHAR(100) NULL,
  zsbfsj          DATETIME     NULL,
  zsyxqsj         DATETIME     NULL,
  zsyxzsj         DATETIME     NULL,
  zssm            VARCHAR(1000) NULL,
  status          VARCHAR(50)  NULL,
  zs_RealFileName VARCHAR(255) NULL,
  zs_FileName     VARCHAR(255) NULL,
  zs_FileSize     BIGINT       NULL,
  zs_FileContent  LONGBLOB     NULL,
  issue_bz        TINYINT(1)   NOT NULL DEFAULT 0,
  check_man       VARCHAR(50)  NULL,
  check_date      DATETIME     NULL,
  PRIMARY KEY (InnerNo),
  KEY ix_ryglzs_person (Person_ID)
);

-- 人员调动日志 (raw INSERT in SelectToEnterp).
CREATE TABLE ryddrzb (
  ddID         INT         NOT NULL AUTO_INCREMENT,  -- surrogate, not used by code
  Person_ID    VARCHAR(20) NOT NULL,
  FromEnterpID VARCHAR(20) NULL,
  ToEnterpID   VARCHAR(20) NULL,
  ddrq         DATETIME    NULL,
  PRIMARY KEY (ddID),
  KEY ix_ryddrz_person (Person_ID)
);

-- 诚信项目基本情况. Key = '320583SGXK' + yyyyMMdd + 2-digit serial (Cxxm_DetailEditBLL).
CREATE TABLE cxxmjbqkb (
  itm_number  VARCHAR(20)   NOT NULL,
  sgxkzbh     VARCHAR(20)   NULL,               -- itm_number[0..6) + itm_number[10..20)
  sbrq        DATETIME      NULL,
  fzrq        DATETIME      NULL,
  issue_bz    TINYINT(1)    NOT NULL DEFAULT 0,
  gcmc        VARCHAR(200)  NULL,
  gcdd        VARCHAR(200)  NULL,
  gclb        VARCHAR(50)   NULL,
  tzlb        VARCHAR(50)   NULL,
  ssxz        VARCHAR(50)   NULL,
  jgcc        VARCHAR(100)  NULL,
  jzmj        DECIMAL(18,2) NULL,               -- SUM() in GetXmSum
  zj          DECIMAL(18,2) NULL,
  symj        DECIMAL(18,2) NULL,
  zzmj        DECIMAL(18,2) NULL,
  gyyfmj      DECIMAL(18,2) NULL,
  shbgyfmj    DECIMAL(18,2) NULL,
  htgq        VARCHAR(50)   NULL,
  kgrq        DATETIME      NULL,
  jgrq        DATETIME      NULL,
  aqmb        VARCHAR(200)  NULL,
  zlmb        VARCHAR(200)  NULL,
  bz          TEXT          NULL,
  jsdw        VARCHAR(200)  NULL,
  jsdwfzr     VARCHAR(50)   NULL,
  jsdwfzrdh   VARCHAR(50)   NULL,
  sgdwid      VARCHAR(20)   NULL,
  sgdw        VARCHAR(200)  NULL,
  sgdwzzdj    VARCHAR(100)  NULL,
  sgdwdz      VARCHAR(200)  NULL,
  sgdwyb      VARCHAR(20)   NULL,
  xmjlid      VARCHAR(20)   NULL,
  xmjl        VARCHAR(50)   NULL,
  xmjlzzzsh   VARCHAR(100)  NULL,
  xmjldh      VARCHAR(50)   NULL,
  jldwid      VARCHAR(20)   NULL,
  jldw        VARCHAR(200)  NULL,
  jlgcsid     VARCHAR(20)   NULL,
  jldwfzr     VARCHAR(50)   NULL,
  jldwfzrdh   VARCHAR(50)   NULL,
  kcdwid      VARCHAR(20)   NULL,
  kcdw        VARCHAR(200)  NULL,
  kcfzrid     VARCHAR(20)   NULL,
  kcdwfzr     VARCHAR(50)   NULL,
  kcdwfzrdh   VARCHAR(50)   NULL,
  sjdwid      VARCHAR(20)   NULL,
  sjdw        VARCHAR(200)  NULL,
  sjfzrid     VARCHAR(20)   NULL,
  sjdwfzr     VARCHAR(50)   NULL,
  sjdwfzrdh   VARCHAR(50)   NULL,
  ajdw        VARCHAR(200)  NULL,               -- inferred from Cxxm_DetailView controls only
  ajfzr       VARCHAR(50)   NULL,               --   "
  zjdw        VARCHAR(200)  NULL,               --   "
  zjfzr       VARCHAR(50)   NULL,               --   "
  PRIMARY KEY (itm_number),
  KEY ix_cxxm_sgdw (sgdwid), KEY ix_cxxm_jldw (jldwid), KEY ix_cxxm_kcdw (kcdwid),
  KEY ix_cxxm_sjdw (sjdwid), KEY ix_cxxm_xmjl (xmjlid), KEY ix_cxxm_sgxkz (sgxkzbh)
);

-- 合同管理: row created by raw INSERT (itm_number, issue_bz) when the project is created.
CREATE TABLE htglqkb (
  itm_number VARCHAR(20)   NOT NULL,
  issue_bz   TINYINT(1)    NOT NULL DEFAULT 0,  -- see trigger below
  sjkgrq     DATETIME      NULL,
  sjjgrq     DATETIME      NULL,                -- IS NULL => '在建'
  sjgq       VARCHAR(50)   NULL,
  sjwczj     DECIMAL(18,2) NULL,
  sjwcmj     DECIMAL(18,2) NULL,
  htssqk     TEXT          NULL,
  PRIMARY KEY (itm_number)
);
-- Htgl_DetailEditBLL may insert issue_bz as NULL: make it 0 (NOT NULL is checked after the trigger).
CREATE TRIGGER htglqkb_issue_bz_default BEFORE INSERT ON htglqkb
  FOR EACH ROW SET NEW.issue_bz = IFNULL(NEW.issue_bz, 0);

-- 评奖评优. prize_id = MAX(prize_id)+1 (several BLLs).
CREATE TABLE pjpyqkb (
  prize_id    INT          NOT NULL,
  itm_number  VARCHAR(20)  NULL,                -- NULL/'' = enterprise/person prize
  cred_nam    VARCHAR(200) NULL,
  cred_type   VARCHAR(50)  NULL,
  cred_dept   VARCHAR(100) NULL,
  cred_dat    DATETIME     NULL,
  cred_detail TEXT         NULL,
  pzwh        VARCHAR(100) NULL,
  issue_bz    TINYINT(1)   NOT NULL DEFAULT 0,
  sfgs_bz     TINYINT(1)   NOT NULL DEFAULT 0,
  check_man   VARCHAR(50)  NULL,
  check_date  DATETIME     NULL,
  PRIMARY KEY (prize_id),
  KEY ix_pjpy_itm (itm_number)
);

-- 行政处罚. penalty_id = MAX(penalty_id)+1.
CREATE TABLE xzcfqkb (
  penalty_id INT          NOT NULL,
  itm_number VARCHAR(20)  NULL,
  wfzl       VARCHAR(100) NULL,
  cfzl       VARCHAR(200) NULL,
  cfbm       VARCHAR(100) NULL,
  cfrq       DATETIME     NULL,
  cfqk       TEXT         NULL,
  pzwh       VARCHAR(100) NULL,
  issue_bz   TINYINT(1)   NOT NULL DEFAULT 0,
  sfgs_bz    TINYINT(1)   NOT NULL DEFAULT 0,
  check_man  VARCHAR(50)  NULL,
  check_date DATETIME     NULL,
  PRIMARY KEY (penalty_id),
  KEY ix_xzcf_itm (itm_number)
);

-- 质量事故 / 安全事故. accident_id = MAX(accident_id)+1.
CREATE TABLE zlsgqkb (
  accident_id INT          NOT NULL,
  itm_number  VARCHAR(20)  NULL,
  sgbt        VARCHAR(200) NULL,
  sgfsrq      DATETIME     NULL,
  sgfsdd      VARCHAR(200) NULL,
  djbm        VARCHAR(100) NULL,
  sgms        TEXT         NULL,
  issue_bz    TINYINT(1)   NOT NULL DEFAULT 0,
  sfgs_bz     TINYINT(1)   NOT NULL DEFAULT 0,
  PRIMARY KEY (accident_id),
  KEY ix_zlsg_itm (itm_number)
);
CREATE TABLE aqsgqkb LIKE zlsgqkb;

-- Link tables: the same (id, '') pair may be inserted twice -> surrogate key LinkNo.
CREATE TABLE prize_enterp (
  prize_id      INT         NOT NULL,
  Enterprise_ID VARCHAR(20) NOT NULL,
  LinkNo        INT         NOT NULL AUTO_INCREMENT,
  PRIMARY KEY (LinkNo), KEY ix_pe_prize (prize_id), KEY ix_pe_ent (Enterprise_ID)
);
CREATE TABLE prize_person (
  prize_id  INT         NOT NULL,
  Person_ID VARCHAR(20) NOT NULL,
  LinkNo    INT         NOT NULL AUTO_INCREMENT,
  PRIMARY KEY (LinkNo), KEY ix_pp_prize (prize_id), KEY ix_pp_person (Person_ID)
);
CREATE TABLE penalty_enterp (
  penalty_id    INT         NOT NULL,
  Enterprise_ID VARCHAR(20) NOT NULL,
  LinkNo        INT         NOT NULL AUTO_INCREMENT,
  PRIMARY KEY (LinkNo), KEY ix_xe_pen (penalty_id), KEY ix_xe_ent (Enterprise_ID)
);
CREATE TABLE penalty_person (
  penalty_id INT         NOT NULL,
  Person_ID  VARCHAR(20) NOT NULL,
  LinkNo     INT         NOT NULL AUTO_INCREMENT,
  PRIMARY KEY (LinkNo), KEY ix_xp_pen (penalty_id), KEY ix_xp_person (Person_ID)
);
CREATE TABLE zlaccident_enterp (
  accident_id   INT         NOT NULL,
  Enterprise_ID VARCHAR(20) NOT NULL,
  LinkNo        INT         NOT NULL AUTO_INCREMENT,
  PRIMARY KEY (LinkNo), KEY ix_ze_acc (accident_id), KEY ix_ze_ent (Enterprise_ID)
);
CREATE TABLE zlaccident_person (
  accident_id INT         NOT NULL,
  Person_ID   VARCHAR(20) NOT NULL,
  LinkNo      INT         NOT NULL AUTO_INCREMENT,
  PRIMARY KEY (LinkNo), KEY ix_zp_acc (accident_id), KEY ix_zp_person (Person_ID)
);
CREATE TABLE aqaccident_enterp LIKE zlaccident_enterp;
CREATE TABLE aqaccident_person LIKE zlaccident_person;

-- 监理企业项目 (单项进市监理企业) and its 监理组成员.
CREATE TABLE jlqyxmb (
  RecID         INT          NOT NULL AUTO_INCREMENT,
  Enterprise_ID VARCHAR(20)  NOT NULL,
  itm_number    VARCHAR(20)  NULL,
  gcmc          VARCHAR(200) NULL,
  jsdw          VARCHAR(200) NULL,
  gdlxdh        VARCHAR(50)  NULL,
  zjzy          VARCHAR(100) NULL,
  jlgcsid       VARCHAR(20)  NULL,
  jldwfzr       VARCHAR(50)  NULL,
  issue_bz      TINYINT(1)   NOT NULL DEFAULT 0,
  PRIMARY KEY (RecID),
  KEY ix_jlqyxm_ent (Enterprise_ID),
  KEY ix_jlqyxm_itm (itm_number)
);
CREATE TABLE jlzcyb (
  InnerNo         INT          NOT NULL AUTO_INCREMENT,
  RecID           INT          NOT NULL,
  jlgcsid         VARCHAR(20)  NULL,
  jldwfzr         VARCHAR(50)  NULL,
  mana_qualitype  VARCHAR(100) NULL,
  mana_zw         VARCHAR(100) NULL,
  PRIMARY KEY (InnerNo),
  KEY ix_jlzcy_rec (RecID)
);

-- Menu of FuncNav.ascx: FuncParent '00' = folders, FuncParent = folder FuncCode = items (FuncUrl).
CREATE TABLE xpGrid_Functions (
  FuncCode   VARCHAR(20)  NOT NULL,
  FuncName   VARCHAR(100) NULL,
  FuncUrl    VARCHAR(255) NULL,
  FuncParent VARCHAR(20)  NULL,
  PRIMARY KEY (FuncCode),
  KEY ix_func_parent (FuncParent)
);

-- Code tables (read only).
CREATE TABLE d_rylx       (RecID INT NOT NULL, rydh VARCHAR(10) NOT NULL, rymc VARCHAR(50) NOT NULL, PRIMARY KEY (RecID), UNIQUE KEY ux_rylx (rydh));
CREATE TABLE d_qylx       (qydh VARCHAR(10) NOT NULL, qymc VARCHAR(50) NOT NULL, PRIMARY KEY (qydh));
CREATE TABLE d_city       (nodeid VARCHAR(6) NOT NULL, NodeName VARCHAR(50) NOT NULL, parentnode VARCHAR(6) NULL, PRIMARY KEY (nodeid));
CREATE TABLE d_MainSign   (num INT NOT NULL, name VARCHAR(20) NOT NULL, PRIMARY KEY (num));
CREATE TABLE d_TypeId     (type_num INT NOT NULL, type_name VARCHAR(100) NOT NULL, PRIMARY KEY (type_num));
CREATE TABLE d_JlTypeId   (type_num INT NOT NULL, type_name VARCHAR(100) NOT NULL, PRIMARY KEY (type_num));
CREATE TABLE d_Levelid    (level_num INT NOT NULL, level_name VARCHAR(100) NOT NULL, PRIMARY KEY (level_num));
CREATE TABLE d_JlLevelid  (level_num INT NOT NULL, level_name VARCHAR(100) NOT NULL, PRIMARY KEY (level_num));
CREATE TABLE d_ChieMana   (chie_adno INT NOT NULL, chie_admin VARCHAR(100) NOT NULL, PRIMARY KEY (chie_adno));
CREATE TABLE d_TechPost   (techni_num INT NOT NULL, techni_title VARCHAR(50) NOT NULL, PRIMARY KEY (techni_num));
CREATE TABLE d_EntpDuty   (entp_num INT NOT NULL, entp_duty VARCHAR(50) NOT NULL, PRIMARY KEY (entp_num));
CREATE TABLE d_ProjManaGrad (mana_no INT NOT NULL, mana_grade VARCHAR(100) NOT NULL, PRIMARY KEY (mana_no));
CREATE TABLE d_SetupPr    (fenbu_no INT NOT NULL, fenbu_na VARCHAR(100) NOT NULL, PRIMARY KEY (fenbu_no));
CREATE TABLE d_JlryZzlb   (zzlb_no INT NOT NULL, zzlb_name VARCHAR(100) NOT NULL, PRIMARY KEY (zzlb_no));
CREATE TABLE d_JlryZzdj   (zzdj_no INT NOT NULL, zzdj_name VARCHAR(100) NOT NULL, PRIMARY KEY (zzdj_no));
CREATE TABLE d_EmbarkSubj (embark_name VARCHAR(100) NOT NULL, PRIMARY KEY (embark_name));
CREATE TABLE d_qyzslx     (zsmc VARCHAR(100) NOT NULL, PRIMARY KEY (zsmc));
CREATE TABLE d_ryzslx     (zsmc VARCHAR(100) NOT NULL, PRIMARY KEY (zsmc));
CREATE TABLE d_EvalDept   (eval_nam VARCHAR(100) NOT NULL, PRIMARY KEY (eval_nam));
CREATE TABLE d_wfzl       (wfzl VARCHAR(100) NOT NULL, PRIMARY KEY (wfzl));
CREATE TABLE d_CredItem   (cred_type VARCHAR(50) NOT NULL, cred_nam VARCHAR(200) NOT NULL, PRIMARY KEY (cred_type, cred_nam));


-- Items of the DropDownLists filled by field name (SparkFunction2.LoadDropDownListItems(parent, db)).
CREATE TABLE d_DropDownItems (
  RecID     INT          NOT NULL AUTO_INCREMENT PRIMARY KEY,
  FieldName VARCHAR(50)  NOT NULL,
  ItemText  VARCHAR(100) NOT NULL,
  ItemValue VARCHAR(100) NOT NULL,
  KEY (FieldName)
) DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Data needed before first use.
INSERT INTO d_qylx (qydh, qymc) VALUES
 ('FJQY','建筑施工企业'),('SZQY','市政施工企业'),('JLQY','监理企业'),('KCQY','勘察企业'),('SJQY','设计企业'),
 ('ZJZX','造价咨询企业'),('ZBDL','招标代理机构'),('JCJG','检测机构'),('FCQY','房地产企业'),('YLLH','园林绿化企业');
INSERT INTO d_rylx (RecID, rydh, rymc) VALUES
 (1,'XMJL','项目经理'),(2,'ZPJL','自聘项目经理'),(3,'ZCJL','监理从业人员'),(4,'ZCJG','注册结构师'),
 (5,'ZCJZ','注册建筑师'),(6,'ZCZJ','注册造价师'),(7,'DLRY','招标代理专业人员'),(8,'GLRY','管理人员'),(9,'JSRY','技术人员');
INSERT INTO d_city (nodeid, NodeName, parentnode) VALUES
 ('320500','苏州市','320000'),('320581','常熟市','320500'),('320582','张家港市','320500'),
 ('320583','昆山市','320500'),('320585','太仓市','320500');
INSERT INTO d_MainSign (num, name) VALUES (1,'主项'),(2,'增项');
INSERT INTO d_TypeId (type_num, type_name) VALUES
 (1,'房屋建筑工程施工总承包'),(2,'市政公用工程施工总承包'),(3,'建筑装修装饰工程专业承包');
INSERT INTO d_JlTypeId (type_num, type_name) VALUES (1,'房屋建筑工程监理'),(2,'市政公用工程监理');
INSERT INTO d_Levelid (level_num, level_name) VALUES (1,'特级'),(2,'一级'),(3,'二级'),(4,'三级');
INSERT INTO d_JlLevelid (level_num, level_name) VALUES (1,'甲级'),(2,'乙级'),(3,'丙级');
INSERT INTO d_ChieMana (chie_adno, chie_admin) VALUES
 (1,'建设部'),(2,'江苏省建设厅'),(3,'苏州市建设局'),(4,'昆山市建设局');
INSERT INTO d_TechPost (techni_num, techni_title) VALUES (1,'高级工程师'),(2,'工程师'),(3,'助理工程师'),(4,'技术员');
INSERT INTO d_EntpDuty (entp_num, entp_duty) VALUES (1,'法定代表人'),(2,'总经理'),(3,'技术负责人');
INSERT INTO d_ProjManaGrad (mana_no, mana_grade) VALUES (1,'一级'),(2,'二级'),(3,'三级');
INSERT INTO d_SetupPr (fenbu_no, fenbu_na) VALUES (1,'房屋建筑工程'),(2,'市政公用工程');
INSERT INTO d_JlryZzlb (zzlb_no, zzlb_name) VALUES (1,'国家注册监理工程师'),(2,'省注册监理工程师');
INSERT INTO d_JlryZzdj (zzdj_no, zzdj_name) VALUES (1,'总监'),(2,'专业监理工程师'),(3,'监理员');
INSERT INTO d_EmbarkSubj (embark_name) VALUES ('建筑工程'),('市政工程');
INSERT INTO d_qyzslx (zsmc) VALUES ('ISO9001质量管理体系认证'),('安全生产许可证');
INSERT INTO d_ryzslx (zsmc) VALUES ('安全生产考核合格证'),('岗位证书');
INSERT INTO d_EvalDept (eval_nam) VALUES ('昆山市建设局'),('苏州市建设局'),('江苏省建设厅');
INSERT INTO d_wfzl (wfzl) VALUES ('违反建设程序'),('质量安全违规');
INSERT INTO d_CredItem (cred_type, cred_nam) VALUES
 ('优质工程','扬子杯'),('优质工程','琼花杯'),('文明工地','市文明工地');

-- QyType: text = name, value = code. Other fields: text = value.
INSERT INTO d_DropDownItems (FieldName, ItemText, ItemValue) VALUES
 ('QyType','建筑施工企业','FJQY'),('QyType','市政施工企业','SZQY'),('QyType','监理企业','JLQY'),
 ('QyType','勘察企业','KCQY'),('QyType','设计企业','SJQY'),('QyType','造价咨询企业','ZJZX'),
 ('QyType','招标代理机构','ZBDL'),('QyType','检测机构','JCJG'),('QyType','房地产企业','FCQY'),
 ('QyType','园林绿化企业','YLLH'),
 ('QyFl','本地企业','本地企业'),('QyFl','外地常驻企业','外地常驻企业'),('QyFl','单项进市企业','单项进市企业'),
 ('gclb','房屋建筑工程','房屋建筑工程'),('gclb','市政公用工程','市政公用工程'),
 ('gclb','园林绿化工程','园林绿化工程'),('gclb','装饰装修工程','装饰装修工程'),
 ('tzlb','政府投资','政府投资'),('tzlb','国有投资','国有投资'),('tzlb','民营投资','民营投资'),
 ('tzlb','外商投资','外商投资'),
 ('ssxz','玉山镇','玉山镇'),('ssxz','巴城镇','巴城镇'),('ssxz','周市镇','周市镇'),('ssxz','陆家镇','陆家镇'),
 ('ssxz','花桥镇','花桥镇'),('ssxz','张浦镇','张浦镇'),('ssxz','千灯镇','千灯镇'),('ssxz','淀山湖镇','淀山湖镇'),
 ('ssxz','周庄镇','周庄镇'),('ssxz','锦溪镇','锦溪镇'),
 ('zjzy','房屋建筑工程','房屋建筑工程'),('zjzy','市政公用工程','市政公用工程');
INSERT INTO d_DropDownItems (FieldName, ItemText, ItemValue)
 SELECT f.FieldName, d.eval_nam, d.eval_nam
 FROM (SELECT 'djbm' AS FieldName, 1 AS n UNION ALL SELECT 'cfbm', 2 UNION ALL SELECT 'cred_dept', 3) f
 CROSS JOIN d_EvalDept d ORDER BY f.n, d.eval_nam;
INSERT INTO d_DropDownItems (FieldName, ItemText, ItemValue)
 SELECT DISTINCT 'cred_type', cred_type, cred_type FROM d_CredItem ORDER BY cred_type;
INSERT INTO d_DropDownItems (FieldName, ItemText, ItemValue)
 SELECT 'cred_nam', cred_nam, cred_nam FROM d_CredItem ORDER BY cred_type, cred_nam;
INSERT INTO d_DropDownItems (FieldName, ItemText, ItemValue)
 SELECT 'mana_qualitype', zzlb_name, zzlb_name FROM d_JlryZzlb ORDER BY zzlb_no;
INSERT INTO d_DropDownItems (FieldName, ItemText, ItemValue)
 SELECT 'mana_zw', zzdj_name, zzdj_name FROM d_JlryZzdj ORDER BY zzdj_no;

-- Menu folders (FuncParent '00'); FuncUrl of a folder is not read.
INSERT INTO xpGrid_Functions (FuncCode, FuncName, FuncUrl, FuncParent) VALUES
 ('01','企业管理',NULL,'00'),('02','人员管理',NULL,'00'),('03','诚信项目',NULL,'00');

-- ===== Menu items: later issues add rows here =====
-- (FuncCode = folder code + 2 digits, FuncParent = folder code, FuncUrl = page opened in
-- frame mainFrame, relative to the menu page QyAndRy/Page/Left.aspx)
INSERT INTO xpGrid_Functions (FuncCode, FuncName, FuncUrl, FuncParent) VALUES
 ('0101','建筑施工企业','Qyjbqk_List.aspx?QyType=FJQY&OperateType=ADMIN','01'),
 ('0102','市政施工企业','Qyjbqk_List.aspx?QyType=SZQY&OperateType=ADMIN','01'),
 ('0103','监理企业','Qyjbqk_List.aspx?QyType=JLQY&OperateType=ADMIN','01'),
 ('0104','勘察企业','Qyjbqk_List.aspx?QyType=KCQY&OperateType=ADMIN','01'),
 ('0105','设计企业','Qyjbqk_List.aspx?QyType=SJQY&OperateType=ADMIN','01'),
 ('0106','造价咨询企业','Qyjbqk_List.aspx?QyType=ZJZX&OperateType=ADMIN','01'),
 ('0107','招标代理机构','Qyjbqk_List.aspx?QyType=ZBDL&OperateType=ADMIN','01'),
 ('0108','检测机构','Qyjbqk_List.aspx?QyType=JCJG&OperateType=ADMIN','01'),
 ('0109','房地产企业','Qyjbqk_List.aspx?QyType=FCQY&OperateType=ADMIN','01'),
 ('0110','园林绿化企业','Qyjbqk_List.aspx?QyType=YLLH&OperateType=ADMIN','01'),
 ('0201','项目经理','Ryjbqk_List.aspx?RyType=XMJL&OperateType=ADMIN','02'),
 ('0202','自聘项目经理','Ryjbqk_List.aspx?RyType=ZPJL&OperateType=ADMIN','02'),
 ('0203','监理从业人员','Ryjbqk_List.aspx?RyType=ZCJL&OperateType=ADMIN','02'),
 ('0204','注册结构师','Ryjbqk_List.aspx?RyType=ZCJG&OperateType=ADMIN','02'),
 ('0205','注册建筑师','Ryjbqk_List.aspx?RyType=ZCJZ&OperateType=ADMIN','02'),
 ('0206','注册造价师','Ryjbqk_List.aspx?RyType=ZCZJ&OperateType=ADMIN','02'),
 ('0207','招标代理专业人员','Ryjbqk_List.aspx?RyType=DLRY&OperateType=ADMIN','02'),
 ('0208','管理人员','Ryjbqk_List.aspx?RyType=GLRY&OperateType=ADMIN','02'),
 ('0209','技术人员','Ryjbqk_List.aspx?RyType=JSRY&OperateType=ADMIN','02');
INSERT INTO xpGrid_Functions (FuncCode, FuncName, FuncUrl, FuncParent) VALUES
 ('0301','项目查询','../../Cxxm/Page/Cxxm_ListView.aspx','03'),
 ('0302','项目获奖查询','../../Cxxm/Page/Pjpy_ListView.aspx','03'),
 ('0303','项目处罚查询','../../Cxxm/Page/Xzcf_ListView.aspx','03'),
 ('0304','质量事故查询','../../Cxxm/Page/Zlsg_ListView.aspx','03'),
 ('0305','安全事故查询','../../Cxxm/Page/Aqsg_ListView.aspx','03'),
 ('0306','企业获奖查询','../../Cxxm/Page/PjpyQy_ListView.aspx','03'),
 ('0307','企业处罚查询','../../Cxxm/Page/XzcfQy_ListView.aspx','03');
INSERT INTO xpGrid_Functions (FuncCode, FuncName, FuncUrl, FuncParent) VALUES
 ('0231','人员其他情况','Ryqtqk_Detail.aspx?OperateType=ADMIN','02'),
 ('0232','人员信用情况','Ryxyqk_Detail.aspx?OperateType=ADMIN','02'),
 ('0233','人员年检情况','Rynjqk_Detail.aspx?OperateType=ADMIN','02');
INSERT INTO xpGrid_Functions (FuncCode, FuncName, FuncUrl, FuncParent) VALUES
 ('0131','企业年检情况','Qynjqk_Detail.aspx','01'),
 ('0132','企业机械设备','Qyjxsb_Detail.aspx','01'),
 ('0133','企业信用情况','Qyxy_Detail.aspx','01');
INSERT INTO xpGrid_Functions (FuncCode, FuncName, FuncUrl, FuncParent) VALUES
 ('0341','施工许可证查询','../../Cxxm/Page/Sgxkz_ListView.aspx','03');
