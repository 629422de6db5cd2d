/*
 * Registers new logins. The constructor opens both connections, stores the user name, password,
 * QyType and QyFl, and records in CheckUserNameBool whether that user name is free.
 * NextButtonValues writes a 企业用户 row to UserInfo, then a qyjbqkb row that carries the same login
 * ID and an Enterprise_ID generated from the NodeID setting, QyType and a seven-digit counter.
 * SaveChildControlValues instead writes a 管理用户 row, and only when the required fields are filled.
 * Both save methods take the next login ID as the current maximum plus one.
 */
using System;
using MQCN.Web.Help;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Configuration;
using System.Globalization;

namespace EntPerson.QyAndRy.BLL
{
	/// <summary>
	/// This class is for BLL
	/// </summary>
	public class QyAndRyZCBLL
	{
		#region 定义变量

		protected DBOperator m_scic;
		protected DBOperator m_webplat;
		private string m_enterpriseID;
		private string m_password;
		private string m_qyFl;
		private string m_qyType;
		private string m_userName;
		private bool m_userNameBool;

		#endregion

		#region Constructor
		public QyAndRyZCBLL(string userNameStr,string passwordStr,string qyType,string qyFl)
		{
			string scicConnStr = SparkFunction2.DecodeConnectionString(ConfigurationSettings.AppSettings["ConnSCIC"]);
			string webplatsConnStr = SparkFunction2.DecodeConnectionString(ConfigurationSettings.AppSettings["ConnWebPlat"]);
			m_scic = DBOperatorFactory.GetDBOperator(scicConnStr);
			m_webplat = DBOperatorFactory.GetDBOperator(webplatsConnStr);
			m_scic.Open();
			m_webplat.Open();

			this.Init(userNameStr,passwordStr,qyType,qyFl);
		}
		#endregion

		#region 业务功能区域

