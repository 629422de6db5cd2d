/*
 * Loads and saves an enterprise's basic information. The constructor fixes the operate type to
 * "ADMIN", builds a QyAndRyUser, reads name, type and class from qyjbqkb, works out HasEditRight,
 * and then opens the SCICDB and WebPlatDB connections that Dispose closes. Page code fills three
 * control groups from qyjbqkb, wdqyfjxxb and the main qyzzqkb row, and SaveChildControlValues
 * validates them and writes them back. When the enterprise type changes, the save also gives the
 * enterprise a new Enterprise_ID across related tables and clears or deletes data tied to its old
 * type.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using MQCN.Web.Help;
using DBHandler;

namespace EntPerson.QyAndRy.BLL
{
	/// <summary>
	/// 页面功能：
	///		数据Binding、更新数据、删除数据等关于数据层的处理
	/// </summary>
	public class Qyjbqk_DetailBLL
	{
		#region 构造方法
		/// <summary>
		/// 构造方法
		/// </summary>
		public Qyjbqk_DetailBLL(string loginNameStr,string enterpriseIDStr)
		{
			// The operate type must be set before QyAndRyUser is built from it, and UserInfo must
			// exist before InitEnterpInfo queries through it.
			GetOperateType();
			userInfo = new QyAndRyUser(loginNameStr,m_operateType);
			InitEnterpInfo(enterpriseIDStr);
			userInfo.SCICDB.Open();
			userInfo.WebPlatDB.Open();
		}

		/// <summary>
		/// 关闭数据库连接
		/// </summary>
		public void Dispose()
		{
			// Closes both connections opened in the constructor; the page has to call this itself.
			UserInfo.SCICDB.Close();
			UserInfo.WebPlatDB.Close();
		}
		#endregion

		/// <summary>
		/// 转义SQL字符串中的单引号
		/// </summary>
		private static string SqlEscape(string value)
		{
			// Doubles single quotes for use inside a quoted SQL literal, e.g. a'b becomes a''b;
			// null stays null.
			return value == null ? null : value.Replace("'", "''");
		}

		#region 单位属性

		#region 访问器

		/// <summary>
		/// 企业ID
		/// </summary>
		private string m_enterpriseID;

		/// <summary>
		/// 企业ID
		/// </summary>
		public string EnterpriseID
		{
			get 
			{ 
				return m_enterpriseID;  
			} 
			set 
			{ 
				m_enterpriseID = value;  
			}
		}

		/// <summary>
		/// 企业名称
		/// </summary>
		private string m_enterpName;

		/// <summary>
		/// 企业名称
		/// </summary>
		public string EnterpName
		{
			get 
			{ 
				return m_enterpName;  
			} 
			set 
			{ 
				m_enterpName = value;  
			}
		}

		/// <summary>
		/// 是否可维护该企业
		/// </summary>
		private bool m_hasEditRight;

		/// <summary>
		/// 是否可维护该企业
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
		/// 操作类型（ADMIN表示MQCN管理员，ENTER表示企业管理员）
		/// </summary>
		private string m_operateType;

		/// <summary>
		/// 操作类型（ADMIN表示MQCN管理员，ENTER表示企业管理员）
		/// </summary>
		public string OperateType
		{
			get 
			{ 
				return m_operateType;  
			} 
			set 
			{ 
				m_operateType = value;  
			}
		}

		/// <summary>
		/// 企人员管理个人信息属性
		/// </summary>
		private QyAndRyUser userInfo;

		/// <summary>
		/// 企人员管理个人信息属性
		/// </summary>
		public QyAndRyUser UserInfo
		{
			get 
			{ 
				return userInfo;  
			} 
			set 
			{ 
				userInfo = value;  
			}
		}

		/// <summary>
		/// 企业类型
		/// </summary>
		private string m_qylx;

		/// <summary>
		/// 企业类型
		/// </summary>
		public string QyLxUrl
		{
			get 
			{ 
				return m_qylx;  
			} 
			set 
			{ 
				m_qylx = value;  
			}
		}

		/// <summary>
		/// 企业分类
		/// </summary>
		private string m_qyFl;

		/// <summary>
		/// 企业分类
		/// </summary>
		public string QyFl
		{
			get 
			{ 
				return m_qyFl;  
			} 
			set 
			{ 
				m_qyFl = value;  
			}
		}

		#endregion

		/// <summary>
		/// 得到操作类型
		/// </summary>
		private void GetOperateType()
		{
			// Every instance is therefore built with "ADMIN".
			m_operateType = "ADMIN";  //注意：此版本暂只允许MQCN管理员维护企业基本信息
		}

		/// <summary>
		/// 初始化企业信息
		/// </summary>
		/// <param name="enterpriseIDStr">企业ID</param>
		private void InitEnterpInfo(string enterpriseIDStr)
		{
			EnterpriseID = enterpriseIDStr;

			//获取企业名称
			string strSql = "select enterp_nam from qyjbqkb where Enterprise_ID = '"+ SqlEscape(EnterpriseID) +"'";
			EnterpName = UserInfo.SCICDB.ExeSqlForString(strSql); 

			//获取企业类型
			strSql = "select QyType from qyjbqkb where Enterprise_ID = '"+ SqlEscape(EnterpriseID) +"'";
			// This type, kept in m_qylx, is later compared with newQylx to detect a type change on
			// save.
			QyLxUrl = UserInfo.SCICDB.ExeSqlForString(strSql); 

			//获取企业分类
			strSql = "select QyFl from qyjbqkb where Enterprise_ID = '"+ SqlEscape(EnterpriseID) +"'";
			// GetHasEditRight reads qyfl again itself rather than using this property.
			QyFl = userInfo.SCICDB.ExeSqlForString(strSql); 
	
			//获取是否可读写该企业
			GetHasEditRight();
		}

		/// <summary>
		/// 获取是否可维护该企业
		/// </summary>
		private void GetHasEditRight()
		{	
			// Starts false; only "企业用户" and "管理用户" logins can turn it on.
			HasEditRight = false;
			if (UserInfo.LoginType == "企业用户")
			{
				string strSql="";
				//被标记为下户的企业不允许修改
				strSql = "select issue_bz from qyjbqkb where Enterprise_ID = '"+ SqlEscape(EnterpriseID) +"'";
				string issueBzStr = UserInfo.SCICDB.ExeSqlForString(strSql); 
				// An enterprise login may edit only while issue_bz reads "False"; any other text,
				// including empty, keeps the enterprise read-only.
				if (issueBzStr == "False")
					HasEditRight = true;
			}
			else if (UserInfo.LoginType == "管理用户")
			{
				string strSql="";
				string qyfl;
				strSql = "select qyfl from qyjbqkb where Enterprise_ID = '"+ SqlEscape(EnterpriseID) +"'";
				qyfl = UserInfo.SCICDB.ExeSqlForString(strSql); 

				string rightEditstr,rightVerifystr;

				strSql = "select right_verify from QyRy_RoleRights where RoleId in (select RoleId from UserRoles where loginID = '"+ SqlEscape(UserInfo.LoginID) +"') and qyfl ='"+ SqlEscape(qyfl)+"' and qyType = '"+ SqlEscape(QyLxUrl)+"'";
				rightVerifystr = UserInfo.WebPlatDB.ExeSqlForString(strSql); 

				strSql = "select right_edit from QyRy_RoleRights where RoleId in (select RoleId from UserRoles where loginID = '"+ SqlEscape(UserInfo.LoginID) +"') and qyfl ='"+ SqlEscape(qyfl)+"' and qyType = '"+ SqlEscape(QyLxUrl)+"'";
				// Managers are not limited by issue_bz; either right reading "True" grants edit.
				rightEditstr = UserInfo.WebPlatDB.ExeSqlForString(strSql); 

				//暂时将“被标记为下户的企业不允许修改”这一约束条件去掉 以便修改
				if (rightVerifystr == "True" || rightEditstr == "True")
					HasEditRight = true;

			}
		}
		#endregion

		#region 页面初始化基本操作

		/// <summary>
		/// 加载下拉菜单列表项
		/// </summary>
		/// <param name="parentControl">所要加载项目的下拉菜单所在的父控件</param>
		public void LoadDropDownListItems(Control parentControl)
		{
			// SparkFunction2 finds and fills the drop-down lists under parentControl itself, using
			// SCICDB.
			SparkFunction2.LoadDropDownListItems(parentControl, UserInfo.SCICDB);	
		}

		/// <summary>
		/// 根据父控件窗口加载控件值
		/// </summary>
		/// <param name="parentControl">父控件窗口</param>
		public void LoadChildControlValues(Control parentControl, Control parentControlWdqy, Control parentControlQyzz)
		{
			//得到查询语句
			string strSql=string.Empty;
			strSql = "select * from qyjbqkb where Enterprise_ID = '"+ SqlEscape(EnterpriseID) +"'";

			//执行返回数据集
			DataSet qyjbqkbDS;			
			// Each of the three control groups is filled from its own table keyed by
			// Enterprise_ID; the qualification group uses only the row marked "主项".
			qyjbqkbDS = UserInfo.SCICDB.ExeSqlForDataSet(strSql,"qyjbqkb");
			
			//显示详细数据
			SparkFunction2.LoadChildControlValuesFromDS(parentControl,qyjbqkbDS);

			//外地常驻企业附加信息
			strSql = "select * from wdqyfjxxb where Enterprise_ID = '"+ SqlEscape(EnterpriseID) +"'";
			qyjbqkbDS = userInfo.SCICDB.ExeSqlForDataSet(strSql, "wdqyfjxxb" );
			SparkFunction2.LoadChildControlValuesFromDS(parentControlWdqy,qyjbqkbDS);

			//企业资质
			strSql = "SELECT * FROM qyzzqkb WHERE Enterprise_ID = '"+ SqlEscape(EnterpriseID) +"' AND MainFlag = '主项'";
			qyjbqkbDS = userInfo.SCICDB.ExeSqlForDataSet(strSql, "Qyzz" );
			SparkFunction2.LoadChildControlValuesFromDS(parentControlQyzz,qyjbqkbDS);
		}
		#endregion

		#region 保存功能
		/// <summary>
		/// 保存所填内容到数据库
		/// </summary>
		/// <param name="parentControl">父控件窗口</param>
		public string SaveChildControlValues(string newQylx, string newQyfl,Control parentControl, Control parentControlWdqy, Control parentControlQyzz)
		{
			//声明变量
			string strSql=string.Empty;
			string checkResult = string.Empty;
			DataSet ds = new DataSet();

			//检查是否为空
			checkResult = SparkFunction2.CheckNull(parentControl);
			// The main panel is checked first. The wdqy panel is checked only for "外地常驻企业", so its
			// blank fields also stop the save before anything is written.
			if (!checkResult.Equals(string.Empty))
				return checkResult;
			//外地常驻企业附加信息也在保存任何数据之前检查
			if (newQyfl == "外地常驻企业")
				checkResult = SparkFunction2.CheckNull(parentControlWdqy);
			// checkResult is still "" here when the second check was skipped.
			if (!checkResult.Equals(string.Empty))
				return checkResult;
			
			//查找对应的企业记录
			strSql = "select * from qyjbqkb where Enterprise_ID = '"+ SqlEscape(EnterpriseID) +"'";
			ds = UserInfo.SCICDB.ExeSqlForDataSet(strSql,"Table");

			//保存
			DataRow rowQyjbqk = ds.Tables["Table"].Rows[0];
			SparkFunction2.SaveChildControlValuesToDR(parentControl,rowQyjbqk);
			UserInfo.SCICDB.Update(strSql,"Table",ds);

			//保存企业资质
			strSql = "select * from qyzzqkb where Enterprise_ID = '"+ SqlEscape(EnterpriseID) +"' AND MainFlag = '主项'";
			ds = UserInfo.SCICDB.ExeSqlForDataSet(strSql, "Table");
			DataRow rowQyzz;
			// If no main qualification row exists yet, a new one gets MainFlag "主项", the same
			// filter used to load it, and issue_bz 0.
			if (ds.Tables["Table"].Rows.Count == 0)
			{
				//新添加
				rowQyzz = ds.Tables["Table"].NewRow();
				rowQyzz["Enterprise_ID"] = EnterpriseID;
				rowQyzz["MainFlag"] = "主项";
				rowQyzz["issue_bz"] = 0;
				ds.Tables["Table"].Rows.Add(rowQyzz);
			}
			else
			{
				//更新
				rowQyzz = ds.Tables["Table"].Rows[0];
			}
			SparkFunction2.SaveChildControlValuesToDR(parentControlQyzz, rowQyzz);
			UserInfo.SCICDB.Update(strSql,"Table",ds);


			if(newQyfl == "外地常驻企业")
			{
			// Returns "" on success; a message returns early and skips the type change, though
			// qyjbqkb and qyzzqkb are already saved.
			string fjxxCheckResult = SaveWdqyFjxx(parentControlWdqy);
			
			if (fjxxCheckResult.Equals(string.Empty))
				checkResult = "<script>alert(\"保存成功!\");parent.window.close();</script>";
			else
				return fjxxCheckResult;
			} 
			else
				checkResult="<script>alert(\"保存成功!\");parent.window.close();</script>";


			
			//企业类型更改
			if (newQylx != m_qylx)
			{
				// 首先按照节点ID和修改类型重新生成一个企业ID
				string idNew = System.Configuration.ConfigurationSettings.AppSettings["NodeID"] + newQylx;
				
				// Takes the largest 7 characters from position 11 among IDs of the new type,
				// compared as text; for equal-length digit strings this matches numeric order. For
				// example, "0000041" gives 41 + 1 = 42, padded to "0000042", and no match gives
				// "0000001". int.Parse throws if those characters are not digits.
				strSql = "SELECT MAX(SUBSTRING(Enterprise_ID, 11, 7)) AS EnMax FROM qyjbqkb WHERE LEN(SUBSTRING(Enterprise_ID, 11, 7)) = 7 AND QyType = '" + SqlEscape(newQylx) + "'";
				string maxStr = SparkFunction2.CheckNullToEmpty(UserInfo.SCICDB.ExeSqlForString(strSql));
				if (maxStr == "")
					idNew += "0000001";
				else
					idNew += Convert.ToString(int.Parse(maxStr) + 1).PadLeft(7, '0');

				// 企业ID可能在若干个表中重复出现
				strSql = @"UPDATE qyjbqkb SET Enterprise_ID = '" + SqlEscape(idNew) + @"' WHERE Enterprise_ID = '" + SqlEscape(EnterpriseID) + @"';UPDATE wdqyfjxxb SET Enterprise_ID = '" + SqlEscape(idNew) + @"' WHERE Enterprise_ID = '" + SqlEscape(EnterpriseID) + @"';UPDATE qyzzqkb SET Enterprise_ID = '" + SqlEscape(idNew) + @"' WHERE Enterprise_ID = '" + SqlEscape(EnterpriseID) + @"';UPDATE qyglzsb SET Enterprise_ID = '" + SqlEscape(idNew) + @"' WHERE Enterprise_ID = '" + SqlEscape(EnterpriseID) + @"';UPDATE ryjbqkb SET Enterprise_ID = '" + SqlEscape(idNew) + @"' WHERE Enterprise_ID = '" + SqlEscape(EnterpriseID) + @"';UPDATE prize_enterp SET Enterprise_ID = '" + SqlEscape(idNew) + @"' WHERE Enterprise_ID = '" + SqlEscape(EnterpriseID) + @"';UPDATE penalty_enterp SET Enterprise_ID = '" + SqlEscape(idNew) + @"' WHERE Enterprise_ID = '" + SqlEscape(EnterpriseID) + @"';UPDATE zlaccident_enterp SET Enterprise_ID = '" + SqlEscape(idNew) + @"' WHERE Enterprise_ID = '" + SqlEscape(EnterpriseID) + @"';UPDATE aqaccident_enterp SET Enterprise_ID = '" + SqlEscape(idNew) + @"' WHERE Enterprise_ID = '" + SqlEscape(EnterpriseID) + @"'";
				// One batch renames the ID in nine tables. The object's EnterpriseID keeps the old
				// value, which the statements below rely on.
				UserInfo.SCICDB.ExeSql(strSql);

				// 企业类型修改后，与该企业关联的标识与说明数据要么将被删去，要么将在相应的标识处被置为空
				strSql = string.Empty;
				// m_qylx still holds the old type, so the project columns cleared are those of the
				// old role; cxxmjbqkb is not in the rename batch, so its references still carry
				// the old ID.
				if (m_qylx == "FJQY")
					// 被标识为总承包施工单位
					strSql = "UPDATE cxxmjbqkb SET sgdwid = NULL, sgdw = NULL, sgdwzzdj = NULL, sgdwdz = NULL, sgdwyb = NULL WHERE sgdwid = '" + SqlEscape(EnterpriseID) + "'";
				else if (m_qylx == "JLQY")
					// 被标识为监理单位
					strSql = "UPDATE cxxmjbqkb SET jldwid = NULL, jldw = NULL WHERE jldwid = '" + SqlEscape(EnterpriseID) + "'";
				else if (m_qylx == "KCQY")
					// 被标识为勘察单位
					strSql = "UPDATE cxxmjbqkb SET kcdwid = NULL, kcdw = NULL WHERE kcdwid = '" + SqlEscape(EnterpriseID) + "'";
				else if (m_qylx == "SJQY")
					// 被标识为设计单位
					strSql = "UPDATE cxxmjbqkb SET sjdwid = NULL, sjdw = NULL WHERE sjdwid = '" + SqlEscape(EnterpriseID) + "'";
				// Types other than these four clear nothing.
				if (strSql != string.Empty)
					UserInfo.SCICDB.ExeSql(strSql);

				// 移除可能会引起主键冲突的数据
				if (m_qylx == "JLQY")
				{
					// 监理企业已具有关联的项目数据
					strSql = "SELECT RecID FROM jlqyxmb WHERE Enterprise_ID = '" + SqlEscape(EnterpriseID) + "'";
					// jlqyxmb and jlzcyb are not renamed, so rows are found by the old ID; the
					// jlzcyb rows for each RecID are deleted before their jlqyxmb project rows.
					DataSet tempDS = UserInfo.SCICDB.ExeSqlForDataSet(strSql, "Table");
					for (int i = 0; i < tempDS.Tables[0].Rows.Count; i++)
					{
						// 去除该项目与人员的关联
						strSql = "DELETE FROM jlzcyb WHERE RecID = " + tempDS.Tables[0].Rows[i][0].ToString();
						UserInfo.SCICDB.ExeSql(strSql);
					}
					// 去除关联的项目数据
					strSql = "DELETE FROM jlqyxmb WHERE Enterprise_ID = '" + SqlEscape(EnterpriseID) + "'";
					UserInfo.SCICDB.ExeSql(strSql);
				}
			}
			// Holds the success script set above, which also closes the parent window.
			return checkResult;
		}
		#endregion


		#region 外地企业附加信息


		/// <summary>
		/// Saves the wdqyfjxxb row for EnterpriseID, inserting it when missing; returns "" on
		/// success or the CheckNull message, which the caller treats as failure.
		/// </summary>
		public string SaveWdqyFjxx( Control parentControl)
		{
			//声明变量
			string strSql=string.Empty;
			string checkResult = string.Empty;
			DataSet ds = new DataSet();

			//检查是否为空
			checkResult = SparkFunction2.CheckNull(parentControl);
			if (!checkResult.Equals(string.Empty))
				return checkResult;
			
			//查找对应的企业记录
			strSql = "select * from wdqyfjxxb where Enterprise_ID = '"+ SqlEscape(EnterpriseID) +"' ";
			ds = userInfo.SCICDB.ExeSqlForDataSet(strSql, "wdqyfjxxb" );


			
			// With no row yet, the 1 = 2 query supplies only the column schema for the new row.
			if (ds.Tables["wdqyfjxxb"].Rows.Count < 1)
			{
				//记录不存在，进行增加记录的操作

				//查找数据
				string strSql1 = "select * from wdqyfjxxb  where 1 = 2";
				ds = userInfo.SCICDB.ExeSqlForDataSet(strSql1,"Table");
				
				//查找数据为空，新增加一行记录，并保存
				DataRow rowWdqyfjxx = ds.Tables["Table"].NewRow();
				SparkFunction2.SaveChildControlValuesToDR(parentControl,rowWdqyfjxx);
				// Set after the control copy, so the row always belongs to this enterprise.
				rowWdqyfjxx["Enterprise_ID"] = EnterpriseID;
				ds.Tables[0].Rows.Add(rowWdqyfjxx);
				userInfo.SCICDB.Update(strSql1,"Table",ds);
				return checkResult;
			}	
			else
			{
				//查到数据，更新记录

				ds = UserInfo.SCICDB.ExeSqlForDataSet(strSql,"Table");
				//修改保存
				DataRow rowWdqyfjxx = ds.Tables["Table"].Rows[0];
				// The row was reloaded under the table name "Table", the same name passed to
				// Update.
				SparkFunction2.SaveChildControlValuesToDR(parentControl,rowWdqyfjxx);
				UserInfo.SCICDB.Update(strSql,"Table",ds);
			}
			// Still "" here, since any failed check returned earlier.
			return checkResult;
		}

		#endregion	

	}
}
