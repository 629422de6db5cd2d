/*
 * Business logic behind a per-enterprise project list: deleting a project with its member rows,
 * building the list queries and saving the issue flag. The constructor loads the user, opens two
 * connections (the main one decoded from config, the second taken from config as is), stores the
 * enterprise ID and then computes rights. Callers must call Dispose to close both connections. All
 * SQL is built by concatenation, with values passed through EscapeSql.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Configuration;
using System.Data;
using MQCN.Web.Help;
using SkySword.Web.UI;
using EntPerson.Cxxm.BLL;

namespace EntPerson.QyAndRy.BLL 
{
	/// <summary>
	/// 项目情况列表控制类。
	/// </summary>
	public class Jlqyxm_ListEditBLL
	{
		#region 字段
		private string m_connectionString;
		private string m_enterprise_ID;
		private string m_loginType;
		private DBOperator m_scic;
		private DBOperator m_webPlat;
		private EntPerson.Cxxm.BLL.CxxmUser objCxxmUser;
		/// <summary>
		/// Three flags as GetUserRights fills them: 0 view, 1 edit, 2 verify. All start false.
		/// </summary>
		private bool[] userRights;
		#endregion

		#region 构造
		public Jlqyxm_ListEditBLL(object argLoginName,string argEnterprise_ID)
		{
			//取得用户信息
			this.objCxxmUser = new EntPerson.Cxxm.BLL.CxxmUser(argLoginName);
			this.m_loginType = objCxxmUser.LoginType;

			//建立数据库连接
			this.m_connectionString = SparkFunction2.DecodeConnectionString(ConfigurationSettings.AppSettings["ConnSCIC"]);
			this.m_scic = DBOperatorFactory.GetDBOperator(this.m_connectionString);
			m_scic.Open();

			this.m_webPlat = DBOperatorFactory.GetDBOperator(ConfigurationSettings.AppSettings["ConnWebPlat"]);
			this.m_webPlat.Open();

			//取得其他参数
			this.m_enterprise_ID = argEnterprise_ID;

			//取得操作权限
			GetUserRights();
		}
		#endregion

		#region 方法
		public void DeleteJlqyxmByRecID(string argRecID)
		{
			string sql;

			//删除项目
			sql = "DELETE FROM jlqyxmb WHERE RecID = '" + EscapeSql(argRecID) + "';" +
				"DELETE FROM jlzcyb WHERE RecID = '" + EscapeSql(argRecID) + "'";
			this.m_scic.ExeSql(sql);
		}
		public void Dispose()
		{
			this.m_scic.Close();
			this.m_webPlat.Close();
			this.objCxxmUser.Dispose();
		}
		private static string EscapeSql(string value)
		{
			// Doubles single quotes, so A'B becomes A''B. Null stays null, and concatenating null
			// yields an empty string, which gives the condition = ''.
			return value == null ? null : value.Replace("'", "''");
		}
		public string GetQueryString()
		{
			return("SELECT * FROM jlqyxmb WHERE Enterprise_ID = '" + EscapeSql(this.m_enterprise_ID) + "'");
		}
		/// <summary>
		/// Enterprise users get view and edit but never verify. Other users get the rights of every
		/// role they hold that matches the enterprise's classification and type, with each right
		/// OR-ed across rows. For example, one role with view and another with verify gives [true,
		/// false, true]. Rows[0] throws if the enterprise ID has no qyjbqkb row.
		/// </summary>
		private void GetUserRights()
		{
			this.userRights = new bool[3];
			DataSet ds;
			string sql;
			int i;

			//根据登录类型取得权限
			if(m_loginType == "企业用户")
			{
				//对填报企业本身的项目进行权限的控制
				userRights[0] = true;
				userRights[1] = true;
			}
			else
			{
				//为了取得条件，查得企业类型和企业分类
				sql = "SELECT LoginID, QyType, Qyfl FROM qyjbqkb " +
					"WHERE Enterprise_ID = '" + EscapeSql(this.m_enterprise_ID) + "'";
				ds = this.m_scic.ExeSqlForDataSet(sql,"Table");
				string argQyfl = ds.Tables["Table"].Rows[0]["Qyfl"].ToString();
				string argQyType = ds.Tables["Table"].Rows[0]["QyType"].ToString();
				string argLoginID = ds.Tables["Table"].Rows[0]["LoginID"].ToString();

				//查询企业权权限
				sql = "SELECT * FROM QyRy_RoleRights WHERE Qyfl = '" + EscapeSql(argQyfl) + "' AND QyType = '" +
					EscapeSql(argQyType) + "' AND RoleID IN " + "(SELECT RoleID FROM UserRoles WHERE LoginID = '" +
					EscapeSql(this.objCxxmUser.LoginID) + "')";
				ds = this.m_webPlat.ExeSqlForDataSet(sql,"UserRights");

				//取得各种操作的权限
				for (i = 0; i < ds.Tables["UserRights"].Rows.Count; i++)
				{
					//两种类型的操作任一满足则可以执行此操作
					if(Convert.ToBoolean(ds.Tables["UserRights"].Rows[i]["Right_View"])) userRights[0] = true;
					if(Convert.ToBoolean(ds.Tables["UserRights"].Rows[i]["Right_Edit"])) userRights[1] = true;
					if(Convert.ToBoolean(ds.Tables["UserRights"].Rows[i]["Right_Verify"])) userRights[2] = true;
				}
			}
		}
		public string GetViewQueryString()
		{
			// Lists only issued projects (issue_bz = 1), the flag that PostVerifyResult writes.
			return("SELECT * FROM jlqyxmb WHERE Enterprise_ID = '" + EscapeSql(this.m_enterprise_ID) + "' AND issue_bz = 1");
		}
		public void PostVerifyResult(SkySword.Web.UI.PowerDataGrid argPDGrd)
		{
			// Runs one UPDATE per grid row. The checked state becomes 1 or 0 through
			// Convert.ToInt32, and RecID is read from cell 0 of each row.
			for (int i = 0; i < argPDGrd.Items.Count; i++) 
			{
				CheckBox objChB_Verify = (CheckBox)argPDGrd.Items[i].FindControl("ChB_Verify") ;
				string sql = "UPDATE jlqyxmb SET issue_bz = " + Convert.ToInt32(objChB_Verify.Checked) +
					" WHERE RecID = '" + EscapeSql(argPDGrd.Items[i].Cells[0].Text) + "'";
				this.m_scic.ExeSql(sql);
			}
		}
		#endregion

		#region 属性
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
		public string Enterprise_ID
		{
			get
			{
				return m_enterprise_ID;
			}
			set
			{
				m_enterprise_ID = value;
			}
		}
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
		public bool[] UserRights
		{
			get
			{
				return userRights;
			}
			set
			{
				userRights = value;
			}
		}
		#endregion
	}
}
