/*
 * Supports the project list: it builds the filtered query, sums project figures, deletes projects
 * with their dependent records and stores review flags. GetQueryString narrows the list by login
 * type and page type and adds the page's search clause. GetXmSum wraps that same query, so the
 * totals match the list. DeleteCxxmByItm_Number removes awards, penalties, quality accidents and
 * safety accidents before the project and its htglqkb row. The constructor opens the connection
 * and loads the "XMDJ" rights, and Dispose closes the connection.
 */
using System;
using System.Configuration;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using MQCN.Web.Help;
using SkySword.Web.UI;

namespace EntPerson.Cxxm.BLL {
    /// <summary>
    /// 建设项目列表（编辑状态）逻辑层
    /// </summary>
    public class Cxxm_ListEditBLL {
        #region 字段
        /// <summary>
        /// 数据库连接字符串
        /// </summary>
        private string m_connectionString;

        /// <summary>
        /// 登录ID
        /// </summary>
        private string m_loginID;

        /// <summary>
        /// 登录用户名
        /// </summary>
        private string m_loginName;

        /// <summary>
        /// 登录类型
        /// </summary>
        private string m_loginType;

        /// <summary>
        /// 主页类型
        /// </summary>
        private string m_pageType;

        /// <summary>
        /// 建设局数据库
        /// </summary>
        private DBOperator m_scic;

        /// <summary>
        /// 建设项目公共类对象
        /// </summary>
        private CxxmUser objCxxmUser;

        /// <summary>
        /// 用户权限
        /// </summary>
        private bool[] userRights;
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="argLoginName">包含登录各项信息的类对象</param>
        /// <param name="argPageType">主页类型</param>
        public Cxxm_ListEditBLL(object argLoginName, string argPageType) {
            this.objCxxmUser = new CxxmUser(argLoginName);
            this.m_loginType = this.objCxxmUser.LoginType;
            this.m_loginID = this.objCxxmUser.LoginID;
            this.m_pageType = argPageType;
            this.m_connectionString = SparkFunction2.DecodeConnectionString(
                ConfigurationSettings.AppSettings["ConnSCIC"]);
            this.m_scic = DBOperatorFactory.GetDBOperator(this.m_connectionString);
            this.m_scic.Open();
            // The rights array is taken from CxxmUser with the key "XMDJ". Nothing in this class
            // reads it apart from the UserRights property.
            this.userRights = this.objCxxmUser.GetUserRights("XMDJ");
        }
        #endregion

