/*
 * Backs a list view of xzcfqkb records. It records whether a project number was given, opens the
 * connection, builds the per-project query and fills drop-down lists through SparkFunction2.
 * Callers must call Dispose to close the connection opened in the constructor.
 */
using System;
using System.Web;
using System.Configuration;
using MQCN.Web.Help;
using System.Web.UI;
using System.Web.UI.WebControls;


namespace EntPerson.Cxxm.BLL
{
/// <summary>
/// 建设工程处罚信息【行政处罚 －列表查看页】－业务逻辑处理类
/// </summary>
	public class Xzcf_ListViewBLL
	{
#region data

		private string m_connectionString;
		private MQCN.Web.Help.DBOperator m_scic;

		private string m_LoginID;
		/// <summary>
		/// The constructor does not set this; it stays null until assigned.
		/// </summary>
		private string m_LoginName;

		private string m_loginType;
		private string m_itm_Number;
		/// <summary>
		/// Becomes true in the constructor when argItm_Number is anything other than the empty
		/// string.
		/// </summary>
		private bool m_isItem = false;

		private CxxmUser objCxxmUser;

#endregion

#region constructor

		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="argLoginName"></param>
		/// <param name="argItm_Number"></param>
		public Xzcf_ListViewBLL( object argLoginName, string argItm_Number )
		{
			objCxxmUser = new CxxmUser( argLoginName );

			this.m_loginType = objCxxmUser.LoginType;
			this.m_LoginID = objCxxmUser.LoginID;
			
			m_itm_Number = argItm_Number;
			
			// A null argItm_Number also passes this test. GetItemQueryString then compares
			// itm_number with '', since EscapeSql returns null.
			if(m_itm_Number != "") m_isItem = true;
			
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
		/// 转义SQL字符串中的单引号
		/// </summary>
		/// <param name="argValue"></param>
		/// <returns></returns>
		private static string EscapeSql( string argValue )
		{
			if( argValue == null )
				return null;

			return argValue.Replace( "'", "''" );
		}

		/// <summary>
		/// 获取项目处罚所需的查询SQL
		/// </summary>
		/// <returns></returns>
		public string GetItemQueryString()
		{
			string strSql;

			// The blank gcmc, jsdw, sgdw and xmjl columns give the result those names even though
			// only xzcfqkb is queried. No issue_bz filter is applied.
			strSql = "SELECT xzcfqkb.*, '' AS gcmc, '' AS jsdw, '' AS sgdw, '' AS xmjl FROM xzcfqkb WHERE itm_number = '" + EscapeSql( m_itm_Number ) + "'";

			return strSql;
		}

		/// <summary>
		/// Uses the open m_scic, so it has to run before Dispose.
		/// </summary>
		public void LoadDropDownListItems( Control parentControl )
		{
			SparkFunction2.LoadDropDownListItems( parentControl, m_scic );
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
		/// 是否对工程
		/// </summary>
		public bool IsItem
		{
			get
			{
				return m_isItem;
			}
			set
			{
				m_isItem = value;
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
