/*
 * Fetches one xzcfqkb record, plus names from related tables, for a read-only detail page. The
 * constructor stores the penalty ID and two flags parsed from strings, then opens the connection.
 * GetViewDR must be called before ViewDR is read, because it is what fills the row. The flags
 * choose one of three joins, each padded with empty columns so the row always carries the same
 * extra column names. The connection stays open until Dispose.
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
/// 行政处罚【行政处罚 －详细查看页】－业务逻辑处理类
/// </summary>
	public class Xzcf_DetailViewBLL
	{
#region data

		private string m_loginID;
		private string m_loginName;
		private string m_loginType;

		private string m_penalty_ID;

		/// <summary>
		/// m_isItem takes precedence; m_isRy is checked only when m_isItem is false.
		/// </summary>
		private bool m_isItem;
		private bool m_isRy;

		private string m_connectionString;
		private MQCN.Web.Help.DBOperator m_scic;
		/// <summary>
		/// Null until GetViewDR runs. After that it is never null, because an empty result still
		/// yields a blank row.
		/// </summary>
		private DataRow m_viewDR;
		
		private CxxmUser objCxxmUser;
		
#endregion

#region constructor

		/// <summary>
		/// 构造方法
		/// </summary>
		/// <param name="argLoginName"></param>
		/// <param name="argPenalty_ID"></param>
		/// <param name="argIsItem"></param>
		/// <param name="argIsRy"></param>
		public Xzcf_DetailViewBLL( object argLoginName, string argPenalty_ID, string argIsItem, string argIsRy )
		{
			objCxxmUser = new CxxmUser( argLoginName );

			m_loginType = objCxxmUser.LoginType;
			m_loginID = objCxxmUser.LoginID;
			m_penalty_ID = argPenalty_ID;

			// argIsItem must be numeric. '0' or null gives false, '1' or any other non-zero number
			// gives true, and text such as 'yes' throws FormatException.
			m_isItem = Convert.ToBoolean( Convert.ToInt16( argIsItem ) );

			// Unlike argIsItem, only the exact string '1' counts as true here; '2' or null give
			// false.
			if( argIsRy == "1" )
				m_isRy = true;
			else
				m_isRy = false;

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
		/// 获取整个DataRow
		/// </summary>
		public void GetViewDR()
		{
			string strSql = string.Empty;

			// Each branch returns Enterprise_ID, rybh, ryxm, enterp_nam, gcmc and name, either
			// filled or as ''. The page can therefore read the same names whichever branch ran.
			if( m_isItem )
				strSql  = "SELECT xzcfqkb.*, cxxmjbqkb.gcmc, '' AS Enterprise_ID, '' AS rybh, '' AS ryxm, qyjbqkb.enterp_nam, ryjbqkb.name FROM xzcfqkb, cxxmjbqkb, qyjbqkb, ryjbqkb WHERE cxxmjbqkb.sgdwid = qyjbqkb.Enterprise_ID AND cxxmjbqkb.xmjlid = ryjbqkb.Person_ID AND xzcfqkb.itm_number = cxxmjbqkb.itm_number AND xzcfqkb.penalty_id = '" + EscapeSql( m_penalty_ID ) + "'";
			else 
				if( m_isRy )
					strSql = "SELECT xzcfqkb.*, ryjbqkb.Person_ID AS rybh, ryjbqkb.name AS ryxm, '' AS Enterprise_ID, '' AS enterp_nam, '' AS gcmc, '' AS name FROM xzcfqkb, penalty_person, ryjbqkb WHERE xzcfqkb.penalty_id = penalty_person.penalty_id AND penalty_person.Person_ID = ryjbqkb.Person_ID AND xzcfqkb.penalty_id = '" + EscapeSql( m_penalty_ID ) + "'";
				else
					strSql = "SELECT xzcfqkb.*, qyjbqkb.Enterprise_ID, qyjbqkb.enterp_nam, '' AS rybh, '' AS ryxm, '' AS gcmc, '' AS name FROM xzcfqkb, penalty_enterp, qyjbqkb WHERE xzcfqkb.penalty_id = penalty_enterp.penalty_id AND penalty_enterp.Enterprise_ID = qyjbqkb.Enterprise_ID AND xzcfqkb.penalty_id = '" + EscapeSql( m_penalty_ID ) + "'";

			// The person and enterprise joins go through link tables that can hold several rows
			// per penalty; Xzcf_DetailEditBLL.PostData writes two of each. Only the first returned
			// row is kept.
			DataSet dtsXzcfDetail = m_scic.ExeSqlForDataSet( strSql, "Table" );
			// With no match, NewRow gives a detached row whose columns are all DBNull. Readers
			// must handle DBNull values rather than a null ViewDR.
			if( dtsXzcfDetail.Tables[ "Table" ].Rows.Count > 0 )
				m_viewDR = dtsXzcfDetail.Tables[ "Table" ].Rows[ 0 ];
			else
				m_viewDR = dtsXzcfDetail.Tables[ "Table" ].NewRow();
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
		/// 是否对个人
		/// </summary>
		public bool IsRy
		{
			get
			{
				return m_isRy;
			}
			set
			{
				m_isRy = value;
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
		/// 行政处罚数据源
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