        #region 根据项目编码删除项目方法
        /// <summary>
        /// 根据项目编码删除项目
        /// </summary>
        /// <param name="argItm_Number">项目编码</param>
        public void DeleteCxxmByItm_Number(string argItm_Number) {
            string zSql;
            string zPrize_ID, zAccident_ID, zPenalty_ID;
            // The project code is escaped once and used in every query below.
            string zItm_Number = SqlText.Escape(argItm_Number);
            // 若该项目有奖惩记录，则先删除这些记录
            zSql = "SELECT prize_id FROM pjpyqkb WHERE itm_number = '" + zItm_Number + "'";
            // One DataSet collects all the ID lists. The later queries add the tables Xzcf, Zlsg
            // and Aqsg to it with AddTableToDataSet.
            DataSet zDataSet = this.m_scic.ExeSqlForDataSet(zSql, "Pjpy");
            for (int i = 0; i < zDataSet.Tables["Pjpy"].Rows.Count; i++) {
                // IDs read back from the database are put into the DELETE statements without
                // Escape.
                zPrize_ID = zDataSet.Tables["Pjpy"].Rows[i]["prize_id"].ToString();
                // Each award gets one batch that removes its row and its enterprise and person
                // links.
                zSql = "DELETE FROM pjpyqkb WHERE prize_id = '" + zPrize_ID + "'" +
                    ";DELETE FROM prize_enterp WHERE prize_id = '" + zPrize_ID + "'" +
                    ";DELETE FROM prize_person WHERE prize_id = '" + zPrize_ID + "'";
                this.m_scic.ExeSql(zSql);
            }
            // 若有行政处罚，则也删除这些记录
            zSql = "SELECT penalty_id FROM xzcfqkb WHERE itm_number = '" + zItm_Number + "'";
            this.m_scic.AddTableToDataSet(zSql, "Xzcf", zDataSet);
            for (int i = 0; i < zDataSet.Tables["Xzcf"].Rows.Count; i++) {
                zPenalty_ID = zDataSet.Tables["Xzcf"].Rows[i]["penalty_id"].ToString();
                // Each penalty is removed together with its enterprise and person links.
                zSql = "DELETE FROM xzcfqkb WHERE penalty_id = '" + zPenalty_ID + "'" +
                    ";DELETE FROM penalty_enterp WHERE penalty_id = '" + zPenalty_ID + "'" +
                    ";DELETE FROM penalty_person WHERE penalty_id = '" + zPenalty_ID + "'";
                this.m_scic.ExeSql(zSql);
            }
            // 若有重大事故，则也删除这些记录
            zSql = "SELECT accident_id FROM zlsgqkb WHERE itm_number = '" + zItm_Number + "'";
            this.m_scic.AddTableToDataSet(zSql, "Zlsg", zDataSet);
            for (int i = 0; i < zDataSet.Tables["Zlsg"].Rows.Count; i++) {
                zAccident_ID = zDataSet.Tables["Zlsg"].Rows[i]["accident_id"].ToString();
                // Quality accidents are removed from zlsgqkb and its two link tables.
                zSql = "DELETE FROM zlsgqkb WHERE accident_id = '" + zAccident_ID + "'" +
                    ";DELETE FROM zlaccident_enterp WHERE accident_id = '" + zAccident_ID + "'" +
                    ";DELETE FROM zlaccident_person WHERE accident_id = '" + zAccident_ID + "'";
                this.m_scic.ExeSql(zSql);
            }
            // 若有施工安全事故，则也删除这些记录
            zSql = "SELECT accident_id FROM aqsgqkb WHERE itm_number = '" + zItm_Number + "'";
            this.m_scic.AddTableToDataSet(zSql, "Aqsg", zDataSet);
            for (int i = 0; i < zDataSet.Tables["Aqsg"].Rows.Count; i++) {
                zAccident_ID = zDataSet.Tables["Aqsg"].Rows[i]["accident_id"].ToString();
                // These are the same three tables that
                // Aqsg_ListEditBLL.DeleteAccidentByAccident_ID clears for one accident.
                zSql = "DELETE FROM aqsgqkb WHERE accident_id = '" + zAccident_ID + "'" +
                    ";DELETE FROM aqaccident_enterp WHERE accident_id = '" + zAccident_ID + "'" +
                    ";DELETE FROM aqaccident_person WHERE accident_id = '" + zAccident_ID + "'";
                this.m_scic.ExeSql(zSql);
            }
            
            // The project and its htglqkb row are deleted last, after all dependent records. Each
            // ExeSql runs on its own, so a failure part way leaves the earlier deletes done.
            zSql = "DELETE FROM cxxmjbqkb WHERE itm_number = '" + zItm_Number + "'" +
                ";DELETE FROM htglqkb WHERE itm_number = '" + zItm_Number + "'";
            this.m_scic.ExeSql(zSql);
        }
        #endregion

        #region 释放资源方法
        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose() {
            this.objCxxmUser.Dispose();
            this.m_scic.Close();
        }
        #endregion

        #region 取得查询语句
        /// <summary>
        /// 取得查询语句
        /// </summary>
        /// <param name="parentControl">父级控件</param>
        /// <returns>查询语句</returns>
        public string GetQueryString(Control parentControl) {
            string zSql = string.Empty;
            // Company users see only projects whose construction company (sgdwid) belongs to their
            // login. m_loginID is added without quotes, as a bare value.
            if (this.m_loginType == "企业用户")
                zSql = "SELECT cxxmjbqkb.* FROM cxxmjbqkb, qyjbqkb " +
                    "WHERE cxxmjbqkb.sgdwid = qyjbqkb.Enterprise_ID AND qyjbqkb.LoginID = " +
                    this.m_loginID;
            else
                zSql = "SELECT * FROM cxxmjbqkb WHERE 1 = 1";
            // Any page type other than "XMDJ" lists only reviewed projects. The column is written
            // as cxxmjbqkb.issue_bz so the name is unambiguous in the company join.
            if( this.m_pageType != "XMDJ" )
                zSql += " AND cxxmjbqkb.issue_bz = 1";
            // Whatever GetSearchClause returns is added after the login and review conditions.
            return zSql + SparkFunction2.GetSearchClause(parentControl);
        }
        #endregion

