/*
 * Reads one construction project for display. The constructor opens the connection and keeps the
 * project code. GetViewDR loads the project row into ViewDR, GetRecID finds the linked archive
 * record and GetQyfl looks up a company's classification. Dispose closes the connection.
 */
using System.Configuration;
using System.Data;
using MQCN.Web.Help;

namespace EntPerson.Cxxm.BLL {
    /// <summary>
    /// 建设项目详细信息（浏览/审核状态）逻辑层
    /// </summary>
    public class Cxxm_DetailViewBLL {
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
        /// <param name="argItm_Number">项目编码</param>
        public Cxxm_DetailViewBLL(object argLoginName, string argItm_Number) {
            this.objCxxmUser = new CxxmUser(argLoginName);
            this.m_loginType = this.objCxxmUser.LoginType;
            this.m_loginID = this.objCxxmUser.LoginID;
            this.m_itm_Number = argItm_Number;
            this.m_connectionString = SparkFunction2.DecodeConnectionString(ConfigurationSettings.AppSettings["ConnSCIC"]);
            this.m_scic = DBOperatorFactory.GetDBOperator(this.m_connectionString);
            // The connection stays open until Dispose, and every lookup here depends on that.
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

        #region 取得企业分类方法
        /// <summary>
        /// 取得企业分类方法
        /// </summary>
        /// <param name="argEnterprise_ID">企业ID</param>
        /// <returns>企业分类方法</returns>
        public string GetQyfl(string argEnterprise_ID) {
            string zSql = "SELECT Qyfl FROM qyjbqkb WHERE Enterprise_ID = '" + SqlText.Escape(argEnterprise_ID) + "'";
            return this.m_scic.ExeSqlForString(zSql);
        }
        #endregion

        #region 取得档案库记录ID
        /// <summary>
        /// 取得档案库记录ID
        /// </summary>
        public string GetRecID() {
            // Returns the RecID of the jlqyxmb row that Cxxm_DetailEditBLL.PostData linked to this
            // project code.
            string zSql = "SELECT RecID FROM jlqyxmb WHERE itm_number = '" + SqlText.Escape(this.m_itm_Number) + "'";
            return this.m_scic.ExeSqlForString(zSql);                        
        }
        #endregion

        #region 取得当前行的数据行
        /// <summary>
        /// 取得当前行的数据行
        /// </summary>
        public void GetViewDR() {
            string zSql = "SELECT * FROM cxxmjbqkb WHERE itm_number = '" + SqlText.Escape(this.m_itm_Number) + "'";
            DataTable zTable = this.m_scic.ExeSqlForDataSet(zSql, "Table").Tables["Table"];
            // When nothing matches, a blank row is added to the table. Rows[0] then always exists,
            // and ViewDR is an attached row with every column DBNull.
            if (zTable.Rows.Count == 0)
                zTable.Rows.Add(zTable.NewRow());
            this.m_viewDR = zTable.Rows[0];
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
