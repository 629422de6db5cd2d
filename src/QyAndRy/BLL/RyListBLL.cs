/*
 * Holds the database connection and rights flags for a person-list page. Either constructor reads
 * the ConnSCIC app setting, decodes it with SparkFunction2.DecodeConnectionString, gets a
 * DBOperator for it and opens it at once. The three-argument constructor also settles the login
 * type and user name that IsLoginTypeValidate checks. The rights flags and module code are plain
 * values that callers set and read.
 */
using System;
using System.Configuration;
using MQCN.Web.Help;

namespace EntPerson.QyAndRy.BLL
{
	/// <summary>
	///	RyList 的摘要说明。
	/// </summary>
	public class RyListBLL
	{
		private string m_connectionString;
		private bool m_hasEditRight;
		private bool m_hasVerifyRight;
		private bool m_hasViewRight;
		private string m_loginType;
		private string m_moduleCode;
		private string m_operateType;
		/// <summary>
		/// Opened in both constructors; later changes to ConnectionString do not reach this
		/// operator.
		/// </summary>
		private DBOperator m_scic;
		private string m_userName;

		public RyListBLL(string ModuleCodeName)
		{ 
			m_moduleCode = ModuleCodeName;
			m_connectionString =MQCN.Web.Help.SparkFunction2.DecodeConnectionString(ConfigurationSettings.AppSettings["ConnSCIC"]);
			m_scic = DBOperatorFactory.GetDBOperator(m_connectionString);
			m_scic.Open();
		}

		public RyListBLL(object argLoginType, string argUserName, string argOperateType)
		{
			m_loginType = SparkFunction2.CheckNullToEmpty(argLoginType).ToUpper();
			m_userName = argUserName;
			// Any login type other than the two accepted strings is replaced by the website-user
			// type with user name GUEST, so after this constructor IsLoginTypeValidate returns
			// true.
			if(!m_loginType.Equals("网站用户") && !m_loginType.Equals("企业用户")) 
			{ 
				m_userName = "GUEST"; 
				m_loginType = "网站用户"; 
			}

			m_connectionString =MQCN.Web.Help.SparkFunction2.DecodeConnectionString(System.Configuration.ConfigurationSettings.AppSettings["ConnSCIC"]);
			m_scic = MQCN.Web.Help.DBOperatorFactory.GetDBOperator(m_connectionString);
			m_scic.Open();
		}

		/// <summary>
		/// 用于判断界面右侧当前用户是否有操作人员信息的权限
		/// 用户有审核、编辑、浏览三种权限
		/// </summary>
		private void CheckOperateType()
		{
			// Any value other than exactly "ADMIN", including "admin", becomes "VIEW"; the field
			// must be non-null when this runs.
			if(!m_operateType.Equals("ADMIN")) m_operateType = "VIEW";
		}
		
		/// <summary>
		/// 功能：判断用户是从两种合法用户登陆的任何一种类型成功进入该页面
		/// </summary>
		public bool IsLoginTypeValidate()
		{
			if(m_loginType.Equals("网站用户") || m_loginType.Equals("企业用户"))
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// 用于存储数据库连接的字符串
		/// </summary>
		public string ConnectionString
		{
			get
			{
				return m_connectionString;
			}
			set
			{
				// Only stores the string; the DBOperator opened by the constructor keeps its
				// original connection.
				m_connectionString = value;
			}
		}

		/// <summary>
		///当前用户是否有编辑人员信息的权限
		/// </summary>
		public bool HasEditRight
		{
			get
			{
				return m_hasEditRight;
			}
			set
			{
				m_hasEditRight = value;
			}
		}

		/// <summary>
		///返回当前用户是否有审核人员信息的权限
		/// </summary>
		public bool HasVerifyRight
		{
			get
			{
				return m_hasVerifyRight;
			}
			set
			{m_hasVerifyRight = value;}
		}

		/// <summary>
		///当前用户是否有浏览人员信息的权限
		/// </summary>
		public bool HasViewRight
		{
			get
			{
				return m_hasViewRight;
			}
			set
			{
				m_hasViewRight = value;
			}
		}

		/// <summary>
		/// 用于存储模块名称
		/// </summary>
		public string ModuleCode
		{
			get
			{
				return m_moduleCode;
			}
			set
			{
				this.m_moduleCode = value;
			}
		}
	}
}
