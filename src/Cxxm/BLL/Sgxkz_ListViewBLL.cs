/*
 * Builds the SQL for a list of cxxmjbqkb records joined to htglqkb, and keeps the logged-in user's
 * ID and type for the page. The constructor resolves the user through CxxmUser, decodes the
 * ConnSCIC setting and opens a DBOperator on it. That connection stays open until Dispose closes
 * it. GetQueryString does not touch the database; it only returns text for the caller to run.
 */
using System.Web;
using System.Configuration;
using MQCN.Web.Help;
using System.Web.UI;
using System.Web.UI.WebControls;
using SkySword.Web.UI;


namespace EntPerson.Cxxm.BLL
{
/// <summary>
/// 施工许可证【施工许可证 －列表查看页】－业务逻辑处理类
/// </summary>
	public class Sgxkz_ListViewBLL
	{
		#region data

		/// <summary>
		/// Decoded from the ConnSCIC app setting. Assigning ConnectionString later changes only
		/// this text, not m_scic, which was built from the value given at construction.
		/// </summary>
		private string m_connectionString;
		private MQCN.Web.Help.DBOperator m_scic;

		private string m_LoginID;
		/// <summary>
		/// The constructor does not fill this, so it stays null until the LoginName setter is used.
		/// </summary>
		private string m_LoginName;

		private string m_loginType;		
		private CxxmUser objCxxmUser;

#endregion

		#region constructor

		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="argLoginName"></param>
		public Sgxkz_ListViewBLL( object argLoginName  )
		{
			objCxxmUser = new CxxmUser( argLoginName );

			this.m_loginType = objCxxmUser.LoginType;
			this.m_LoginID = objCxxmUser.LoginID;
			
			m_connectionString = MQCN.Web.Help.SparkFunction2.DecodeConnectionString( ConfigurationSettings.AppSettings[ "ConnSCIC" ] );
			m_scic = MQCN.Web.Help.DBOperatorFactory.GetDBOperator( m_connectionString );
			m_scic.Open();
		}

#endregion

		#region method

		/// <summary>
		/// 消除
		/// </summary>
		public void Dispose()
		{
			objCxxmUser.Dispose();
			m_scic.Close();
		}

        /// <summary>
        /// 获取查询条件
        /// </summary>
        /// <param name="parentControl"></param>
        /// <param name="argXmzt"></param>
        /// <returns></returns>
        public string GetQueryString(Control parentControl, string argXmzt)
        {
            string strSql;

            // A row is listed only if it has a matching htglqkb row by itm_number. xmzt is worked
            // out per row: '在建' when sjjgrq is NULL, '竣工' otherwise.
            strSql = "SELECT cxxmjbqkb.*, CASE WHEN sjjgrq IS NULL THEN '在建' ELSE '竣工' END AS xmzt FROM cxxmjbqkb, htglqkb WHERE cxxmjbqkb.itm_number = htglqkb.itm_number";
            strSql += " AND cxxmjbqkb.issue_bz = 1";

            // Any other argXmzt, including empty or null, adds no status filter, so both kinds are
            // listed. For example, '竣工' appends AND sjjgrq IS NOT NULL.
            if (argXmzt == "在建")
                strSql += " AND sjjgrq IS NULL";
            else if (argXmzt == "竣工")
                strSql += " AND sjjgrq IS NOT NULL";

            // 添加查询条件并添加排序
            strSql += SparkFunction2.GetSearchClause( parentControl ) + " ORDER BY sgxkzbh DESC";

            // The GetSearchClause text sits between the status filter and ORDER BY, so it has to
            // continue the WHERE condition. Rows come back with the highest sgxkzbh first.
            return strSql;
        }

#endregion

		#region property

		/// <summary>
		/// 连接字符串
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
		/// 登录人员账号
		/// </summary>
		public string LoginID
		{
			get
			{
				return m_LoginID;
			}
			set
			{
				m_LoginID = value;
			}
		}

		/// <summary>
		/// 登录人员姓名
		/// </summary>
		public string LoginName
		{
			get
			{
				return m_LoginName;
			}
			set
			{
				m_LoginName = value;
			}
		}

		/// <summary>
		///		登录人员所属单位类型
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