        #region 取得项目总数、总建筑面积、总造价、自用面积、总装饰面积方法
        /// <summary>
        /// 取得项目总数、总建筑面积、总造价、自用面积、总装饰面积方法
        /// </summary>
        /// <param name="parentCtrl">父级控件</param>
        /// <returns>项目总数、总建筑面积、总造价、自用面积、总装饰面积方法</returns>
        public string[] GetXmSum(Control parentCtrl) {
            // The list query becomes the subquery Xm. Both branches select every cxxmjbqkb column,
            // so jzmj, zj, symj and zzmj exist in either case.
            string zSql = "SELECT COUNT(*), SUM(jzmj), SUM(zj), SUM(symj), SUM(zzmj) FROM (" + this.GetQueryString(parentCtrl) + ") Xm";
            DataSet zDataSet = this.m_scic.ExeSqlForDataSet(zSql, "Table");
            string[] zSum = new string[5];
            // SUM over no rows gives NULL, and DBNull.ToString() is "". An empty list therefore
            // gives { "0", "", "", "", "" }.
            for (int i = 0; i < 5; i++)
                zSum[i] = zDataSet.Tables[0].Rows[0][i].ToString();
            return zSum;
        }
        #endregion

        #region 从数据库加载下拉控件的列表项方法
        /// <summary>
        /// 从数据库加载下拉控件的列表项
        /// </summary>
        /// <param name="parentControl">父级控件</param>
        public void LoadDropDownListItems(Control parentControl) {
            SparkFunction2.LoadDropDownListItems(parentControl, this.m_scic);
        }
        #endregion

        #region 提交审核结果方法
        /// <summary>
        /// 提交审核结果
        /// </summary>
        /// <param name="argPDGrd">列表控件</param>
        public void PostVerifyResult(PowerDataGrid argPDGrd) {
            // Every grid row is written. issue_bz becomes 1 or 0 from ChB_Verify, and the project
            // code comes from the text of the row's first cell.
            for (int i = 0; i < argPDGrd.Items.Count; i++) {
                CheckBox zChB_Verify = (CheckBox)argPDGrd.Items[i].FindControl("ChB_Verify");
                string zSql = "UPDATE cxxmjbqkb SET issue_bz = ";
                int zVerify_Result = Convert.ToInt32(zChB_Verify.Checked);
                zSql += zVerify_Result.ToString() + " WHERE itm_number = '" 
                    + SqlText.Escape(argPDGrd.Items[i].Cells[0].Text) + "'";
                // Each row is a separate UPDATE. If one fails, the rows before it stay updated.
                this.m_scic.ExeSql(zSql);
            }
        }
        #endregion

        #region 属性
        /// <summary>
        /// 数据库连接字符串
        /// </summary>
        public string ConnectionString {
            get { return this.m_connectionString; }
            set { this.m_connectionString = value; }
        }

        /// <summary>
        /// 登录ID
        /// </summary>
        public string LoginID {
            get { return this.m_loginID; }
            set { this.m_loginID = value; }
        }

        /// <summary>
        /// 登录用户名
        /// </summary>
        public string LoginName {
            get { return this.m_loginName; }
            set { this.m_loginName = value; }
        }

        /// <summary>
        /// 登录类型
        /// </summary>
        public string LoginType {
            get { return this.m_loginType; }
            set { this.m_loginType = value; }
        }

        /// <summary>
        /// 主页类型
        /// </summary>
        public string PageType {
            get { return this.m_pageType; }
            set { this.m_pageType = value; }
        }
        /// <summary>
        /// 用户权限
        /// </summary>
        public bool[] UserRights {
            get { return this.userRights; }
            set { this.userRights = value; }
        }
        #endregion
    }
}
