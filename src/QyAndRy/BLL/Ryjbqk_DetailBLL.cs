/*
 * Loads, checks and saves a person's basic record in table ryjbqkb. The constructor opens the
 * SCICDB and WebPlatDB connections and calls InitInfo, which loads the enterprise and person names
 * and decides HasEditRight; Dispose closes the connections. Saving first checks required fields,
 * then rejects an ID number (sfzh) already held by another person of the same type. It then
 * updates the record for PersonID, or, when PersonID is empty, inserts one with a generated
 * Person_ID, which is stored back into PersonID.
 */
using System;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using SkySword.Web.UI;
using MQCN.Web.Help;

namespace EntPerson.QyAndRy.BLL
{
	/// <summary>
	/// Ryjbqk_DetailBLL 的摘要说明。
	/// </summary>
	public class Ryjbqk_DetailBLL
	{	
		#region 成员变量

		private string m_enterpName;
		private string m_enterpriseID;
		private bool m_hasEditRight;
		private string m_personID;
		private string m_personName;
		//人员类型
		private string m_rylx;
		private QyAndRyUser userInfo;
		
		#endregion

		
		#region 属性

		public string EnterpName
		{
			get{return m_enterpName;}
			set{m_enterpName = value;}
		}

		public string EnterpriseID
		{
			get{return m_enterpriseID;}
			set{m_enterpriseID = value;}
		}
		public bool HasEditRight
		{
			get{return m_hasEditRight;}
			set{m_hasEditRight = value;}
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
		
		public string RyType
		{
			get{return m_rylx;}
			set{m_rylx = value;}
		}

		public QyAndRyUser UserInfo
		{
			get{return userInfo;}
			set{userInfo = value;}
		}
		
		
		#endregion
		
		#region 方法
		
		public Ryjbqk_DetailBLL(string loginNameStr,string enterpriseIDStr,string personIDStr,string ryType)
		{	
			RyType = ryType;
			//创建用户登录信息类
			UserInfo = new QyAndRyUser(loginNameStr,"ADMIN");
			UserInfo.SCICDB.Open();
			UserInfo.WebPlatDB.Open();			

			InitInfo(enterpriseIDStr,personIDStr);			
		}

		/// <summary>
		/// Doubles single quotes so a value cannot end its SQL literal early; null is returned
		/// unchanged.
		/// </summary>
		private static string EscapeSql(string value)
		{
			if (value == null)
				return null;
			return value.Replace("'", "''");
		}

		/// <summary>
		/// Finds the enterprise name of any person of the given type with this sfzh; a non-empty
		/// argPerson_ID excludes that person, so re-saving a record does not clash with itself.
		/// Returns a message naming the enterprise, or empty when none is found.
		/// </summary>
		private string CheckExistSfzh(string argSfzh,string argRyType,string argPerson_ID)
		{
			string sqlStr;

			sqlStr = "SELECT qyjbqkb.enterp_nam "
				+ "FROM qyjbqkb, ryjbqkb "
				+ "WHERE qyjbqkb.Enterprise_ID = ryjbqkb.Enterprise_ID "
				+ "AND ryjbqkb.RyType = '"+EscapeSql(argRyType)+"' "
				+ "AND ryjbqkb.sfzh = '"+EscapeSql(argSfzh)+"'";
			if(argPerson_ID != string.Empty)
			{
				sqlStr = sqlStr + " AND Person_ID <> '" + EscapeSql(argPerson_ID) + "'";
			}
			
			string enterpName;

			enterpName = UserInfo.SCICDB.ExeSqlForString(sqlStr);
			if( UserInfo.SCICDB.ExeSqlForString(sqlStr) != string.Empty)
				return "该人员身份证号在 " + enterpName + " 中已存在！";
			else
				return string.Empty;
		}

		public void Dispose()
		{
			UserInfo.SCICDB.Close();
			UserInfo.WebPlatDB.Close();
		}
		
		/// <summary>
		/// For "企业用户" logins, a new person (empty PersonID) is editable, and an existing one only
		/// while issue_bz reads exactly "False"; any other value, empty included, leaves false. For
		/// "管理用户" logins, either right_verify or right_edit equal to "True" for a matching role
		/// grants edit.
		/// </summary>
		private void GetHasEditRight()
		{		
			HasEditRight = false;
			if (UserInfo.LoginType == "企业用户")
			{
				if(this.PersonID == "")
				{
					HasEditRight = true;
				}
				else
				{
					string sqlstr = "select issue_bz from ryjbqkb where Person_ID = '" + EscapeSql(PersonID) + "'"; 
					string issue_bz = UserInfo.SCICDB.ExeSqlForString(sqlstr);
					if(issue_bz != "False")
					{
						return;
					}
					else
					{
						HasEditRight = true;
					}
				}
			}
			else if (UserInfo.LoginType == "管理用户")
			{
				string sqlstr = "select qyFl from qyjbqkb where Enterprise_ID = '" + EscapeSql(EnterpriseID) + "'"; 
				string CompPropertyStr = UserInfo.SCICDB.ExeSqlForString(sqlstr);
				sqlstr = "select QyType from qyjbqkb where Enterprise_ID = '" + EscapeSql(EnterpriseID) + "'"; 
				string CompTypeStr = UserInfo.SCICDB.ExeSqlForString(sqlstr);

				sqlstr = "select right_verify from QyRy_RoleRights where RoleId in (select RoleId from UserRoles where loginID = '"+ EscapeSql(UserInfo.LoginID)+ "') and qyFl ='"+EscapeSql(CompPropertyStr) + "' and qyType = '" + EscapeSql(CompTypeStr) + "'";
				string rightCheck=UserInfo.WebPlatDB.ExeSqlForString(sqlstr);
				sqlstr = "select right_edit from QyRy_RoleRights where RoleId in (select RoleId from UserRoles where loginID = '"+ EscapeSql(UserInfo.LoginID)+ "') and qyFl ='"+EscapeSql(CompPropertyStr) + "' and qyType = '" + EscapeSql(CompTypeStr) + "'";
				string rightEdit=UserInfo.WebPlatDB.ExeSqlForString(sqlstr);
				if(rightCheck == "True" || rightEdit== "True")
				{
					HasEditRight = true;
				}
				
			}
		}
		
		/// <summary>
		/// Builds NodeID from settings + type code + a 7-digit serial. The serial is one past the
		/// largest 7-character value at positions 11 to 17 among IDs of that type, e.g. "0000041"
		/// becomes 42 and then "0000042"; with none found it is "0000001". The serial lines up with
		/// the prefix only when NodeID plus the type code take ten characters, and Int32.Parse
		/// throws if those characters are not digits.
		/// </summary>
		private string GetRyNum(string rylxStr)
		{
			string myNodeId = ConfigurationSettings.AppSettings["NodeID"];
			string reNum = myNodeId + rylxStr;
			string sqlStr;
			sqlStr = "select Max(substring(Person_Id,11,7)) as MaxNum from ryjbqkb where len(substring(Person_Id,11,7))=7 and ryType = '" + EscapeSql(rylxStr) + "'";
			string maxNum = SparkFunction2.CheckNullToEmpty(UserInfo.SCICDB.ExeSqlForString(sqlStr));
			if (maxNum=="")
				return reNum + "0000001";
			else return reNum + Convert.ToString(Int32.Parse(maxNum)+1).PadLeft(7,'0');
		}

		/// <summary>
		/// EnterpriseID and PersonID must be set before GetHasEditRight, which reads both.
		/// </summary>
		private void InitInfo(string enterpriseIDStr,string personIDStr)
		{
			EnterpriseID = enterpriseIDStr;
			string sqlstr = "select enterp_nam from qyjbqkb where Enterprise_ID = '" + EscapeSql(EnterpriseID) + "'";
			EnterpName = UserInfo.SCICDB.ExeSqlForString(sqlstr);
			
			PersonID = personIDStr;
			sqlstr = "select name from ryjbqkb where Person_ID = '" + EscapeSql(PersonID) + "'";
			PersonName = UserInfo.SCICDB.ExeSqlForString(sqlstr);
			
			GetHasEditRight();			
		}
		
		public void LoadChildControlValues( Control parentControl )
		{
			string mySql = "select * from ryjbqkb where Person_ID = '" + EscapeSql(PersonID) + "'";
			DataSet ds = UserInfo.SCICDB.ExeSqlForDataSet(mySql, "ryjbqkb");
			MQCN.Web.Help.SparkFunction2.LoadChildControlValuesFromDS( parentControl, ds ) ;
		}
		
		public void LoadDropDownListItems(DropDownList argDropDownList)
		{
			string sqlStr = string.Empty;
			switch (argDropDownList.ID.ToUpper())
			{
				case "DROPDOWNLIST_ZC"	:sqlStr = "select techni_title from d_TechPost order by techni_num";break;
				case "DROPDOWNLIST_ZW"	:sqlStr = "select entp_duty from d_EntpDuty order by entp_num";break;
				case "NONULLDROPDOWNLIST_RYTYPE"	:sqlStr = "select rymc, rydh from d_rylx order by RecID";break;
			}
			// Clearing first keeps repeated calls from duplicating items; an unmatched control ID
			// leaves sqlStr empty.
			argDropDownList.Items.Clear();
			MQCN.Web.Help.SparkFunction2.LoadDropDownListItems(sqlStr, argDropDownList, UserInfo.SCICDB);			
		}
		
		/// <summary>
		/// Returns the CheckNull or duplicate-sfzh message, or an alert script; after an insert the
		/// script also reloads the parent frame with the new Person_ID, Enterprise_ID and type.
		/// </summary>
		public string SaveChildControlValues(Control parentControl,DropDownList dwRylx,string argSfzh)
		{
			string checkResult = string.Empty;
			string sqlStr;
			DataSet ds;
			DataRow dr;

			checkResult = SparkFunction2.CheckNull(parentControl);			
			if (checkResult != string.Empty)
				return checkResult;	

			if(this.PersonID != "")
			{
				// Passing PersonID excludes this person's own record from the duplicate check.
				checkResult = CheckExistSfzh(argSfzh,dwRylx.SelectedValue,PersonID);
				if (checkResult != string.Empty)
					return checkResult;	

				sqlStr = "select * from ryjbqkb where Person_ID = '" + EscapeSql(this.PersonID) + "' ";
				ds = UserInfo.SCICDB.ExeSqlForDataSet (sqlStr,"Table");
				// Throws if no row matches PersonID.
				dr=ds.Tables["Table"].Rows[0];
				SparkFunction2.SaveChildControlValuesToDR(parentControl,dr);
				UserInfo.SCICDB.Update(sqlStr, "Table", ds);
				return "<script>alert(\"保存成功!\");</script>";
			}
			else
			{
				checkResult = CheckExistSfzh(argSfzh,dwRylx.SelectedValue,string.Empty);
				if (checkResult != string.Empty)
					return checkResult;	
				
				sqlStr = "select * from ryjbqkb where 1 = 2";
				ds = UserInfo.SCICDB.ExeSqlForDataSet(sqlStr, "Table");
				dr=ds.Tables["Table"].NewRow();
				ds.Tables[0].Rows.Add(dr);
				SparkFunction2.SaveChildControlValuesToDR(parentControl,dr);
				// ParentNode and NodeID come from application settings.
				ds.Tables[0].Rows[0]["ParentNode"]	= ConfigurationSettings.AppSettings["ParentNode"];
				ds.Tables[0].Rows[0]["NodeID"]		= ConfigurationSettings.AppSettings["NodeID"];
				ds.Tables[0].Rows[0]["Enterprise_ID"]	= this.EnterpriseID;
				// The generated ID goes both into the row and into PersonID, which the returned
				// script then uses.
				ds.Tables[0].Rows[0]["Person_ID"]	= this.PersonID = GetRyNum(dwRylx.SelectedValue);
				ds.Tables[0].Rows[0]["issue_bz"]	= 0;
				UserInfo.SCICDB.Update(sqlStr, "Table", ds);
				return "<script>alert(\"新增成功!\");parent.location='RyEditFrame.aspx?PAGE=JBQK&Person_ID=" + this.PersonID + "&Enterprise_ID=" + this.EnterpriseID + "&RYTYPE=" + dwRylx.SelectedValue + "';</script>";				
			}
		}
		#endregion	
	}
}
