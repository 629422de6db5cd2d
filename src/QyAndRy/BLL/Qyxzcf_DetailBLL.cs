/*
 * Backs a page that lists, edits, deletes and verifies one enterprise's penalty records in
 * xzcfqkb, which are linked to enterprises through penalty_enterp. It builds SQL strings and runs
 * them through the SCICDB and WebPlatDB handles of a QyAndRyUser. The constructor fixes the
 * operate type, builds the user, loads the enterprise name, type and edit right, and then opens
 * both connections; Dispose closes them. Strings taken from the grid, the user and the enterprise
 * pass through SqlQuote before they enter SQL. An empty Penalty_id means the detail form is
 * creating a record, and a non-empty one names the record to load and update.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using MQCN.Web.Help;
using SkySword.Web.UI;

namespace EntPerson.QyAndRy.BLL
{
	/// <summary>
	/// 描述: 企业人员DetailBLL组件 
	/// 说明: 业务逻辑与UI隔离，一切数据编辑处理均通过该对象属性及方法提供
	/// 生成时间:2005-6-2
	/// </summary>
	public class Qyxzcf_DetailBLL
	{
		public Qyxzcf_DetailBLL(string loginNameStr,string enterpriseIDStr,string penalty_id)
		{
			// GetOperateType must run first, because it sets m_operateType and the QyAndRyUser
			// constructor below receives that value.
			GetOperateType();
			UserInfo = new QyAndRyUser(loginNameStr,this.m_operateType);

			// InitEnterpInfo queries through UserInfo, so it has to follow the line above; it also
			// sets EnterpName, QyLxUrl and HasEditRight for the life of this object.
			this.InitEnterpInfo(enterpriseIDStr,penalty_id);
    
			UserInfo.SCICDB.Open();
			UserInfo.WebPlatDB.Open();
		}

		/// <summary>
		/// Doubles each single quote so a value can sit inside a '...' SQL literal; for example
		/// O'Neil becomes O''Neil. Null is returned unchanged and then concatenates as empty text.
		/// </summary>
		private static string SqlQuote(string value)
		{
			if(value == null)
				return value;
			return value.Replace("'", "''");
		}

		public void DeleteClick(DataGridCommandEventArgs e,int i)
		{
			
			string sql;

			// Cell i of the clicked row is expected to hold the penalty_id. The batch removes the
			// penalty row and then its enterprise link row in one ExeSql call.
			sql=" delete from xzcfqkb where penalty_id ='" + SqlQuote(e.Item.Cells[i].Text) + "';"
				+"delete from penalty_enterp where penalty_id ='" + SqlQuote(e.Item.Cells[i].Text) + "'";

			UserInfo.SCICDB.ExeSql(sql);
		}

		/// <summary>
		/// Closes the two connections that the constructor opened.
		/// </summary>
		public void Dispose()
		{
			/* =================================================================================== *
			 *                                       主体框架代码
			 * =================================================================================== */
			UserInfo.SCICDB.Close();
			UserInfo.WebPlatDB.Close();
		}

		public string GetBindSql()
		{
			// Lists only penalties joined to this enterprise through penalty_enterp whose
			// itm_number is empty or null, so rows with any itm_number are left out of the grid.
			return "select xzcfqkb.* from xzcfqkb,penalty_enterp where xzcfqkb.penalty_id = penalty_enterp.penalty_id and (xzcfqkb.itm_number=''or xzcfqkb.itm_number is null )and penalty_enterp.Enterprise_ID = '" + SqlQuote(this.EnterpriseID) + "'";
		}

		private void GetHasEditRight()
		{
			// The right starts false, so every login type other than "管理用户" stays read-only, as
			// does any such user whose role rows don't yield "True".
			this.HasEditRight = false;

			if(UserInfo.LoginType == "管理用户")
			{
				string sql;
				string fenLeiID;
				string verifyRight;
				string editRight;

				// The enterprise's qyFl category and its QyLxUrl type together select the
				// QyRy_RoleRights rows that apply, and the roles come from the logged-in user's
				// UserRoles entries.
				sql = "select qyFl from qyjbqkb where Enterprise_ID = '" + SqlQuote(this.EnterpriseID) + "'";
				fenLeiID = UserInfo.SCICDB.ExeSqlForString(sql);

				sql = "select right_verify from QyRy_RoleRights "
					+ "where RoleId in (select RoleId from UserRoles where loginID = '" + SqlQuote(UserInfo.LoginID) + "') "
					+ "and qyFl ='" + SqlQuote(fenLeiID) + "' and qyType = '" + SqlQuote(this.QyLxUrl) + "'";
				verifyRight = UserInfo.WebPlatDB.ExeSqlForString(sql);

				sql = "select right_edit from QyRy_RoleRights "
					+ "where RoleId in (select RoleId from UserRoles where loginID = '" + SqlQuote(UserInfo.LoginID) + "') "
					+ "and qyFl ='" + SqlQuote(fenLeiID) + "' and qyType = '" + SqlQuote(this.QyLxUrl) + "'";
				editRight = UserInfo.WebPlatDB.ExeSqlForString(sql);

				// Either flag grants editing, so a user who has only right_verify = "True" can
				// still edit. The test is on the exact text "True".
				if(verifyRight == "True" || editRight == "True")
					this.HasEditRight = true;
			}
		}

		private void GetOperateType()
		{
			m_operateType = "ADMIN";
		}

		/// <summary>
		/// Returns the current maximum penalty_id plus one (1 for an empty table). Ids must be
		/// numeric strings or int.Parse throws. Two saves running at once can read the same
		/// maximum.
		/// </summary>
		private string GetPenaltyId()
		{
			string maxNoSql;
			string tmp ;
			maxNoSql = "select Max(penalty_id) as MaxPenaltyId from xzcfqkb";
			tmp = SparkFunction2.CheckNullToEmpty(UserInfo.SCICDB.ExeSqlForString(maxNoSql));
			if(tmp=="")
				tmp="1";
			else 
				tmp=System.Convert.ToString(int.Parse(tmp)+1);

			return tmp ;
		}

		/// <summary>
		/// 根据Grid中出是否公示项进行判断更新数据库中是否公示项状态
		/// </summary>
		/// <param name="MyDataGrid"> 数据表格</param>
		/// <returns>返回操作完成标志</returns>
		public string GsItmStatusByGridCells(PowerDataGrid MyDataGrid)
		{
			string sqlStr = string.Empty;
			DataSet tempDS = new DataSet(); 
			int IntDataGridItem=MyDataGrid.Items.Count ;

			// An empty grid returns "", so the page emits no alert script.
			if(IntDataGridItem<=0) return string.Empty ;

			for(int i=0;i<IntDataGridItem;i++)
			{
				CheckBox _CheckBoxs = (CheckBox)MyDataGrid.Items[i].FindControl("_CheckBox_sfgs_bz") ;
				bool bChecked = _CheckBoxs.Checked;
				// Column 2 of each grid row is expected to carry the penalty_id.
				string tempPenalty_id =  MyDataGrid.Items[i].Cells[2].Text;
				sqlStr = "select sfgs_bz from xzcfqkb where Penalty_id='" + SqlQuote(tempPenalty_id) + "';" ;
				tempDS = userInfo.SCICDB.ExeSqlForDataSet(sqlStr,"xzcfqkb");
				// The comparison is on text: a stored value that renders as the same "True" or
				// "False" as bChecked.ToString() skips the update. Rows[0] assumes the id still
				// exists in xzcfqkb.
				if(tempDS.Tables["xzcfqkb"].Rows[0]["sfgs_bz"].ToString() != bChecked.ToString())
				{
					if(bChecked)
					{
						sqlStr = " update xzcfqkb set sfgs_bz = 1 where Penalty_id='"  + SqlQuote(tempPenalty_id) + "';";
					}
					else
					{
						sqlStr = " update xzcfqkb set sfgs_bz = 0 where Penalty_id='"  + SqlQuote(tempPenalty_id) + "';";
					}
					UserInfo.SCICDB.ExeSql(sqlStr);
				}
			}

			// This completion alert is returned whenever the grid has rows, even when no row
			// changed.
			return  "<script>alert(\"更新公示状态操作完成！\");</script>";
		}

		private void InitEnterpInfo(string enterpriseIDStr, string penalty_id)
		{
			this.EnterpriseID = enterpriseIDStr;
			this.Penalty_id = penalty_id;

			// Both lookups read qyjbqkb by Enterprise_ID. QyLxUrl holds the QyType column and
			// feeds the rights queries.
			string sql = "select enterp_nam from qyjbqkb where Enterprise_ID = '" + SqlQuote(this.EnterpriseID) + "'";
			this.EnterpName = UserInfo.SCICDB.ExeSqlForString(sql);
    
			sql = "select QyType from qyjbqkb where Enterprise_ID = '" + SqlQuote(this.EnterpriseID) + "'";
			this.QyLxUrl = UserInfo.SCICDB.ExeSqlForString(sql);

			// Must come after the assignments above, since EnterpriseID and QyLxUrl both enter its
			// queries.
			this.GetHasEditRight();
		}

		public void LoadChildControlValues(Control parentControl)
		{
			string sqlStr;
			DataSet dsTemp = new DataSet();

			sqlStr = "select * from xzcfqkb where penalty_id = '" + SqlQuote(this.Penalty_id) + "'";
			// With an empty Penalty_id no row matches, so the controls receive a table with no
			// rows.
			dsTemp = UserInfo.SCICDB.ExeSqlForDataSet(sqlStr,"qyglzsb");
			SparkFunction2.LoadChildControlValuesFromDS(parentControl,dsTemp);
		}
		public void LoadDropDownListItems(System.Web.UI.WebControls.DropDownList argDropDownList)
		{
			string sql = string.Empty;
			// IDs are matched case-insensitively by upper-casing them. An unmatched ID leaves sql
			// as "" when it is handed to SparkFunction2.
			switch(argDropDownList.ID.ToUpper())
			{
				case "NONULLDROPDOWNLIST_WFZL":
					sql = "select wfzl from d_wfzl";
					break;
				case "NONULLDROPDOWNLIST_CFBM":
					sql = "select eval_nam from d_EvalDept";
					break;
			}
			SparkFunction2.LoadDropDownListItems(sql,argDropDownList,UserInfo.SCICDB);
		}

		public string SaveChildControlValues(Control parentControl)
		{
			string sqlStr;
			DataRow drTemp;
			DataSet dsTemp = new DataSet();
			string maxNo;
			string msgValidate = string.Empty;
			
			// The next id is read before validation and on both branches, but only the insert
			// branch uses it.
			maxNo = this.GetPenaltyId();

			msgValidate = SparkFunction2.CheckNull(parentControl);

			if(!msgValidate.Equals(string.Empty))
			{
				return msgValidate;
			}

			// An empty Penalty_id means a new record: one xzcfqkb row plus one penalty_enterp row
			// tying it to EnterpriseID, both under the same new id.
			if(Penalty_id == "")
			{
				// 1 = 2 matches no row, so the DataSet carries only the table's columns for
				// NewRow. Update, given the same select text, then writes the added row.
				sqlStr = "select * from xzcfqkb where 1 = 2";
				dsTemp = UserInfo.SCICDB.ExeSqlForDataSet(sqlStr,"Table");
				drTemp = dsTemp.Tables["Table"].NewRow();
				SparkFunction2.SaveChildControlValuesToDR(parentControl,drTemp);
				drTemp["penalty_id"] = maxNo;
				dsTemp.Tables[0].Rows.Add(drTemp);
	
				//设置字段默认值

				dsTemp.Tables[0].Rows[0]["issue_bz"] = 0;
				// New penalties start with both the issue flag and the publicity flag at 0 until
				// the grid checkboxes change them.
				dsTemp.Tables[0].Rows[0]["sfgs_bz"] = 0;
				UserInfo.SCICDB.Update(sqlStr,"Table",dsTemp);

				sqlStr = "select * from penalty_enterp where 1 = 2";
				dsTemp = UserInfo.SCICDB.ExeSqlForDataSet(sqlStr,"Table");
				drTemp = dsTemp.Tables["Table"].NewRow();
				drTemp["penalty_id"] = maxNo;
				drTemp["Enterprise_ID"] = this.EnterpriseID;
				dsTemp.Tables[0].Rows.Add(drTemp);
				UserInfo.SCICDB.Update(sqlStr,"Table",dsTemp);

				return "<script>alert(\"保存成功!\");</script>";
			}
			else
			{
				sqlStr = "select * from xzcfqkb where penalty_id = '" + SqlQuote(this.Penalty_id) + "' ";
				dsTemp = UserInfo.SCICDB.ExeSqlForDataSet(sqlStr,"Table");
				// Rows[0] assumes the record named by Penalty_id still exists. Its fields are
				// overwritten from the controls and written back.
				drTemp = dsTemp.Tables["Table"].Rows[0];
				SparkFunction2.SaveChildControlValuesToDR(parentControl,drTemp);
				UserInfo.SCICDB.Update(sqlStr,"Table",dsTemp);
				return "<script>alert(\"保存成功!\");</script>";
			}
		}

		/// <summary>
		/// Sets HasVerifyRight from right_verify alone, unlike GetHasEditRight, which also accepts
		/// right_edit. Nothing in this class calls it, so HasVerifyRight stays false until the page
		/// does.
		/// </summary>
		public void SetDataGridItemAttribute()
		{
			if(UserInfo.LoginType == "管理用户")
			{
				string sql;
				string fenLeiID;
				string verifyRight;

				sql = "select QyFl from qyjbqkb where enterprise_ID = '"+ SqlQuote(this.EnterpriseID) +"'";
				fenLeiID = UserInfo.SCICDB.ExeSqlForString(sql);

				sql = "select right_verify from QyRy_RoleRights "
					+ "where RoleId in (select RoleId from UserRoles where loginID = '" + SqlQuote(UserInfo.LoginID) + "') "
					+ "and qyFl ='" + SqlQuote(fenLeiID) + "' and qyType = '" + SqlQuote(this.QyLxUrl) + "'";
				verifyRight = UserInfo.WebPlatDB.ExeSqlForString(sql);
				if(verifyRight == "True")
					this.HasVerifyRight = true;
				else
					this.HasVerifyRight = false;
			}
			else
			{
				this.HasVerifyRight = false;
			}
		}

		/// <summary>
		/// 根据Grid中出是否出具项进行判断更新数据库中是否出具项状态
		/// </summary>
		/// <param name="MyDataGrid"> 数据表格</param>
		/// <returns> 操作完成时返回的脚本</returns>
		public string VerifyItmStatusByGridCells(PowerDataGrid MyDataGrid)
		{
			string sqlStr = string.Empty;
			DataSet tempDS = new DataSet(); 
			int IntDataGridItem=MyDataGrid.Items.Count ;

			if(IntDataGridItem<=0) return string.Empty ;

			for(int i=0;i<IntDataGridItem;i++)
			{
				// The _CheckBox_xzcf_bz checkbox drives issue_bz, and column 2 again carries the
				// penalty_id.
				CheckBox _CheckBoxs = (CheckBox)MyDataGrid.Items[i].FindControl("_CheckBox_xzcf_bz") ;
				bool bChecked = _CheckBoxs.Checked;
				string tempPenalty_id =  MyDataGrid.Items[i].Cells[2].Text;
				sqlStr = "select issue_bz from xzcfqkb where Penalty_id='" + SqlQuote(tempPenalty_id) + "';" ;
				tempDS = userInfo.SCICDB.ExeSqlForDataSet(sqlStr,"xzcfqkb");
				if(tempDS.Tables["xzcfqkb"].Rows[0]["issue_bz"].ToString() != bChecked.ToString())
				{
					if(bChecked)
					{
						// Checking records the verifier's LoginName and DateTime.Now; the date is
						// inserted as text in the server culture's format.
						sqlStr = " update xzcfqkb set issue_bz = 1,check_man = '" + SqlQuote(UserInfo.LoginName) + "',check_date = '" + System.DateTime.Now + "' where Penalty_id='"  + SqlQuote(tempPenalty_id) + "';";
					}
					else
					{
						// Unchecking also resets sfgs_bz, so a record loses its publicity flag
						// together with its verification, and the verifier fields are cleared.
						sqlStr = " update  xzcfqkb set issue_bz = 0,sfgs_bz = 0 ,check_man = NULL,check_date = NULL where Penalty_id='"  + SqlQuote(tempPenalty_id) + "';";
					}
					UserInfo.SCICDB.ExeSql(sqlStr);
				}
			}

			return  "<script>alert(\"更新审核状态操作完成！\");</script>";
		}

		//属性, 企业全称 数据类型: string
		public string EnterpName
		{
			get{ return m_enterpName;}
			set{ m_enterpName=value;}
		}

		//属性, 企业代码 数据类型: string
		public string EnterpriseID
		{
			get{ return m_enterpriseID;}
			set{ m_enterpriseID=value;}
		}

		//属性, 是否有编辑权限 数据类型: bool
		public bool HasEditRight
		{
			get{ return m_hasEditRight;}
			set{ m_hasEditRight=value;}
		}

		//属性, 是否有审核权限 数据类型: bool
		public bool HasVerifyRight
		{
			get{ return m_hasVerifyRight;}
			set{ m_hasVerifyRight=value;}
		}

		//属性, 操作员所属用户类型 数据类型: string
		public string OperateType
		{
			get{ return m_operateType;}
			set{ m_operateType=value;}
		}

		/// <summary>
		/// An empty string selects the insert branch in SaveChildControlValues; any other value is
		/// the id of the record that is loaded and updated.
		/// </summary>
		public string Penalty_id
		{
			get
			{
				return m_penalty_Id;
			}
			set
			{
				m_penalty_Id=value;
			}
		}

		//属性, 企业类型 数据类型: string
		public string QyLxUrl
		{
			get{ return m_qylx;}
			set{ m_qylx=value;}
		}

		//属性, 用户信息 数据类型: QyAndRyUser
		public QyAndRyUser UserInfo
		{
			// The grid methods also reach this same object through the userInfo field directly.
			get{ return userInfo;}
			set{ userInfo=value;}
		}

		private string m_enterpName;
		private string m_enterpriseID;
		private bool m_hasEditRight;
		private bool m_hasVerifyRight;
		private string m_operateType;
		private string m_penalty_Id;
		private string m_qylx;
		private QyAndRyUser userInfo;
	}
}
