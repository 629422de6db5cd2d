/*
 * Builds SQL text, without running it, that lists the prize and penalty records linked to an
 * enterprise ID or a person ID. The constructor stores the IDs and types, opens both connections
 * and calls GetUserInfo, which fills the login, enterprise and person fields and then calls
 * GetUserRight to set HasViewRight. GetUserInfo replaces the QyType argument with the value read
 * for the enterprise, so the Qy methods branch on that stored value. The Ry methods branch on
 * RyType exactly as it was passed. Dispose closes the connections.
 */
using System;
using MQCN.Web.Help;
using System.Web;
using System.Data;
using System.Configuration;

namespace EntPerson.QyAndRy.BLL
{
	/// <summary>
	/// This class is for BLL
	/// </summary>
	public class QyAndRyUserView
	{
		#region 定义变量

		protected DBOperator m_scic;
		protected DBOperator m_webplat;
		private string m_connectionString;
		private string m_enterpriseID;
		private string m_enterpriseName;
		private bool m_hasViewRight;
		private string m_loginID;
		private string m_loginName;
		private string m_loginType;
		private string m_personID;
		private string m_personName;
		private string m_qyType;
		private string m_ryType;

		/// <summary>
		/// Holds the first qyjbqkb row for EnterpriseID once GetUserRight has run; it stays null
		/// when no such row exists.
		/// </summary>
		private DataRow dr;
		#endregion
		/// <summary>
		/// Constructor
		/// </summary>
		public QyAndRyUserView(string enterpriseIDStr,string personIDStr,string qyType,string ryType)
		{
			// Rights are always looked up for the GUEST login, whoever is viewing.
			this.LoginName = "GUEST";
			this.EnterpriseID = enterpriseIDStr;
			this.PersonID = personIDStr;
			// GetUserInfo overwrites this value with the QyType read for EnterpriseID.
			this.QyType = qyType;
			this.RyType = ryType;

			string scicConnStr = SparkFunction2.DecodeConnectionString(ConfigurationSettings.AppSettings["ConnSCIC"]);
			this.ConnectionStringSCIC50 = scicConnStr;
			string webplatsConnStr = SparkFunction2.DecodeConnectionString(ConfigurationSettings.AppSettings["ConnWebPlat"]);
			m_scic = DBOperatorFactory.GetDBOperator(scicConnStr);
			m_webplat = DBOperatorFactory.GetDBOperator(webplatsConnStr);
			m_scic.Open();
			m_webplat.Open();

			// Must run after both Open calls and after EnterpriseID and PersonID are set, because
			// its queries filter on those values.
			this.GetUserInfo();
		}

		#region 静态业务功能区域

		#region GetQyPrize
		/// <summary>
		/// Query for the prizes linked to EnterpriseID. For the five QyType codes listed, only
		/// prizes with an empty or null itm_number are included; any other QyType gets all of the
		/// enterprise's prizes.
		/// </summary>
		public string GetQypypjSql()
		{
			string sql = string.Empty;

			if(QyType == "FJQY" || QyType =="SZQY" || QyType =="JLQY" || QyType =="KCQY" || QyType =="SJQY")
				sql = "select distinct pjpyqkb.prize_id ,pjpyqkb.issue_bz,pjpyqkb.cred_nam,pjpyqkb.cred_dat,pjpyqkb.cred_dept,itm_number from prize_enterp,pjpyqkb "
					+ "where prize_enterp.prize_id = pjpyqkb.prize_id and Enterprise_ID = '" + EscapeSql(EnterpriseID) + "' and (itm_number = '' or itm_number is null) ";
			else
				sql = "select distinct pjpyqkb.prize_id ,pjpyqkb.issue_bz,pjpyqkb.cred_nam,pjpyqkb.cred_dat,pjpyqkb.cred_dept,itm_number from prize_enterp,pjpyqkb "
					+ "where prize_enterp.prize_id = pjpyqkb.prize_id and Enterprise_ID = '" + EscapeSql(EnterpriseID) + "' ";

			return sql;
		}

