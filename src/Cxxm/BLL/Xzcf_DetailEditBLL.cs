/*
 * Loads, validates and saves one xzcfqkb record for a given itm_number. The constructor opens the
 * connection, looks up gcmc for the project, and uses the penalty ID to decide whether PostData
 * edits an existing record or inserts a new one. A new record gets the next numeric penalty_id. In
 * the same call it also gets two penalty_enterp rows and two penalty_person rows, built from the
 * project's sgdwid, jldwid, xmjlid and jlgcsid. An edit only rewrites the existing xzcfqkb row
 * from the page controls. The connection stays open until Dispose.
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
	/// 行政处罚【行政处罚 －详细编辑页】－业务逻辑处理类
	/// </summary>
	public class Xzcf_DetailEditBLL
	{
#region data

		private string m_gcmc;
		private string m_itm_Number;
		private string m_penalty_ID;

		/// <summary>
		/// False makes PostData insert a new record; true makes it overwrite the row whose
		/// penalty_id is m_penalty_ID.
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
		/// <param name="argPenalty_ID"></param>
		public Xzcf_DetailEditBLL( object argLoginName, string argItm_Number, string argPenalty_ID )
		{
			m_isEditState = false;

			objCxxmUser = new CxxmUser( argLoginName );
			m_loginType = objCxxmUser.LoginType;
			
			m_connectionString = MQCN.Web.Help.SparkFunction2.DecodeConnectionString( ConfigurationSettings.AppSettings[ "ConnSCIC" ] );
			m_scic = MQCN.Web.Help.DBOperatorFactory.GetDBOperator( m_connectionString );
			m_scic.Open();
			
			m_itm_Number = argItm_Number;
			m_penalty_ID = argPenalty_ID;

			// 取工程名称
			string strSql;

			// EscapeSql doubles any single quote, so an itm_number of A'1 goes into the query as
			// 'A''1'.
			strSql = "SELECT gcmc FROM cxxmjbqkb WHERE itm_number = '" + EscapeSql( m_itm_Number ) + "'" ;
			m_gcmc = m_scic.ExeSqlForString( strSql  );

			// Any argPenalty_ID other than the empty string, null included, switches to edit
			// state.
			if( m_penalty_ID != "" )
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
			// Null stays null. Concatenated into a query it adds nothing, so the comparison
			// becomes = ''.
			if( argValue == null )
				return null;

			// Only single quotes are changed: ab'c becomes ab''c, which SQL reads back as ab'c.
			return argValue.Replace( "'", "''" );
		}

		/// <summary>
		/// 获取主键编号
		/// </summary>
		/// <returns></returns>
		private string GetPenalty_ID()
		{
			string strSql;
			string strPenalty_ID;
			long lngPenalty_ID;

			// The new key is one more than the largest penalty_id present when PostData runs.
			strSql = "SELECT MAX(penalty_id) FROM xzcfqkb";
			strPenalty_ID = m_scic.ExeSqlForString( strSql );

			// An empty result is taken as an empty table and gives 1. Otherwise the maximum is
			// parsed as a long, so '41' yields 42; a non-numeric value makes Convert.ToInt64 throw
			// FormatException.
			if( strPenalty_ID == "" )
				lngPenalty_ID = 1;
			else
				lngPenalty_ID = Convert.ToInt64( strPenalty_ID ) + 1;

			return lngPenalty_ID.ToString();
		}


		/// <summary>
		/// 加载子控件的值
		/// </summary>
		/// <param name="parentControl"></param>
		public void LoadChildControlValues( Control parentControl )
		{
			string strSql;
			DataSet dtsDetail;

			// The dataset table is named XzcfDetail; SparkFunction2 copies its row into the
			// matching controls under parentControl.
			strSql = "SELECT * FROM xzcfqkb WHERE penalty_id = '" + EscapeSql( m_penalty_ID ) + "'" ;
			dtsDetail = m_scic.ExeSqlForDataSet( strSql, "XzcfDetail" );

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

			// A non-empty message from CheckNull ends the call before any database access and is
			// returned unchanged for the page to show.
			strInfo = SparkFunction2.CheckNull( parentControl );
			if( strInfo != string.Empty )
				return strInfo;

			if( m_isEditState == false )
			{
				// The 1 = 2 condition returns no rows but still gives the table its xzcfqkb
				// columns, so NewRow has the right schema. The same SELECT text is passed to
				// Update later.
				strSql = "SELECT * FROM xzcfqkb WHERE 1 = 2";
				dtsDetail = m_scic.ExeSqlForDataSet( strSql, "Table" );

				DataRow drDetail = dtsDetail.Tables[ "Table" ].NewRow();
				
				SparkFunction2.SaveChildControlValuesToDR( parentControl, drDetail );

				// 增加主键值
				string strPenalty_ID;

				// These four columns are set after the control values are copied, so they keep the
				// values set here. A new record always starts with issue_bz and sfgs_bz at 0.
				strPenalty_ID = GetPenalty_ID();
				drDetail[ "itm_number" ] = m_itm_Number;
				drDetail[ "penalty_id" ] = strPenalty_ID;
				drDetail[ "issue_bz" ] = 0;
				drDetail["sfgs_bz"] = 0;

				dtsDetail.Tables[ "Table" ].Rows.Add( drDetail );

				// 行政处罚与企业的对应关系
				string strSqlCxxm;
				DataSet dtsCxxm;

				// The link rows come from this single project row. If no cxxmjbqkb row matches
				// itm_number, Rows[0] throws IndexOutOfRangeException before anything is written.
				strSqlCxxm = "SELECT sgdwid, xmjlid, jldwid, jlgcsid FROM cxxmjbqkb WHERE itm_number = '" + EscapeSql( m_itm_Number ) + "'";
				dtsCxxm = m_scic.ExeSqlForDataSet( strSqlCxxm, "Cxxm" );

				string strSqlCf_Ep;
				DataSet dtsCf_Ep;

				strSqlCf_Ep = "SELECT * FROM penalty_enterp WHERE 1 = 2";
				dtsCf_Ep = m_scic.ExeSqlForDataSet( strSqlCf_Ep, "Table" );

				// Two penalty_enterp rows share the new penalty_id: one for sgdwid and one for
				// jldwid.
				DataRow drCf_Ep = dtsCf_Ep.Tables[ "Table" ].NewRow();
				drCf_Ep[ "penalty_id" ] = strPenalty_ID;
				drCf_Ep[ "Enterprise_ID" ] = dtsCxxm.Tables["Cxxm"].Rows[0]["sgdwid"].ToString();

				dtsCf_Ep.Tables[ "Table" ].Rows.Add( drCf_Ep );

				drCf_Ep = dtsCf_Ep.Tables[ "Table" ].NewRow();
				drCf_Ep[ "penalty_id" ] = strPenalty_ID;
				drCf_Ep[ "Enterprise_ID" ] = dtsCxxm.Tables["Cxxm"].Rows[0]["jldwid"].ToString();

				dtsCf_Ep.Tables[ "Table" ].Rows.Add( drCf_Ep );
				
				// 行政处罚与人员的对应关系
				string strSqlCf_Pn;
				DataSet dtsCf_Pn;

				strSqlCf_Pn = "SELECT * FROM penalty_person WHERE 1 = 2";
				dtsCf_Pn = m_scic.ExeSqlForDataSet( strSqlCf_Pn, "Table" );

				// Likewise two penalty_person rows: one for xmjlid and one for jlgcsid.
				DataRow drCf_Pn = dtsCf_Pn.Tables[ "Table" ].NewRow();
				drCf_Pn[ "penalty_id" ] = strPenalty_ID;
				drCf_Pn[ "Person_ID" ] = dtsCxxm.Tables["Cxxm"].Rows[0]["xmjlid"].ToString();

				dtsCf_Pn.Tables[ "Table" ].Rows.Add( drCf_Pn );

				drCf_Pn = dtsCf_Pn.Tables[ "Table" ].NewRow();
				drCf_Pn[ "penalty_id" ] = strPenalty_ID;
				drCf_Pn[ "Person_ID" ] = dtsCxxm.Tables["Cxxm"].Rows[0]["jlgcsid"].ToString();

				dtsCf_Pn.Tables[ "Table" ].Rows.Add( drCf_Pn );

				// The xzcfqkb row is written first, then the enterprise links, then the person
				// links, each in its own Update call.
				m_scic.Update( strSql, "Table", dtsDetail );
				m_scic.Update( strSqlCf_Ep, "Table", dtsCf_Ep );
				m_scic.Update( strSqlCf_Pn, "Table", dtsCf_Pn );
			}
			else
			{
				// On this path the row must exist, because Rows[0] throws on an empty result. Only
				// xzcfqkb is changed; the link rows stay as they were.
				strSql = "SELECT * FROM xzcfqkb WHERE penalty_id = '" + EscapeSql( m_penalty_ID ) + "'" ;
				dtsDetail = m_scic.ExeSqlForDataSet( strSql, "Table" );

				SparkFunction2.SaveChildControlValuesToDR( parentControl, dtsDetail.Tables[ "Table" ].Rows[ 0 ] );

				m_scic.Update( strSql, "Table", dtsDetail );
			}

			string strMsg;
			// Both paths return this script string on success. Written into the page, it shows an
			// alert.
			strMsg = "<script>alert(\"保存成功！\");</script>";

			return strMsg;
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
			// Changing this after construction switches the path PostData takes.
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

		/// <summary>
		/// 处罚ID
		/// </summary>
		public string Penalty_ID
		{
			get
			{
				return m_penalty_ID;
			}
			set
			{
				m_penalty_ID = value;
			}
		}

#endregion
	}
}
