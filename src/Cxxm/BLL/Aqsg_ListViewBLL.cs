/*
 * Supports the read-only safety-accident list. The constructor sets item mode when a project code
 * is given, loads the login type and ID, and opens the connection. The page gets the list SQL from
 * GetItemQueryString and its drop-down items from LoadDropDownListItems, then calls Dispose.
 */
using System.Configuration;
using System.Web.UI;
using System.Web.UI.WebControls;
using MQCN.Web.Help;
using SkySword.Web.UI;

namespace EntPerson.Cxxm.BLL {
    /// <summary>
    /// 施工安全事故列表（浏览/审核状态）逻辑层
    /// </summary>
    public class Aqsg_ListViewBLL {
        #region 字段
        /// <summary>
        /// 数据库连接字符串
        /// </summary>
        private string m_connectionString;

        /// <summary>
        /// 浏览模式是项目还是企业
        /// </summary>
        private bool m_isItem;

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
        public Aqsg_ListViewBLL(object argLoginName, string argItm_Number) {
            this.m_isItem = false;
            this.objCxxmUser = new CxxmUser(argLoginName);
            this.m_loginType = this.objCxxmUser.LoginType;
            this.m_loginID = this.objCxxmUser.LoginID;
            this.m_itm_Number = argItm_Number;
            // Only "" turns item mode off. A null project code is not equal to "", so it also
            // counts as item mode.
            if (this.m_itm_Number != "") {
                this.m_isItem = true;
            }
            this.m_connectionString = SparkFunction2.DecodeConnectionString(ConfigurationSettings
                .AppSettings["ConnSCIC"]);
            this.m_scic = DBOperatorFactory.GetDBOperator(this.m_connectionString);
            // The connection stays open until Dispose, and LoadDropDownListItems depends on that.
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

        #region 取得项目查询语句
        /// <summary>
        /// 取得项目查询语句
        /// </summary>
        /// <returns>查询语句</returns>
        public string GetItemQueryString() {
            // The four extra columns are always empty strings here, so anything bound to gcmc,
            // jsdw, sgdw or xmjl shows blank.
            return "SELECT aqsgqkb.*, '' AS gcmc, '' AS jsdw, '' AS sgdw, '' AS xmjl FROM aqsgqkb " +
                "WHERE itm_number = '" + SqlText.Escape(this.m_itm_Number) + "'";
        }
        #endregion

        #region 从数据库加载下拉控件的列表项
        /// <summary>
        /// 从数据库加载下拉控件的列表项
        /// </summary>
        /// <param name="parentControl">父级控件</param>
        public void LoadDropDownListItems(Control parentControl) {
            // Drop-down items are loaded through the connection opened in the constructor.
            SparkFunction2.LoadDropDownListItems(parentControl, this.m_scic);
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
        #endregion
    }
}
