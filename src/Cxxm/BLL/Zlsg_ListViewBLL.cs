/*
 * Holds the context for a list view of zlsgqkb records. The constructor resolves the logged-in
 * user through CxxmUser, copies its login type and ID, stores the item number, and opens a
 * database connection built from the decoded "ConnSCIC" app setting. GetItemQueryString and
 * LoadDropDownListItems both rely on that open connection and the stored item number, so they must
 * be called before Dispose, which releases the user object and closes the connection.
 */
namespace EntPerson.Cxxm.BLL
{
	using System;
	using System.Configuration;
	using System.Web.UI;
	using MQCN.Web.Help;

	public class Zlsg_ListViewBLL
	{
        private string m_connectionString;
        private bool   m_isItem;
		private string m_itm_Number;
        private string m_loginID;
        private string m_loginName;
        private string m_loginType;
        private DBOperator m_scic;
        private CxxmUser   objCxxmUser;

        /// <summary>
        /// Zlsg_ListViewBLL
        /// </summary>
        /// <param name="argLoginName">登陆名</param>
        /// <param name="argItm_Number">项目编码</param>
		public Zlsg_ListViewBLL(object argLoginName, string argItm_Number)
		{
            m_isItem = false;
            objCxxmUser = new CxxmUser(argLoginName);
            m_loginType = objCxxmUser.LoginType;
            m_loginID = objCxxmUser.LoginID;
            m_itm_Number = argItm_Number;
            // Any value other than the empty string switches on item mode, and that includes null,
            // because null != "" is true.
            if (m_itm_Number != "") 
                m_isItem = true;

            // The setting is decoded before use. The connection opened just below stays open for
            // the object's whole lifetime, until Dispose closes it.
            m_connectionString = SparkFunction2.DecodeConnectionString(ConfigurationSettings.AppSettings["ConnSCIC"]);
            m_scic = DBOperatorFactory.GetDBOperator(m_connectionString);
            m_scic.Open();
        }

        public void Dispose()
        {
            objCxxmUser.Dispose();
            m_scic.Close();
        }

        /// <summary>
        /// 获得项目记录的查询语句
        /// </summary>
        public string GetItemQueryString()
        {
            string QueryString;
            // The empty constant columns give the result gcmc, jsdw, sgdw and xmjl columns even
            // though only zlsgqkb is read. Single quotes are doubled and null is treated as empty,
            // so an item number such as AB'1 becomes the literal 'AB''1'.
            QueryString = "SELECT zlsgqkb.*, '' AS gcmc, '' AS jsdw, '' AS sgdw, '' AS xmjl"
                        + " FROM zlsgqkb WHERE itm_number = '" + (m_itm_Number ?? "").Replace("'", "''") + "'";

            return QueryString;
        }

        /// <summary>
        /// 加载所有下拉列表控件
        /// </summary>
        public void LoadDropDownListItems(Control parentControl)
        {
            // Reuses the connection opened in the constructor, so it fails once Dispose has closed
            // it.
            SparkFunction2.LoadDropDownListItems(parentControl, m_scic);
        }

		#region 属性方法块
        
		/// <summary>
		/// 数据库连接字符串
		/// </summary>
		public string ConnectionString
		{
			get 
			{
				return m_connectionString;
			}

			set 
			{
				m_connectionString = value;
			}
		}

		/// <summary>
		/// 是否是项目模式
		/// </summary>
		public bool IsItem
		{
			get 
			{
				return m_isItem;
			}

			// Lets a caller override the mode the constructor derived from the item number.
			set 
			{
				m_isItem = value;
			}
		}

        /// <summary>
        /// 登录者ID
        /// </summary>
        public string LoginID
        {
            get
            {
                return m_loginID;
            }

            set
            {
                m_loginID = value;
            }
        }

        /// <summary>
        /// 登录者姓名
        /// </summary>
        public string LoginName
        {
            get
            {
                return m_loginName;
            }

            set
            {
                m_loginName = value;
            }
        }

        /// <summary>
        /// 登录者类别 "管理员" "企业用户" "单位用户"
        /// </summary>
        public string LoginType
        {
            get
            {
                return m_loginType;
            }

            set
            {
                m_loginType = value;
            }
        }

		#endregion
	}
}