		private static string EscapeSql(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		/// <summary>
		/// 检测用户名是否已经存在
		/// </summary>
		private void CheckUserName()
		{
			// CheckUserNameBool is true only when no UserInfo row has this login name.
			string sql = @"select * from UserInfo where LoginName = '" + EscapeSql(UserName) + "'";
			DataSet ds = m_webplat.ExeSqlForDataSet(sql,"UserInfo");
			if(ds.Tables["UserInfo"].Rows.Count < 1)
				CheckUserNameBool = true;
			else
				CheckUserNameBool = false;
		}

		/// <summary>
		/// 企业编号获取规则
		/// </summary>
		/// <returns></returns>
		private string GetEnterpriseID()
		{
			// The ID is the NodeID setting, then QyType, then a seven-digit sequence. That
			// sequence is the largest seven-character substring starting at position 11 among IDs
			// of the same QyType, plus one, left-padded with zeros; e.g. a maximum of 0000041
			// gives 0000042.
			string prefix = ConfigurationSettings.AppSettings["NodeID"] + this.QyType;

			string sql = "select Max(substring(Enterprise_ID,11,7)) as EnMax from qyjbqkb where len(substring(Enterprise_ID,11,7))=7 and QyType ='" + EscapeSql(QyType) + "'";
			string queryResult = SparkFunction2.CheckNullToEmpty(m_scic.ExeSqlForString (sql));
			// An empty result means no earlier ID of this QyType exists, so the sequence starts at
			// 0000001. A non-numeric maximum makes int.Parse throw.
			if(queryResult == string.Empty)
				prefix += "0000001";
			else 
				prefix += Convert.ToString(int.Parse (queryResult) + 1).PadLeft (7,'0');

			// Also stored on the object, so Enterprise_ID reflects the most recently generated ID.
			this.Enterprise_ID = prefix;

			return prefix;
		}

		private void Init(string userNameStr,string passwordStr,string qyType,string qyFl)
		{
			this.UserName = userNameStr;
			this.Password = passwordStr;
			this.QyType = qyType;
			this.QyFl = qyFl;

			// Runs during construction, so CheckUserNameBool is ready before either save method is
			// called.
			this.CheckUserName();
		}

		#endregion

		#region 静态功能区域

		/// <summary>
		/// Uses its own connection, opened and closed within this call and built from the ConnSCIC
		/// setting as read.
		/// </summary>
		public static void LoadDropDownListItems(Control parentControl)
		{
			string connStr = ConfigurationSettings.AppSettings["ConnSCIC"];
			DBOperator m_scic = DBOperatorFactory.GetDBOperator(connStr);
			m_scic.Open();
			SparkFunction2.LoadDropDownListItems(parentControl,m_scic);
			m_scic.Close();
		}

		#endregion

		#region 非静态公有功能区域
		/// <summary>
		/// 用于保存企业注册的信息
		/// </summary>
		/// <param name="parentCtrl"></param>
		public void NextButtonValues(Control parentCtrl)
		{
			//注册用户一年后截止
			System.Globalization.JulianCalendar jc = new System.Globalization.JulianCalendar();
			string queryStr = string.Empty;
			DateTime userEndTime;
			userEndTime = new DateTime();

            // The account's end time is one year from now, computed with the Julian calendar.
            userEndTime = jc.AddYears(System.DateTime.Now, 1);
			
			DataSet ds = new DataSet();
			queryStr = "select max(loginID) from UserInfo";
			// The new LoginID is the largest existing loginID plus one; int.Parse throws if the
			// result text is not an integer.
			int queryResult = int.Parse(m_webplat.ExeSqlForString(queryStr)) + 1;
		
			//保存用户到webplat数据库
			queryStr = "select * from UserInfo where 1 = 2";
			// The 1 = 2 filter returns no rows, only the table's columns, so NewRow gets the right
			// schema and Update inserts just the added row.
			ds = m_webplat.ExeSqlForDataSet(queryStr,"Table");

			DataRow dr = ds.Tables[0].NewRow();
			dr["LoginID"] = queryResult;
			dr["LoginName"] = UserName;
			dr["Password"] = Password;
			dr["UserRegTime"] = DateTime.Now;
			dr["UserEndTime"] = userEndTime;
			dr["UserVerify"] = "通过审核";
			dr["UserType"] = "企业用户";
			ds.Tables[0].Rows.Add(dr);
			m_webplat.Update(queryStr,"Table",ds);

			ds.Clear();
			//保存企业信息到SCICDB数据库
			queryStr = "select * from qyjbqkb where 1 = 2";
			ds = m_scic.ExeSqlForDataSet(queryStr,"Table");
			dr = ds.Tables[0].NewRow();
			// Control values are copied first, so the fixed fields assigned after this call
			// override any column the controls also filled.
			SparkFunction2.SaveChildControlValuesToDR(parentCtrl,dr);
			dr["LoginID"] = queryResult;
			// GetEnterpriseID runs its query here, after the UserInfo row has already been saved.
			dr["Enterprise_ID"] = GetEnterpriseID();
			dr["QyType"] = QyType;
			dr["QyFl"] = QyFl;
			dr["BelongCity"] = "苏州市";
			dr["BelongArea"] = "昆山市";
			dr["issue_bz"] = 0;
			ds.Tables[0].Rows.Add(dr);	
			m_scic.Update(queryStr,"Table",ds);
		}
	
		public string SaveChildControlValues(Control parentControl)
		{
			System.Globalization.JulianCalendar jc = new System.Globalization.JulianCalendar();
			string queryStr = string.Empty;
			DateTime userEndTime;
			userEndTime= new DateTime();

			userEndTime = jc.AddYears(System.DateTime.Now, 1);
			
			DataSet ds = new DataSet();
			queryStr = "select max(loginID) from UserInfo";
			int queryResult = int.Parse(m_webplat.ExeSqlForString(queryStr)) + 1;
			
			// Saves only when CheckNull returns an empty string; otherwise that string is returned
			// to the caller unchanged.
			string result = SparkFunction2.CheckNull(parentControl);
			if(result.Equals(string.Empty))
			{
				queryStr = "select * from UserInfo where 1 = 2";
				ds = m_webplat.ExeSqlForDataSet(queryStr,"Table");
				DataRow dr = ds.Tables[0].NewRow();
				dr["LoginID"] = queryResult;
				dr["LoginName"] = UserName;
				dr["Password"] = Password;
				dr["UserRegTime"] = DateTime.Now;
				dr["UserEndTime"] = userEndTime;
				dr["UserVerify"] = "未通过审核";
				dr["UserType"] = "管理用户";
				// Here control values are copied after the fixed fields, the reverse of the order
				// in NextButtonValues.
				SparkFunction2.SaveChildControlValuesToDR(parentControl,dr);
				ds.Tables[0].Rows.Add(dr);
				m_webplat.Update(queryStr,"Table",ds);

				// On success, the returned text is a script that shows an alert and closes the
				// window.
				result = "<script>alert(\"保存成功!\");window.close();</script>";
			}

			return result;
		}

		/// <summary>
		/// 释放资源
		/// </summary>
		public void Dispose()
		{
			m_scic.Close();
			m_webplat.Close();
		}
		#endregion

		#region WebForm属性

		public bool CheckUserNameBool
		{
			get{return m_userNameBool;}
			set{m_userNameBool = value;}
		}

		public string Enterprise_ID
		{
			get{return m_enterpriseID;}
			set{m_enterpriseID = value;}
		}

		public string Password
		{
			get{return m_password;}
			set{m_password = value;}
		}

		public string QyFl
		{
			get{return m_qyFl;}
			set{m_qyFl = value;}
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

		public string UserName
		{
			get{return m_userName;}
			set{m_userName = value;}
		}

		public DBOperator WebPlatDB
		{
			get{return m_webplat;}
			set{m_webplat = value;}
		}
		#endregion
	}
}
