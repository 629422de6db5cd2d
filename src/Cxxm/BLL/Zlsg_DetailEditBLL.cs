/*
 * Loads, validates and saves one zlsgqkb record for a given itm_number. The constructor opens the
 * connection, reads gcmc for the project, and uses the accident ID to choose between editing and
 * inserting. On insert, PostData assigns the next numeric accident_id. It also adds two
 * zlaccident_enterp rows and two zlaccident_person rows taken from the project's sgdwid, jldwid,
 * xmjlid and jlgcsid. On edit, only the zlsgqkb row is rewritten from the page controls. Dispose
 * closes the connection.
 */
using System;
using System.Web;
using System.Data;
using System.Configuration;
using MQCN.Web.Help;
using System.Web.UI;


namespace EntPerson.Cxxm.BLL
{
	/// <summary>
	/// 质量事故【质量事故 －详细编辑页】－业务逻辑处理类
	/// </summary>
	public class Zlsg_DetailEditBLL
	{
#region data

		private string m_gcmc;
		private string m_itm_Number;
		private string m_accident_ID;

		/// <summary>
		/// False makes PostData insert; true makes it overwrite the row whose accident_id is
		/// m_accident_ID.
		/// </summary>
		private bool m_isEditState;

		private string m_loginType;

		private string m_connectionString;
		private MQCN.Web.Help.DBOperator m_scic;
		private CxxmUser objCxxmUser;
		
#endregion

#region constructor

		/// <summary>
		/// 构造方法
		/// </summary>
		/// <param name="argLoginName"></param>
		/// <param name="argItm_Number"></param>
		/// <param name="argAccident_ID"></param>
		public Zlsg_DetailEditBLL( object argLoginName, string argItm_Number, string argAccident_ID )
		{
			m_isEditState = false;

			objCxxmUser = new CxxmUser( argLoginName );
			m_loginType = objCxxmUser.LoginType;
			
			m_connectionString = MQCN.Web.Help.SparkFunction2.DecodeConnectionString( ConfigurationSettings.AppSettings[ "ConnSCIC" ] );
			m_scic = MQCN.Web.Help.DBOperatorFactory.GetDBOperator( m_connectionString );
			m_scic.Open();
			
			m_itm_Number = argItm_Number;
			m_accident_ID = argAccident_ID;

			// 取工程名称
			string strSql;

			// Single quotes in itm_number are doubled by EscapeSql, so A'1 is sent as 'A''1'.
			strSql = "SELECT gcmc FROM cxxmjbqkb WHERE itm_number = '" + EscapeSql( m_itm_Number ) + "'" ;
			m_gcmc = m_scic.ExeSqlForString( strSql  );

			// Any argAccident_ID except the empty string, null included, selects edit state.
			if( m_accident_ID != "" )
				m_isEditState = true;
		}
#endregion

#region method
		/// <summary>
		/// 消除
		/// </summary>
		public void Dispose()
		{
			m_scic.Close();
			objCxxmUser.Dispose();
		}

		/// <summary>
		/// 转义SQL字符串中的单引号
		/// </summary>
		/// <param name="argValue"></param>
		/// <returns></returns>
		private static string EscapeSql( string argValue )
		{
			// A null input is returned as null and adds nothing when concatenated, so the query
			// compares with ''.
			if( argValue == null )
				return null;

			// Only single quotes change: ab'c becomes ab''c, which SQL reads as ab'c.
			return argValue.Replace( "'", "''" );
		}

		/// <summary>
		/// 获取主键编号
		/// </summary>
		/// <returns></returns>
		private string GetAccident_ID()
		{
			string strSql;
			string strAccident_ID;
			long lngAccident_ID;

			// The new accident_id is the current maximum plus one, read when PostData runs.
			strSql = "SELECT MAX(accident_id) FROM zlsgqkb";
			strAccident_ID = m_scic.ExeSqlForString( strSql );

			// An empty result counts as an empty table and yields 1. Otherwise the maximum is
			// parsed as a long, so '9' yields 10; a non-numeric value throws FormatException.
			if( strAccident_ID == "" )
				lngAccident_ID = 1;
			else
				lngAccident_ID = Convert.ToInt64( strAccident_ID ) + 1;

			return lngAccident_ID.ToString();
		}


