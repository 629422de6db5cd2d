/*
 * Backs a list page. It resolves the logged-in user through CxxmUser, opens a DBOperator on the
 * decoded ConnSCIC connection string, and lends that open connection to SparkFunction2 to fill
 * drop-down lists. The connection stays open from construction until Dispose, so
 * LoadDropDownListItems has to be called in between.
 */
using System.Web;
using System.Configuration;
using MQCN.Web.Help;
using System.Web.UI;
using System.Web.UI.WebControls;


namespace EntPerson.Cxxm.BLL
{
/// <summary>
/// 企业处罚【行政处罚 －列表查看页】－业务逻辑处理类
/// </summary>	
	public class XzcfQy_ListViewBLL
	{
#region data

		private string m_connectionString;
		private MQCN.Web.Help.DBOperator m_scic;

		private string m_LoginID;
		/// <summary>
		/// The constructor does not set this; it is null until assigned through the property.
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
		public XzcfQy_ListViewBLL( object argLoginName  )
		{
			objCxxmUser = new CxxmUser( argLoginName );

			this.m_loginType = objCxxmUser.LoginType;
			this.m_LoginID = objCxxmUser.LoginID;
						
			m_connectionString = MQCN.Web.Help.SparkFunction2.DecodeConnectionString( ConfigurationSettings.AppSettings[ "ConnSCIC" ] );
			m_scic = MQCN.Web.Help.DBOperatorFactory.GetDBOperator( m_connectionString );
			// The connection opened here is the one LoadDropDownListItems uses, and only Dispose
			// closes it.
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
		/// Passes the open m_scic to SparkFunction2, which fills the drop-down lists found under
		/// parentControl. It therefore has to run before Dispose closes the connection.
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