		/// <summary>
		/// Query for the enterprise's prizes joined to cxxmjbqkb on itm_number, adding gcmc and
		/// cred_type. For the five listed codes, the itm_number must also belong to a cxxmjbqkb row
		/// whose sgdwid equals EnterpriseID; otherwise any itm_number that joins is kept.
		/// </summary>
		public string GetQypypjXmSql()
		{
			string sql = string.Empty;

			if(QyType == "FJQY" || QyType =="SZQY" || QyType =="JLQY" || QyType =="KCQY" || QyType =="SJQY")
				sql = "select distinct pjpyqkb.prize_id ,pjpyqkb.issue_bz,pjpyqkb.cred_nam,pjpyqkb.cred_dat,pjpyqkb.cred_dept,pjpyqkb.itm_number,gcmc,cred_type from prize_enterp,"
					+ "pjpyqkb,cxxmjbqkb where cxxmjbqkb.itm_number = pjpyqkb.itm_number  and prize_enterp.prize_id = pjpyqkb.prize_id and Enterprise_ID = '" 
					+ EscapeSql(EnterpriseID) + "' and  pjpyqkb.itm_number in (select itm_number  from cxxmjbqkb where sgdwid = '" + EscapeSql(EnterpriseID) + "') ";
			else
				sql = "select distinct pjpyqkb.prize_id ,pjpyqkb.issue_bz,pjpyqkb.cred_nam,pjpyqkb.cred_dat,pjpyqkb.cred_dept,pjpyqkb.itm_number,gcmc,cred_type from prize_enterp,"
					+ "pjpyqkb,cxxmjbqkb where cxxmjbqkb.itm_number = pjpyqkb.itm_number  and prize_enterp.prize_id = pjpyqkb.prize_id and Enterprise_ID = '" + EscapeSql(EnterpriseID) + "'";

			return sql;
		}

		#endregion
		#region GetQyPunish

		/// <summary>
		/// Same split as GetQypypjSql, but over penalties: the five listed QyType codes keep only
		/// penalties whose itm_number is empty or null.
		/// </summary>
		public string GetQyxzcfSql()
		{
			string sql = string.Empty;
            if(QyType=="FJQY" || QyType =="SZQY" || QyType =="JLQY" || QyType =="KCQY" || QyType =="SJQY")
				sql = "select distinct xzcfqkb.penalty_id,xzcfqkb.wfzl,xzcfqkb.cfzl,cfbm,xzcfqkb.cfrq,"
					+ "xzcfqkb.issue_bz from penalty_enterp,xzcfqkb where (penalty_enterp.penalty_id = xzcfqkb.penalty_id and Enterprise_ID = '" + EscapeSql(EnterpriseID) 
					+ "') and (xzcfqkb.itm_number = '' or xzcfqkb.itm_number is null) ";
			else
				sql = "select distinct xzcfqkb.penalty_id,xzcfqkb.wfzl,xzcfqkb.cfzl,cfbm,xzcfqkb.cfrq,"
					+ "xzcfqkb.issue_bz from penalty_enterp,xzcfqkb where (penalty_enterp.penalty_id = xzcfqkb.penalty_id and Enterprise_ID = '" + EscapeSql(EnterpriseID) + "')";

			return sql;
		}
        
		/// <summary>
		/// For the five listed codes, keeps only penalties whose itm_number appears in cxxmjbqkb
		/// with sgdwid equal to EnterpriseID. Otherwise it keeps every penalty of the enterprise;
		/// neither branch joins cxxmjbqkb, so gcmc is not selected here.
		/// </summary>
		public string GetQyxzcfXmSql()
		{
			string sql = string.Empty;

			if(QyType == "FJQY" || QyType =="SZQY" || QyType =="JLQY" || QyType =="KCQY" || QyType =="SJQY")
				sql = "select distinct xzcfqkb.penalty_id,xzcfqkb.wfzl,xzcfqkb.cfzl,cfbm,xzcfqkb.cfrq,"
					+ "xzcfqkb.issue_bz,itm_number from penalty_enterp,xzcfqkb where (penalty_enterp.penalty_id = xzcfqkb.penalty_id and Enterprise_ID = '" + EscapeSql(EnterpriseID) + "') "
					+ "and itm_number in(select itm_number from cxxmjbqkb where sgdwid = '" + EscapeSql(EnterpriseID) + "')";
			else
				sql = "select distinct xzcfqkb.penalty_id,xzcfqkb.wfzl,xzcfqkb.cfzl,cfbm,xzcfqkb.cfrq,"
					+ "xzcfqkb.issue_bz,itm_number from penalty_enterp,xzcfqkb where (penalty_enterp.penalty_id = xzcfqkb.penalty_id and Enterprise_ID = '" + EscapeSql(EnterpriseID) + "')";

			return sql;
		}

