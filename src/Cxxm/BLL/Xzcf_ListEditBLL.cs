/*
 * Serves a page that lists, deletes and publishes the xzcfqkb records of one itm_number. The
 * constructor opens the connection and gets the user's rights for the XZCF key through CxxmUser.
 * GetQueryString supplies the list query, DeletePenaltyByPenalty_ID removes a record along with
 * its link rows, and PostVerifyResult writes each grid row's checkboxes back to the table. All of
 * these share the one connection, which stays open until Dispose.
 */
using System;
using System.Web;
using System.Configuration;
using MQCN.Web.Help;
using System.Web.UI;
using System.Web.UI.WebControls;
using SkySword.Web.UI;


namespace EntPerson.Cxxm.BLL
{
/// <summary>
/// 行政处罚 【行政处罚 -列表编辑页】 －业务逻辑处理类
/// </summary>
	public class Xzcf_ListEditBLL
	{
#region data

		private string m_connectionString;
		private MQCN.Web.Help.DBOperator m_scic;
		
		private string m_itm_Number;

		/// <summary>
		/// Holds whatever GetUserRights returns for XZCF; this class only stores and exposes it.
		/// </summary>
		private bool[] userRights;
		private string m_loginType;		
		private CxxmUser objCxxmUser;

#endregion

#region constructor

		/// <summary>
		/// 构造方法
		/// </summary>
		/// <param name="argLoginName"></param>
		/// <param name="argItm_Number"></param>
		public Xzcf_ListEditBLL( object argLoginName, string argItm_Number )
		{
			objCxxmUser = new CxxmUser( argLoginName );

			m_loginType = objCxxmUser.LoginType;
			
			m_connectionString = MQCN.Web.Help.SparkFunction2.DecodeConnectionString( ConfigurationSettings.AppSettings[ "ConnSCIC" ] );
			m_scic = MQCN.Web.Help.DBOperatorFactory.GetDBOperator( m_connectionString );
			m_scic.Open();
			
			m_itm_Number = argItm_Number;

			// 获取权限
			userRights = objCxxmUser.GetUserRights( "XZCF" );
		}

#endregion

#region method

		/// <summary>
		/// 删除记录
		/// </summary>
		/// <param name="argPenalty_ID"></param>
		public void DeletePenaltyByPenalty_ID( string argPenalty_ID )
		{
			string strSql;

			// The three deletes are joined with semicolons and sent as one batch in a single
			// ExeSql call: the xzcfqkb row, then its penalty_enterp and penalty_person links.
			strSql = "DELETE FROM xzcfqkb WHERE penalty_id = '" + EscapeSql( argPenalty_ID ) + "'";
			strSql += ";DELETE FROM penalty_enterp WHERE penalty_id = '" + EscapeSql( argPenalty_ID ) + "'";
			strSql += ";DELETE FROM penalty_person WHERE penalty_id = '" + EscapeSql( argPenalty_ID ) + "'";

			m_scic.ExeSql( strSql );
		}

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
			if( argValue == null )
				return null;

			return argValue.Replace( "'", "''" );
		}

        /// <summary>
        /// 获取查询的Sql字符串
        /// </summary>
        /// <returns></returns>
        public string GetQueryString()
        {
            string strSql;

            // Lists the project's rows regardless of issue_bz, so unpublished records appear too.
            strSql = "SELECT * FROM xzcfqkb WHERE itm_number = '" + EscapeSql( m_itm_Number ) + "'";

            return strSql;

		}

		/// <summary>
		/// 提交审核结果
		/// </summary>
		/// <param name="argPDGrd"></param>
		public void PostVerifyResult( PowerDataGrid argPDGrd )
		{
			string strSql;
			CheckBox chbCheck;
			CheckBox chbSfgs;
			
			// Every row on the grid's current page is written, whether changed or not, with one
			// UPDATE per row.
			for( int i = 0; i < argPDGrd.Items.Count; i++ )
			{
				// 获取选中审核的复选框状态
				chbCheck = ( CheckBox )argPDGrd.Items[ i ].FindControl( "ChB_Verify" );
				chbSfgs = ( CheckBox )argPDGrd.Items[ i ].FindControl( "ChB_Sfgs" );

				// Convert.ToInt32 turns the checkbox state into 1 or 0 for issue_bz.
				int intVerify = Convert.ToInt32( chbCheck.Checked );
				strSql = "UPDATE xzcfqkb SET issue_bz = " + intVerify.ToString() + ", sfgs_bz = ";

				// sfgs_bz follows its own checkbox only while the verify box is checked; otherwise
				// it is forced to 0. For example, verify on and sfgs off gives SET issue_bz = 1,
				// sfgs_bz = 0.
				if(chbCheck.Checked)
				{
					int intSfgs = Convert.ToInt32(chbSfgs.Checked);
					strSql += intSfgs.ToString();
				}
				else
					strSql += "0";

				// The key is read from the text of the row's first cell, so the grid's first
				// column has to show penalty_id.
				strSql = strSql + " WHERE penalty_id = '" + EscapeSql( argPDGrd.Items[ i ].Cells[ 0 ].Text ) + "'";
				
				m_scic.ExeSql( strSql );
			}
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
		/// 用户权限
		/// </summary>
		public bool[] UserRights
		{
			get
			{
				return this.userRights;
			}
			set
			{
				this.userRights = value;
			}
		}

#endregion
	}
}
