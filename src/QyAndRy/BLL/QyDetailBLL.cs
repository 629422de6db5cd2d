/*
 * Works out a user type for a user name: a 管理用户 login keeps that type, and any other login gets
 * the qyType from the qyjbqkb row with its name. The constructor stores the arguments, opens both
 * connections and runs the lookup; Dispose closes the connections.
 */
using System;
using MQCN.Web.Help;
using System.Web;
using System.Configuration;

namespace EntPerson.QyAndRy.BLL
{
	/// <summary>
	/// This class is for BLL
	/// </summary>
	public class QyDetailBLL
	{
		#region 变量定义区域

		private string m_enterpriseID;
		private MQCN.Web.Help.DBOperator m_scic;
		private string m_userName;
		private string m_userType;
		private MQCN.Web.Help.DBOperator m_webplat;

		#endregion

		#region 构造函数

		public QyDetailBLL(string userName,string loginType,string enteID)
		{
			m_userName = SparkFunction2.CheckNullToEmpty(userName);
			m_userType = SparkFunction2.CheckNullToEmpty(loginType);
			m_enterpriseID = SparkFunction2.CheckNullToEmpty(enteID);
			// A missing name or type changes only the local arguments to GUEST and 管理用户.
			// GetUserType therefore yields 管理用户, while UserName stays empty.
			if(m_userName == string.Empty || m_userType == string.Empty )
			{
				userName = "GUEST";
				loginType = "管理用户";
			}

			string lc_scicConnStr,lc_webplatConnStr;
			lc_scicConnStr = SparkFunction2.DecodeConnectionString(ConfigurationSettings.AppSettings["ConnSCIC"]);
			lc_webplatConnStr = SparkFunction2.DecodeConnectionString(ConfigurationSettings.AppSettings["ConnWebPlat"]);

			m_scic = DBOperatorFactory.GetDBOperator(lc_scicConnStr);
			m_webplat = DBOperatorFactory.GetDBOperator(lc_webplatConnStr);

			m_scic.Open();
			m_webplat.Open();
			
			this.GetUserType(userName,loginType);
		}
		#endregion

		#region 私有功能区域

		/// <summary>
		/// For any other login type, UserType becomes the qyType of the qyjbqkb row whose LoginName
		/// matches, with single quotes in the name doubled.
		/// </summary>
		private void GetUserType(string userName,string loginType)
		{
			if(loginType == "管理用户")
				m_userType = "管理用户";
			else
			{
				string sql = "select qyType from qyjbqkb where LoginName ='" + (userName == null ? null : userName.Replace("'", "''")) + "'";
				m_userType = m_scic.ExeSqlForString(sql);
			}
		}
		#endregion

		#region 析构函数

		public void Dispose()
		{
			m_scic.Close();
			m_webplat.Close();
		}
		#endregion

		#region 属性区域
		public string UserName
		{
			get{ return m_userName; }
			set{ m_userName = value; }
		}

		public string UserType
		{
			get{ return m_userType; }
			set{ m_userType = value; }
		}

		public string EnterpriseID
		{
			get{ return m_enterpriseID; }
			set{ m_enterpriseID = value; }
		}
		#endregion
	}
}