		#endregion
		#region GetRyPrize

		/// <summary>
		/// Prizes for PersonID: XMJL and ZCJL both keep only rows with an empty or null itm_number.
		/// Any other RyType, including null, which falls to default, gets every prize of the
		/// person.
		/// </summary>
		public string GetRypypjSql()
		{
			switch(RyType)
			{
				case "XMJL":
					return "select distinct pjpyqkb.prize_id ,pjpyqkb.issue_bz,pjpyqkb.cred_nam,pjpyqkb.cred_dat,pjpyqkb.cred_dept ,itm_number from prize_person,pjpyqkb "
						+ "where prize_person.prize_id = pjpyqkb.prize_id and Person_ID = '" + EscapeSql(PersonID) + "' and (itm_number ='' or itm_number is null)";
				case "ZCJL":
					return @"select distinct pjpyqkb.prize_id ,pjpyqkb.issue_bz,pjpyqkb.cred_nam,pjpyqkb.cred_dat,pjpyqkb.cred_dept,itm_number  "
					+ "from prize_person,pjpyqkb where prize_person.prize_id = pjpyqkb.prize_id and Person_ID = '" + EscapeSql(PersonID) + "' and (itm_number ='' or itm_number is null)";
				default:
					return @"select distinct pjpyqkb.prize_id ,pjpyqkb.issue_bz,pjpyqkb.cred_nam,pjpyqkb.cred_dat,pjpyqkb.cred_dept,itm_number  "
					+ "from prize_person,pjpyqkb where prize_person.prize_id = pjpyqkb.prize_id and Person_ID = '" + EscapeSql(PersonID) + "' ";
			}
		}

		/// <summary>
		/// XMJL limits itm_number to cxxmjbqkb rows whose xmjlid is PersonID, and ZCJL to rows
		/// whose jlgcsid is PersonID. Any other RyType takes every itm_number that joins to
		/// cxxmjbqkb.
		/// </summary>
		public string GetRypypjXmSql()
		{
			switch(RyType)
			{
				case "XMJL":
					return @"select distinct pjpyqkb.prize_id ,pjpyqkb.issue_bz,pjpyqkb.cred_nam,pjpyqkb.cred_dat,pjpyqkb.cred_dept ,pjpyqkb.itm_number,gcmc,cred_type from prize_person,pjpyqkb,cxxmjbqkb "
								+ "where cxxmjbqkb.itm_number = pjpyqkb.itm_number and prize_person.prize_id = pjpyqkb.prize_id and Person_ID = '" + EscapeSql(PersonID) + "' and pjpyqkb.itm_number "
								+ " in (select itm_number from cxxmjbqkb where xmjlid = '" + EscapeSql(PersonID) + "')";
				case "ZCJL":
					return @"select distinct pjpyqkb.prize_id ,pjpyqkb.issue_bz,pjpyqkb.cred_nam,pjpyqkb.cred_dat,pjpyqkb.cred_dept,pjpyqkb.itm_number,gcmc,cred_type "
						+ " from prize_person,pjpyqkb,cxxmjbqkb where cxxmjbqkb.itm_number = pjpyqkb.itm_number and prize_person.prize_id = pjpyqkb.prize_id and Person_ID = '"
						+ EscapeSql(PersonID) + "'and pjpyqkb.itm_number  in (select itm_number from cxxmjbqkb where jlgcsid = '" 
						+ EscapeSql(PersonID) + "')";
				default:
					return "select distinct pjpyqkb.prize_id ,pjpyqkb.issue_bz,pjpyqkb.cred_nam,pjpyqkb.cred_dat,pjpyqkb.cred_dept ,pjpyqkb.itm_number,gcmc,cred_type from prize_person,"
						+ "pjpyqkb,cxxmjbqkb where cxxmjbqkb.itm_number = pjpyqkb.itm_number and prize_person.prize_id = pjpyqkb.prize_id and Person_ID = '" + EscapeSql(PersonID) + "'";
			}
		}