		/// <summary>
		/// 加载子控件的值
		/// </summary>
		/// <param name="parentControl"></param>
		public void LoadChildControlValues( Control parentControl )
		{
			string strSql;
			DataSet dtsDetail;

			// SparkFunction2 copies the single row, in a table named ZlsgDetail, into the matching
			// controls under parentControl.
			strSql = "SELECT * FROM zlsgqkb WHERE accident_id = '" + EscapeSql( m_accident_ID ) + "'" ;
			dtsDetail = m_scic.ExeSqlForDataSet( strSql, "ZlsgDetail" );

			SparkFunction2.LoadChildControlValuesFromDS( parentControl, dtsDetail );
		}
		
		public void LoadDropDownListItems( Control parentControl ) 
		{
			SparkFunction2.LoadDropDownListItems( parentControl, m_scic );
		}


		/// <summary>
		/// 提交
		/// </summary>
		/// <param name="parentControl"></param>
		/// <returns></returns>
		public string PostData( Control parentControl )
		{
			string strSql;
			DataSet dtsDetail;
			string strInfo;

			// A non-empty CheckNull message stops the save before any database access and is
			// returned as the result.
			strInfo = SparkFunction2.CheckNull( parentControl );
			if( strInfo != string.Empty )
				return strInfo;
			
			if( m_isEditState == false )
			{
				// 1 = 2 fetches no rows but still returns the zlsgqkb columns, so NewRow has the
				// full schema. The same text is reused in Update.
				strSql = "SELECT * FROM zlsgqkb WHERE 1 = 2";
				dtsDetail = m_scic.ExeSqlForDataSet( strSql, "Table" );

				DataRow drDetail = dtsDetail.Tables[ "Table" ].NewRow();
				
				SparkFunction2.SaveChildControlValuesToDR( parentControl, drDetail );

				// 增加主键值
				string strAccident_ID;

				// These columns are set after the controls are copied, so the key, project number
				// and both flags at 0 override any control value for them.
				strAccident_ID = GetAccident_ID();
				drDetail[ "itm_number" ] = m_itm_Number;
				drDetail[ "accident_id" ] = strAccident_ID;
				drDetail[ "issue_bz" ] = 0;
				drDetail["sfgs_bz"] = 0;

				dtsDetail.Tables[ "Table" ].Rows.Add( drDetail );

				string strSqlCxxm;
				DataSet dtsCxxm;

				// If no cxxmjbqkb row has this itm_number, Rows[0] below throws
				// IndexOutOfRangeException and nothing is saved.
				strSqlCxxm = "SELECT sgdwid, xmjlid, jldwid, jlgcsid FROM cxxmjbqkb WHERE itm_number = '" + EscapeSql( m_itm_Number ) + "'";
				dtsCxxm = m_scic.ExeSqlForDataSet( strSqlCxxm, "Cxxm" );

				// 关联质量事故与企业
				string strSqlZl_Ep;
				DataSet dtsZl_Ep;

				strSqlZl_Ep = "SELECT * FROM zlaccident_enterp WHERE 1 = 2";
				dtsZl_Ep = m_scic.ExeSqlForDataSet( strSqlZl_Ep, "Table" );

				// Two zlaccident_enterp rows carry the new accident_id: one for sgdwid and one for
				// jldwid.
				DataRow drZl_Ep = dtsZl_Ep.Tables[ "Table" ].NewRow();
				drZl_Ep[ "accident_id" ] = strAccident_ID;
				drZl_Ep[ "Enterprise_ID" ] = dtsCxxm.Tables["Cxxm"].Rows[0]["sgdwid"].ToString();

				dtsZl_Ep.Tables[ "Table" ].Rows.Add( drZl_Ep );

				drZl_Ep = dtsZl_Ep.Tables[ "Table" ].NewRow();
				drZl_Ep[ "accident_id" ] = strAccident_ID;
				drZl_Ep[ "Enterprise_ID" ] = dtsCxxm.Tables["Cxxm"].Rows[0]["jldwid"].ToString();

				dtsZl_Ep.Tables[ "Table" ].Rows.Add( drZl_Ep );

				
				// 关联质量事故与人员
				string strSqlZl_Pn;
				DataSet dtsZl_Pn;

				strSqlZl_Pn = "SELECT * FROM zlaccident_person WHERE 1 = 2";
				dtsZl_Pn = m_scic.ExeSqlForDataSet( strSqlZl_Pn, "Table" );

				// Two zlaccident_person rows follow: one for xmjlid and one for jlgcsid.
				DataRow drZl_Pn = dtsZl_Pn.Tables[ "Table" ].NewRow();
				drZl_Pn[ "accident_id" ] = strAccident_ID;
				drZl_Pn[ "Person_ID" ] = dtsCxxm.Tables["Cxxm"].Rows[0]["xmjlid"].ToString();

				dtsZl_Pn.Tables[ "Table" ].Rows.Add( drZl_Pn );

				drZl_Pn = dtsZl_Pn.Tables[ "Table" ].NewRow();
				drZl_Pn[ "accident_id" ] = strAccident_ID;
				drZl_Pn[ "Person_ID" ] = dtsCxxm.Tables["Cxxm"].Rows[0]["jlgcsid"].ToString();

				dtsZl_Pn.Tables[ "Table" ].Rows.Add( drZl_Pn );

				// The order is the zlsgqkb row, then the enterprise links, then the person links,
				// each in a separate Update.
				m_scic.Update( strSql, "Table", dtsDetail );
				m_scic.Update( strSqlZl_Ep, "Table", dtsZl_Ep );
				m_scic.Update( strSqlZl_Pn, "Table", dtsZl_Pn );
			}
			else
			{
				// The record must exist here, because Rows[0] throws on an empty result. The link
				// tables are left untouched.
				strSql = "SELECT * FROM zlsgqkb WHERE accident_id = '" + EscapeSql( m_accident_ID ) + "'" ;
				dtsDetail = m_scic.ExeSqlForDataSet( strSql, "Table" );

				SparkFunction2.SaveChildControlValuesToDR( parentControl, dtsDetail.Tables[ "Table" ].Rows[ 0 ] );

				m_scic.Update( strSql, "Table", dtsDetail );
			}

			string strMsg;
			// Returned after either path succeeds. It is a script that shows an alert when written
			// into the page.
			strMsg = "<script>alert(\"保存成功！\");</script>";

			return strMsg;
		}
#endregion

#region property

		/// <summary>
		/// 质量事故编号
		/// </summary>
		public string Accident_ID
		{
			get
			{
				return this.m_accident_ID;
			}
			set
			{
				this.m_accident_ID = value;
			}
		}
		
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
		/// 项目名称
		/// </summary>
		public string Gcmc
		{
			get
			{
				return m_gcmc;
			}
			set
			{
				m_gcmc = value;
			}
		}

		/// <summary>
		/// 是否编辑状态
		/// </summary>
		public bool IsEditState
		{
			get
			{
				return m_isEditState;
			}
			// Setting this after construction changes which path PostData follows.
			set
			{
				m_isEditState = value;
			}
		}

		/// <summary>
		/// 项目编号
		/// </summary>
		public string Itm_Number
		{
			get
			{
				return m_itm_Number;
			}
			set
			{
				m_itm_Number = value;
			}
		}

		/// <summary>
		/// 用户所属的单位类型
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
