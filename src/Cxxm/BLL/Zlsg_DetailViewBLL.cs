/*
 * Fetches one zlsgqkb record, with related names, for a read-only detail page. The constructor
 * stores the accident ID and a flag parsed from a string, then opens the connection. GetViewDR
 * must run before ViewDR is read. The flag picks one of two joins, both padded so the row has the
 * columns gcmc, Enterprise_ID, enterp_nam and name. The connection stays open until Dispose.
 */
using System;
using System.Web;
using System.Data;
using System.Configuration;
using MQCN.Web.Help;
using System.Web.UI;
using System.Web.UI.WebControls;


namespace EntPerson.Cxxm.BLL
{
/// <summary>
/// 质量事故【质量事故 －详细查看页】－业务逻辑处理类
/// </summary>
	public class Zlsg_DetailViewBLL
	{
#region data

		private string m_loginID;
		private string m_loginName;
		private string m_loginType;

		private string m_accident_ID;

		private bool m_isItem;

		private string m_connectionString;
		private MQCN.Web.Help.DBOperator m_scic;
		/// <summary>
		/// Null until GetViewDR runs; after that it always holds a row, possibly a blank one.
		/// </summary>
		private DataRow m_viewDR;
		
		private CxxmUser objCxxmUser;
		
#endregion

#region constructor

		/// <summary>
		/// 构造方法
		/// </summary>
		/// <param name="argLoginName"></param>
		/// <param name="argAccident_ID"></param>
		/// <param name="argIsItem"></param>
		public Zlsg_DetailViewBLL( object argLoginName, string argAccident_ID, string argIsItem )
		{
			objCxxmUser = new CxxmUser( argLoginName );

			m_loginType = objCxxmUser.LoginType;
			m_loginID = objCxxmUser.LoginID;
			m_accident_ID = argAccident_ID;

			// argIsItem has to be numeric. '0' or null gives false, any non-zero number gives
			// true, and non-numeric text throws FormatException.
			m_isItem = Convert.ToBoolean( Convert.ToInt16( argIsItem ) );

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
		/// 获取DataRow
		/// </summary>
		public void GetViewDR()
		{
			string strSql = string.Empty;
			
			// With m_isItem true, the project's sgdwid and xmjlid supply enterp_nam and name, and
			// Enterprise_ID is ''. Otherwise the enterprise comes through zlaccident_enterp, and
			// gcmc and name are ''.
			if( m_isItem )
				strSql  = "SELECT zlsgqkb.*, cxxmjbqkb.gcmc, '' AS Enterprise_ID, qyjbqkb.enterp_nam, ryjbqkb.name FROM zlsgqkb, cxxmjbqkb, qyjbqkb, ryjbqkb WHERE cxxmjbqkb.sgdwid = qyjbqkb.Enterprise_ID AND cxxmjbqkb.xmjlid = ryjbqkb.Person_ID AND zlsgqkb.itm_number = cxxmjbqkb.itm_number AND zlsgqkb.accident_id = '" + EscapeSql( m_accident_ID ) + "'";
			else
				strSql = "SELECT zlsgqkb.*, qyjbqkb.Enterprise_ID, qyjbqkb.enterp_nam, '' AS gcmc, '' AS name FROM zlsgqkb, zlaccident_enterp, qyjbqkb WHERE zlsgqkb.accident_id = zlaccident_enterp.accident_id AND zlaccident_enterp.Enterprise_ID = qyjbqkb.Enterprise_ID AND zlsgqkb.accident_id = '" + EscapeSql( m_accident_ID ) + "'";

			// The enterprise join can return one row per zlaccident_enterp link;
			// Zlsg_DetailEditBLL.PostData writes two. Only the first row is used.
			DataSet dtsZlsgDetail = m_scic.ExeSqlForDataSet( strSql, "Table" );
			// With no match, NewRow gives a detached row of DBNull columns, so ViewDR is never
			// null but its values may be DBNull.
			if( dtsZlsgDetail.Tables[ "Table" ].Rows.Count > 0 )
				m_viewDR = dtsZlsgDetail.Tables[ "Table" ].Rows[ 0 ];
			else
				m_viewDR = dtsZlsgDetail.Tables[ "Table" ].NewRow();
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
		/// 登录人员ID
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
		/// 登录人员姓名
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

		/// <summary>
		/// 质量事故数据源
		/// </summary>
		public DataRow ViewDR
		{
			get
			{
				return m_viewDR;
			}
			set
			{
				m_viewDR = value;
			}
		}
#endregion

	}
}
