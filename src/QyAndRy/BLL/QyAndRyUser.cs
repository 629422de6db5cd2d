/*
 * Looks up the current login's UserInfo ID and user type and, for 企业用户 logins, the QyType stored
 * against that login ID. The constructor opens two database connections, and GetUserInfo queries
 * both of them; the connections stay open until Dispose closes them. CheckNull is separate from
 * the lookup: it walks a control tree and reports whether any required text box or drop-down,
 * marked by an ID prefix, is left blank.
 */
using System;
using MQCN.Web.Help;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Configuration; 

namespace EntPerson.QyAndRy.BLL
{
	/// <summary>
	/// This class is for BLL
	/// </summary>
	public class QyAndRyUser
	{
		#region 定义变量

		protected DBOperator m_scic;
		protected DBOperator m_webplat;
		private string m_connectionString;
		private string m_loginID;
		private string m_loginName;
		private string m_loginType;
		private string m_qyType;

		#endregion
		/// <summary>
		/// Constructor
		/// </summary>
		public QyAndRyUser(string loginNameStr,string operateType)
		{
			// An empty name or the VIEW operation both fall back to the GUEST login, so
			// GetUserInfo then looks up the GUEST row instead of the caller's.
			if(loginNameStr == "" || operateType == "VIEW")
				LoginName = "GUEST";
			else
				LoginName = loginNameStr;

			// Both connection strings are read from app settings and decoded before use; only the
			// first is also kept in ConnectionStringSCIC50.
			string scicConnStr = SparkFunction2.DecodeConnectionString(ConfigurationSettings.AppSettings["ConnSCIC"]);
			this.ConnectionStringSCIC50 = scicConnStr;
			string webplatsConnStr = SparkFunction2.DecodeConnectionString(ConfigurationSettings.AppSettings["ConnWebPlat"]);
			m_scic = DBOperatorFactory.GetDBOperator(scicConnStr);
			m_webplat = DBOperatorFactory.GetDBOperator(webplatsConnStr);
			// Both connections must be open before GetUserInfo runs, because it queries each of
			// them.
			m_scic.Open();
			m_webplat.Open();

			this.GetUserInfo();
		}

		#region 静态业务功能区域

		/// <summary>
		/// Returns true if any control in the subtree has the NONULLTEXTBOX prefix and blank
		/// trimmed text, or the NONULLDROPDOWNLIST prefix and a blank selected value. A control
		/// with no children returns false.
		/// </summary>
		public bool CheckNull(Control parentControl)
		{
			bool result = false;
			string controlUseType = string.Empty;
			for(int j = 0;j < parentControl.Controls.Count;j++)
			{
				controlUseType = DrawControlUseType(parentControl.Controls[j].ID);
				if(controlUseType.Equals("NONULLTEXTBOX"))
				{
					// The cast assumes that every control with this prefix is a TextBox; a control
					// of another type throws InvalidCastException.
					if(((TextBox)(parentControl.Controls[j])).Text.Trim().Length <= 0)
					{result |= true;break;}
				}
				else if(controlUseType.Equals("NONULLDROPDOWNLIST"))
				{
					DropDownList dpt = (DropDownList)(parentControl.Controls[j]);
                    if(dpt.SelectedValue.Trim().Length <= 0)
                    { result |= true;break;}
				}
				// Recurses into child controls and ORs their result in, so an empty field at any
				// depth makes the whole call return true.
				if(parentControl.Controls[j].HasControls())
					result |= CheckNull(parentControl.Controls[j]);
			}
			return result;
		}

		#endregion

		#region 私有业务功能区域

		/// <summary>
		/// Returns the upper-cased part of the ID before the first underscore, e.g.
		/// "nonullTextBox_Tel" gives "NONULLTEXTBOX". Null, empty or underscore-free IDs give an
		/// empty string, so those controls are never checked.
		/// </summary>
		private string DrawControlUseType(string controlID)
		{
			string result = string.Empty;
			if(controlID == null || controlID == "")
				result = string.Empty;
			else
			{
				int findResult = controlID.IndexOf("_",0);
				if(findResult > -1)
					result = controlID.Substring(0,findResult);
				else 
					result = string.Empty;
			}
			return result.ToUpper();
		}

		/// <summary>
		/// Doubles single quotes so the value can sit inside a quoted SQL literal, e.g. a'b becomes
		/// a''b; null passes through as null.
		/// </summary>
		private static string EscapeSql(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		/// <summary>
		/// 获取用户的基本信息
		/// </summary>
		private void GetUserInfo()
		{
			// LoginID must be set before the QyType query below, which filters on it.
			string sql = @"select loginID from UserInfo where loginName = '" + EscapeSql(LoginName) + "'";
			LoginID = m_webplat.ExeSqlForString(sql);

			sql = @"select UserType from UserInfo where loginName = '" + EscapeSql(LoginName) + "'";
			LoginType = m_webplat.ExeSqlForString(sql);

			// Only 企业用户 logins get a QyType; every other user type gets an empty string.
			if(LoginType == "企业用户")
			{
				sql = @"select QyType from qyjbqkb where loginID = '" + EscapeSql(LoginID) + "'";
				QyType = m_scic.ExeSqlForString(sql);
			}
			else
				QyType = string.Empty;
		}
		#endregion

		#region 属性区域
		public string ConnectionStringSCIC50
		{
			get{return m_connectionString;}
			set{m_connectionString = value;}
		}
		public string LoginID
		{
			get{return m_loginID;}
			set{m_loginID = value;}
		}
		public string LoginName 
		{
			get{return m_loginName;}
			set{m_loginName = value;}
		}
		public string LoginType
		{
			get{return m_loginType;}
			set{m_loginType = value;}
		}
		public string QyType
		{
			get{return m_qyType;}
			set{m_qyType = value;}
		}
		public DBOperator SCICDB 
		{
			get{return m_scic;}
			set{m_scic = value;}
		}
		public DBOperator WebPlatDB
		{
			get{return m_webplat;}
			set{m_webplat = value;}
		}
		#endregion

		#region Destructor
		/// <summary>
		/// 释放资源
		/// </summary>
		public void Dispose()
		{
			// Closes both connections opened by the constructor.
			m_scic.Close();
			m_webplat.Close();
		}
		#endregion
	}
}
