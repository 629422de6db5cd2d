/*
 * Reads one safety accident for display, joined with data about either its project or its company.
 * The constructor opens the connection and turns argIsItem into the mode flag. GetViewDR runs the
 * matching query and keeps one row in ViewDR, and Dispose closes the connection. Both queries
 * return the same extra column names (gcmc, Enterprise_ID, enterp_nam, name) and fill the unused
 * ones with '', so the page can bind the same fields in either mode.
 */
using System;
using System.Configuration;
using System.Data;
using MQCN.Web.Help;

namespace EntPerson.Cxxm.BLL {
    /// <summary>
    /// 建筑施工安全事故详细信息（浏览/审核状态）逻辑层
    /// </summary>
    public class Aqsg_DetailViewBLL {
        #region 字段
        /// <summary>
        /// 安全事故编号
        /// </summary>
        private string m_accident_ID;

        /// <summary>
        /// 数据库连接字符串
        /// </summary>
        private string m_connectionString;

        /// <summary>
        /// 浏览模式是项目还是企业
        /// </summary>
        private bool m_isItem;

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
        /// 建设局数据库
        /// </summary>
        private DBOperator m_scic;

        /// <summary>
        /// 当前行的数据行
        /// </summary>
        private DataRow m_viewDR;

        /// <summary>
        /// 建设项目公共类对象
        /// </summary>
        private CxxmUser objCxxmUser;
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="argLoginName">包含登录各项信息的类对象</param>
        /// <param name="argAccident_ID">建筑质量安全事故编号</param>
        /// <param name="argIsItem">是否项目相关</param>
        public Aqsg_DetailViewBLL(object argLoginName, string argAccident_ID, string argIsItem) {
            this.objCxxmUser = new CxxmUser(argLoginName);
            this.m_loginType = this.objCxxmUser.LoginType;
            this.m_loginID = this.objCxxmUser.LoginID;
            this.m_accident_ID = argAccident_ID;
            // argIsItem is parsed as a 16-bit integer and then turned into a bool. "0" or null
            // gives false, "1" or any other non-zero number gives true, and text that is not
            // numeric throws FormatException.
            this.m_isItem = Convert.ToBoolean(Convert.ToInt16(argIsItem));
            this.m_connectionString = SparkFunction2.DecodeConnectionString(ConfigurationSettings
                .AppSettings["ConnSCIC"]);
            this.m_scic = DBOperatorFactory.GetDBOperator(this.m_connectionString);
            // The connection stays open until Dispose, and GetViewDR depends on that.
            this.m_scic.Open();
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

        #region 取得当前行的数据行
        /// <summary>
        /// 取得当前行的数据行
        /// </summary>
        public void GetViewDR() {
            // These are inner joins. In project mode the accident row appears only if its project,
            // the project's construction company and its project manager all exist.
            string zSql = string.Empty;
            if (this.m_isItem)
                // 按项目查看，需增加4个字段：
                // 工程名称：gcmc
                // 企业编码、单位名称：Enterprise_ID、enterp_nam
                // 项目经理：name
                zSql = "SELECT aqsgqkb.*, cxxmjbqkb.gcmc, '' AS Enterprise_ID, qyjbqkb.enterp_nam, " +
                    "ryjbqkb.name " +
                    "FROM aqsgqkb, cxxmjbqkb, qyjbqkb, ryjbqkb " +
                    "WHERE cxxmjbqkb.sgdwid = qyjbqkb.Enterprise_ID AND cxxmjbqkb.xmjlid = ryjbqkb.Person_ID " +
                    "AND aqsgqkb.itm_number = cxxmjbqkb.itm_number " +
                    "AND aqsgqkb.accident_id = '" + SqlText.Escape(this.m_accident_ID) + "'";
            else
                // 按企业查看，需增加4个字段：
                // 企业编码、企业名称：Enterprise_ID、enterp_nam
                // 工程名称：gcmc
                // 项目经理：name
                zSql = "SELECT aqsgqkb.*, qyjbqkb.Enterprise_ID, qyjbqkb.enterp_nam, '' AS gcmc, '' AS name " +
                    "FROM aqsgqkb, aqaccident_enterp, qyjbqkb " +
                    "WHERE aqsgqkb.accident_id = aqaccident_enterp.accident_id AND " +
                    "aqaccident_enterp.Enterprise_ID = qyjbqkb.Enterprise_ID " +
                    "AND aqsgqkb.accident_id = '" + SqlText.Escape(this.m_accident_ID) + "'";
            // In company mode there is one result row per linked enterprise, and
            // Aqsg_DetailEditBLL.PostData creates two per accident. Only the first row is kept, so
            // the company shown depends on the row order the database returns.
            DataSet zDataSet = this.m_scic.ExeSqlForDataSet(zSql, "Table");
            // When nothing matches, NewRow gives a detached row whose columns are all DBNull. The
            // page then shows blanks instead of getting a null row.
            if (zDataSet.Tables["Table"].Rows.Count > 0)
                this.m_viewDR = zDataSet.Tables["Table"].Rows[0];
            else
                this.m_viewDR = zDataSet.Tables["Table"].NewRow();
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
        /// 浏览模式是项目还是企业
        /// </summary>
        public bool IsItem {
            get { return this.m_isItem; }
            set { this.m_isItem = value; }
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
        /// 当前行的数据行
        /// </summary>
        public DataRow ViewDR {
            // ViewDR is null until GetViewDR has been called.
            get { return this.m_viewDR; }
            set { this.m_viewDR = value; }
        }
        #endregion
    }
}