		#endregion
		#region GetRyPunish

		/// <summary>
		/// As in GetRypypjSql, XMJL and ZCJL keep only penalties with an empty or null itm_number;
		/// other types get all of the person's penalties.
		/// </summary>
		public string GetRyxzcfSql()
		{
			switch(RyType)
			{
				case "XMJL":
					return "select distinct xzcfqkb.penalty_id,xzcfqkb.wfzl,cfbm,xzcfqkb.cfzl,xzcfqkb.cfrq,xzcfqkb.issue_bz from penalty_person,xzcfqkb where (penalty_person.penalty_id = xzcfqkb.penalty_id and Person_ID = '" + EscapeSql(PersonID) + "') and (itm_number ='' or itm_number is null) ";
				case "ZCJL":
					return "select distinct xzcfqkb.penalty_id,xzcfqkb.wfzl,cfbm,xzcfqkb.cfzl,xzcfqkb.cfrq,xzcfqkb.issue_bz from penalty_person,xzcfqkb where (penalty_person.penalty_id = xzcfqkb.penalty_id and Person_ID = '" + EscapeSql(PersonID) + "') and (itm_number ='' or itm_number is null) ";
				default:
					return "select distinct xzcfqkb.penalty_id,xzcfqkb.wfzl,cfbm,xzcfqkb.cfzl,xzcfqkb.cfrq,xzcfqkb.issue_bz from penalty_person,xzcfqkb where (penalty_person.penalty_id = xzcfqkb.penalty_id and Person_ID = '" + EscapeSql(PersonID) + "')";
			}
		}

		/// <summary>
		/// Mirrors GetRypypjXmSql for penalties: it filters on xmjlid for XMJL and on jlgcsid for
		/// ZCJL, with no extra filter otherwise.
		/// </summary>
		public string GetRyxzcfXmSql()
		{
			switch(RyType)
			{
				case "XMJL":
					return "select distinct xzcfqkb.penalty_id,xzcfqkb.wfzl,xzcfqkb.cfzl,cfbm,xzcfqkb.cfrq,xzcfqkb.issue_bz,xzcfqkb.itm_number,gcmc from penalty_person,xzcfqkb,cxxmjbqkb where cxxmjbqkb.itm_number = xzcfqkb.itm_number and penalty_person.penalty_id = xzcfqkb.penalty_id and Person_ID = '" 
							+ EscapeSql(PersonID) + "' and xzcfqkb.itm_number in(select itm_number from cxxmjbqkb where xmjlid = '" + EscapeSql(PersonID) + "')";
				case "ZCJL":
					return "select distinct xzcfqkb.penalty_id,xzcfqkb.wfzl,xzcfqkb.cfzl,cfbm,xzcfqkb.cfrq,xzcfqkb.issue_bz,xzcfqkb.itm_number,gcmc from penalty_person,xzcfqkb,cxxmjbqkb where cxxmjbqkb.itm_number = xzcfqkb.itm_number and penalty_person.penalty_id = xzcfqkb.penalty_id and Person_ID = '" 
							+ EscapeSql(PersonID) + "' and xzcfqkb.itm_number in(select itm_number from cxxmjbqkb where jlgcsid = '" + EscapeSql(PersonID) + "')";
				default:
					return "select distinct xzcfqkb.penalty_id,xzcfqkb.wfzl,xzcfqkb.cfzl,cfbm,xzcfqkb.cfrq,xzcfqkb.issue_bz,xzcfqkb.itm_number,gcmc from penalty_person,xzcfqkb,cxxmjbqkb where cxxmjbqkb.itm_number = xzcfqkb.itm_number and penalty_person.penalty_id = xzcfqkb.penalty_id and Person_ID = '" 
							+ EscapeSql(PersonID) + "'";
			}
		}

