/*
 * Supports the editable safety-accident list of one project. It builds the list query, deletes an
 * accident together with its link rows, and writes the review flags back from the grid. The
 * constructor opens the connection and loads the user's "AQSG" rights into UserRights for the page
 * to read. Dispose closes the connection.
 */
using System;
using System.Configuration;
using System.Web.UI;
using MQCN.Web.Help;
using SkySword.Web.UI;
using System.Web.UI.WebControls;

namespace EntPerson.Cxxm.BLL {
    /// <summary>
    /// 施工安全事故列表（编辑状态）逻辑层
    /// </summary>
    public class Aqsg_ListEditBLL {
        #region 字段
        /// <summary>
        /// 数据库连接字符串
        /// </summary>
        private string m_connectionString;

        /// <summary>
        /// 编码
        /// </summary>
        private string m_itm_Number;

        /// <summary>
        /// 登录类型
        /// </summary>
        private string m_loginType;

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
        /// <param name="argItm_Number">项目编码</param>
        public Aqsg_ListEditBLL(object argLoginName, string argItm_Number) {
            this.objCxxmUser = new CxxmUser(argLoginName);
            this.m_loginType = this.objCxxmUser.LoginType;
            this.m_connectionString = SparkFunction2.DecodeConnectionString(ConfigurationSettings
                .AppSettings["ConnSCIC"]);
            this.m_scic = DBOperatorFactory.GetDBOperator(this.m_connectionString);
            this.m_scic.Open();
            this.m_itm_Number = argItm_Number;
            // The rights array is taken from CxxmUser with the key "AQSG". Nothing in this class
            // reads it apart from the UserRights property.
            this.userRights = this.objCxxmUser.GetUserRights("AQSG");
        }
        #endregion

        #region 根据安全事故编号删除安全事故方法
        /// <summary>
        /// 根据安全事故编号删除安全事故
        /// </summary>
        /// <param name="argAccident_ID">安全事故编号</param>
        public void DeleteAccidentByAccident_ID(string argAccident_ID) {
            string zSql;
            string zAccident_ID = SqlText.Escape(argAccident_ID);
            // One batch of three statements, separated by semicolons, removes the accident row and
            // its enterprise and person links. These are the same three tables that
            // Aqsg_DetailEditBLL.PostData fills.
            zSql = "DELETE FROM aqsgqkb WHERE accident_id = '" + zAccident_ID + "'" +
                ";DELETE FROM aqaccident_enterp WHERE accident_id = '" + zAccident_ID + "'" +
                ";DELETE FROM aqaccident_person WHERE accident_id = '" + zAccident_ID + "'";
            this.m_scic.ExeSql(zSql);
        }
        #endregion

        #region 释放资源方法
        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose() {
            this.m_scic.Close();
            this.objCxxmUser.Dispose();
        }
        #endregion

        #region 取得查询语句
        /// <summary>
        /// 取得查询语句
        /// </summary>
        /// <returns>查询语句</returns>
        public string GetQueryString() {
            // Returns only the SQL text. The caller runs the query.
            return "SELECT * FROM aqsgqkb WHERE itm_number = '" + SqlText.Escape(this.m_itm_Number) + "'";
        }
        #endregion

        #region 提交审核结果方法
        /// <summary>
        /// 提交审核结果
        /// </summary>
        /// <param name="argPDGrd">列表控件</param>
        public void PostVerifyResult(PowerDataGrid argPDGrd) {
            // Every grid row is written, whether its check boxes changed or not.
            for (int i = 0; i < argPDGrd.Items.Count; i++) {
                // The check boxes are found by control ID. If a row lacks ChB_Verify, reading
                // Checked throws NullReferenceException.
                CheckBox zChB_Verify = (CheckBox)argPDGrd.Items[i].FindControl("ChB_Verify");
                CheckBox zChB_Sfgs = (CheckBox)argPDGrd.Items[i].FindControl("ChB_Sfgs");
                // Convert.ToInt32 turns a bool into 1 or 0.
                int zVerify_Result = Convert.ToInt32(zChB_Verify.Checked);
                string zSql = "UPDATE aqsgqkb SET issue_bz = " + zVerify_Result.ToString() + ", sfgs_bz = ";
                // The publish flag is kept only for reviewed rows. For example, review unchecked
                // with publish checked writes issue_bz = 0 and sfgs_bz = 0.
                if (zChB_Verify.Checked) {
                    int zSfgs_Result = Convert.ToInt32(zChB_Sfgs.Checked);
                    zSql += zSfgs_Result.ToString();
                } else
                    zSql += "0";
                // The accident ID is taken from the text of the row's first cell, so the grid's
                // first column must show accident_id.
                zSql += " WHERE accident_id = '" + SqlText.Escape(argPDGrd.Items[i].Cells[0].Text) + "'";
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
        /// 编码
        /// </summary>
        public string Itm_Number {
            get { return this.m_itm_Number; }
            set { this.m_itm_Number = value; }
        }

        /// <summary>
        /// 登录类型
        /// </summary>
        public string LoginType {
            get { return this.m_loginType; }
            set { this.m_loginType = value; }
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