		#endregion
		#region GetViewRight
		/// <summary>
		/// Doubles single quotes for use inside a quoted SQL literal; null stays null.
		/// </summary>
		private static string EscapeSql(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		private void GetUserInfo()
		{
			// LoginName is always GUEST here, so these two values are GUEST's login ID and user
			// type.
			string sql = @"select loginID from UserInfo where loginName = '" + EscapeSql(LoginName) + "'";
			LoginID = m_webplat.ExeSqlForString(sql);

			sql = @"select UserType from UserInfo where loginName = '" + EscapeSql(LoginName) + "'";
			LoginType = m_webplat.ExeSqlForString(sql);

			// The QyType read from the enterprise row replaces the one given to the constructor,
			// and the Qy query methods use this replacement.
			sql = @"select QyType from qyjbqkb where Enterprise_ID ='" + EscapeSql(EnterpriseID) + "'";
			QyType = m_scic.ExeSqlForString(sql);

			sql = @"select enterp_nam from qyjbqkb where Enterprise_ID ='" + EscapeSql(EnterpriseID) + "'";
			EnterpriseName = m_scic.ExeSqlForString(sql);

			sql = @"select name from ryjbqkb where person_id = '" + EscapeSql(PersonID) + "'";
			PersonName = m_scic.ExeSqlForString(sql);

			// Runs last because it needs LoginID, which the first query above sets.
			this.GetUserRight();
		}

		/// <summary>
		/// Sets HasViewRight when any role of LoginID, matched on the enterprise's qyfl and QyType,
		/// grants view, edit or verify. If there is no qyjbqkb row, it returns early and
		/// HasViewRight stays false.
		/// </summary>
		private void GetUserRight()
		{
			string sql = "Select * From qyjbqkb Where Enterprise_ID ='" + EscapeSql(EnterpriseID) + "'";
			DataSet ds = m_scic.ExeSqlForDataSet(sql,"qyjbqkb");
			if(ds.Tables["qyjbqkb"].Rows.Count == 0)
				return;
			dr = ds.Tables["qyjbqkb"].Rows[0];

			// The role filter takes qyfl and QyType from the enterprise row itself, not from the
			// QyType property.
			sql = @"select * from QyRy_RoleRights where RoleId in (select RoleId from UserRoles where loginID = '" + EscapeSql(LoginID) + "') and qyfl ='" + EscapeSql(dr["qyfl"].ToString()) + "' and qyType = '" + EscapeSql(dr["QyType"].ToString()) + "'";

			ds = m_webplat.ExeSqlForDataSet(sql,"QyRyRoleRights");
			int i = ds.Tables["QyRyRoleRights"].Rows.Count;
			// Once a slot is true it is no longer re-read, so each flag is an OR over all matching
			// rows. For example, rows (view false, edit true) and (view true, edit false) give
			// view true and edit true.
			bool[] rights = new bool[3];

			for(int j = 0;j <= i -1;j++)
			{
				if(rights[0] == false)
					rights[0] = ds.Tables["QyRyRoleRights"].Rows[j]["Right_View"].ToString().Equals("True");
				if(rights[1] == false)
					rights[1] = ds.Tables["QyRyRoleRights"].Rows[j]["Right_Edit"].ToString().Equals("True");
				if(rights[2] == false)
					rights[2] = ds.Tables["QyRyRoleRights"].Rows[j]["Right_Verify"].ToString().Equals("True");
			}
			// Any one of the three rights grants viewing; nothing here sets the flag back to
			// false.
			if(rights[0] || rights[1] || rights[2])
				HasViewRight = true;
		}
		#endregion
		#endregion

		#region 属性区域
		public string ConnectionStringSCIC50
		{
			get{return m_connectionString;}
			set{m_connectionString = value;}
		}
		public string EnterpriseID
		{
			get{return m_enterpriseID;}
			set{m_enterpriseID = value;}
		}
		public string EnterpriseName
		{
			get{return m_enterpriseName;}
			set{m_enterpriseName = value;}
		}
		public bool HasViewRight
		{
			get{return m_hasViewRight;}
			set{m_hasViewRight = value;}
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
		public string PersonID
		{
			get{return m_personID;}
			set{m_personID = value;}
		}
		public string PersonName
		{
			get{return m_personName;}
			set{m_personName = value;}
		}
		public string QyType
		{
			get{return m_qyType;}
			set{m_qyType = value;}
		}

		public string RyType
		{
			get{return m_ryType;}
			set{m_ryType = value;}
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
