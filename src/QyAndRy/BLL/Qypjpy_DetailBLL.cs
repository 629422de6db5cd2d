/*
 * Backs the detail page for an enterprise's evaluation and award records. The records are stored
 * in pjpyqkb and linked to enterprises through prize_enterp rows, each of which pairs a prize_id
 * with an Enterprise_ID. The constructor forces the operate type to "ADMIN" and creates the
 * QyAndRyUser. InitEnterpInfo then loads the enterprise's name and QyType and computes
 * HasEditRight, all before the connections are opened. Prize_ID selects the record; an empty
 * string makes SaveChildControlValues insert a new award, with a key from GetPrizeId, together
 * with its link row. Two grid actions write flags back: GsItmStatusByGridCells sets sfgs_bz, and
 * VerifyItmStatusByGridCells sets issue_bz.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;

using MQCN.Web.Help;
using SkySword.Web.UI;

namespace EntPerson.QyAndRy.BLL
{
	/// <summary>
	/// 评价评优 的摘要说明。
	/// </summary>
	public class Qypjpy_DetailBLL
	{
		
		private string m_enterpName;
		private string m_enterpriseID;
		private bool m_hasEditRight;
		private bool m_hasVerifyRight ;
		private string m_operateType;		
		/// <summary>
		/// prize_id of the award being edited; an empty string means a new award.
		/// </summary>
		private string m_prize_Id;
		/// <summary>
		/// Enterprise type code from qyjbqkb.QyType, matched against qyType in role rows.
		/// </summary>
		private string m_qylx;
		
		private QyAndRyUser userInfo;


		/// <summary>
		/// The third argument is a prize_id, which is passed to InitEnterpInfo and stored as
		/// Prize_ID.
		/// </summary>
		public Qypjpy_DetailBLL(string loginNameStr, string enterpriseIDStr, string innerNo)
		{
			this.GetOperateType();
			this.UserInfo = new QyAndRyUser(loginNameStr, this.m_operateType);
			this.InitEnterpInfo(enterpriseIDStr, innerNo);			
			
			this.UserInfo.SCICDB.Open();
			this.UserInfo.WebPlatDB.Open();
		}	

		private static string SqlEscape(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		/// <summary>
		/// Sends one batch with two deletes: the award row in pjpyqkb, and every prize_enterp link
		/// row with the same prize_id, which is taken from cell i.
		/// </summary>
		public void DeleteClick(DataGridCommandEventArgs e, int i)
		{
			string sql =" delete from pjpyqkb where prize_id ='"
				+ SqlEscape(e.Item.Cells[i].Text) + "';" 
				+ "delete from prize_enterp where prize_id = '" 
				+ SqlEscape(e.Item.Cells[i].Text) + "' ";

			this.UserInfo.SCICDB.ExeSql(sql);

		}

		public void Dispose()
		{
			this.UserInfo.SCICDB.Close();
			this.UserInfo.WebPlatDB.Close();
		}

		/// <summary>
		/// Joins through prize_enterp so the grid shows only the awards linked to the current
		/// enterprise.
		/// </summary>
		public string GetBindSql()
		{
			return "select pjpyqkb.* from pjpyqkb,prize_enterp where pjpyqkb.prize_id = prize_enterp.prize_id and prize_enterp.Enterprise_ID = '" + SqlEscape(this.EnterpriseID) + "'";
		}

		/// <summary>
		/// Only administrators can get edit right here, and verify right alone is enough. Rights
		/// are matched on the enterprise's qyFl and QyType rather than on BelongArea.
		/// </summary>
		private void GetHasEditRight()
		{
			this.HasEditRight=false;
			if(this.UserInfo.LoginType == "管理用户")
			{
				string sql = " select qyFl from qyjbqkb where Enterprise_ID = '" + SqlEscape(this.EnterpriseID) + "'";
				string QyFl = this.UserInfo.SCICDB.ExeSqlForString(sql);

				//添加审核权限
				sql = " select right_verify from QyRy_RoleRights where RoleId in (select RoleId from UserRoles where loginID = '" + SqlEscape(this.UserInfo.LoginID) + "') and qyFL ='" + SqlEscape(QyFl) + "' and qyType = '" + SqlEscape(this.QyLxUrl) + "'";
				 
				string tmpstr1 = this.UserInfo.WebPlatDB.ExeSqlForString(sql);
			
			
				sql = " select right_edit from QyRy_RoleRights where RoleId in (select RoleId from UserRoles where loginID = '" + SqlEscape(this.UserInfo.LoginID) + "') and qyFl ='" + SqlEscape(QyFl) + "' and qyType = '" + SqlEscape(this.QyLxUrl) + "'";
				string tmpstr2 = this.UserInfo.WebPlatDB.ExeSqlForString(sql);

				if ( tmpstr1 == "True" || tmpstr2== "True" )
				{

					this.HasEditRight = true; 
				}
			}	
		}


		private void GetOperateType()
		{
		       //应为本页面还有对附件等的操作，所以增加强制操作类型为“ADMIN”类型用于处理非管理员状态下对评价评优添加、编辑等操作
			       this.m_operateType="ADMIN";
		}
		//生成主键
		private string GetPrizeId()
		{
			// The next key is the largest prize_id plus one. An empty table gives "1", and a
			// stored maximum of "41" gives "42". int.Parse throws if the maximum is not a plain
			// integer.
			string sql = " select Max(prize_id) as MaxPrizdID from pjpyqkb";
			
			string maxPrizeId = SparkFunction2.CheckNullToEmpty(this.UserInfo.SCICDB.ExeSqlForString(sql));
			if(maxPrizeId == "")
			{
				return "1";
			}
			else
			{
				return Convert.ToString(int.Parse(maxPrizeId) + 1);
			}

		}


		/// <summary>
		/// Writes the _CheckBox_sfgs_bz checkbox of each grid row into pjpyqkb.sfgs_bz, where cell
		/// 2 must hold the prize_id. Only rows whose stored text differs from the checkbox's "True"
		/// or "False" are updated, and Rows[0] requires the prize_id to exist. An empty grid
		/// returns an empty string.
		/// </summary>
		public string GsItmStatusByGridCells(PowerDataGrid MyDataGrid)
		{
			string sql = string.Empty;
						
			DataSet ds=new DataSet();

			int iRowCount = MyDataGrid.Items.Count;
			if (iRowCount <= 0)
			{
				return string.Empty;
			}

			for (int i = 0; i < iRowCount; i++)
			{
				CheckBox _CheckBox = (CheckBox)MyDataGrid.Items[i].
							FindControl("_CheckBox_sfgs_bz");
				bool _Checked = _CheckBox.Checked;
				string _CheckBoxValue = MyDataGrid.Items[i].Cells[2].Text;

				//更新公示状态
				sql = "select sfgs_bz from pjpyqkb where prize_id='" + SqlEscape(_CheckBoxValue) + "';";
								
				ds = this.userInfo.SCICDB.ExeSqlForDataSet(sql,"pjpyqkb");

				if(ds.Tables["pjpyqkb"].Rows[0]["sfgs_bz"].ToString() != _Checked.ToString())
				{
										

					if (_Checked)
					{
						sql= " update pjpyqkb set sfgs_bz = 1 where prize_id='" + SqlEscape(_CheckBoxValue) + "';";
					}
					else 
					{
						sql = " update  pjpyqkb set sfgs_bz = 0 where prize_id='" + SqlEscape(_CheckBoxValue) + "';";
					} 
											
					this.UserInfo.SCICDB.ExeSql(sql);
										   
				}
			}
			return "<script>alert(\"更新公示状态操作完成！\");</script>";
		}


		/// <summary>
		/// The parameter has the same name as the property, so this.Prize_ID is needed to reach the
		/// property. QyLxUrl is set before GetHasEditRight, which filters on it.
		/// </summary>
		private void InitEnterpInfo(string enterpriseIDStr, string Prize_ID)
		{
			this.EnterpriseID = enterpriseIDStr;
			this.Prize_ID = Prize_ID;			

			string sql="select enterp_nam from qyjbqkb where Enterprise_ID = '" + SqlEscape(this.EnterpriseID) + "'";
			this.EnterpName = this.UserInfo.SCICDB.ExeSqlForString(sql);

			sql="select QyType from qyjbqkb where Enterprise_ID = '" + SqlEscape(this.EnterpriseID) + "'";
			this.QyLxUrl = this.UserInfo.SCICDB.ExeSqlForString(sql);

			this.GetHasEditRight();
		}


		public void LoadChildControlValues(Control parentControl)
		{
            string sql = "select * from pjpyqkb where prize_id = '" + SqlEscape(this.Prize_ID) + "'";
		
			DataSet ds = UserInfo.SCICDB.ExeSqlForDataSet(sql , "pjpyqkb");
			SparkFunction2.LoadChildControlValuesFromDS(parentControl, ds);
								
		}

		/// <summary>
		/// Only NoNullDropDownList_cred_dept, matched without regard to case, gets a query, which
		/// lists eval_nam from d_EvalDept. Any other ID passes an empty query string to
		/// SparkFunction2.
		/// </summary>
		public void LoadDropDownListItems(DropDownList argDropDownList)
		{
			string sql = string.Empty;
			switch (argDropDownList.ID.ToUpper())
			{
				case "NONULLDROPDOWNLIST_CRED_DEPT":
					sql = "select eval_nam from d_EvalDept";
					break;
				default :
					break;
			}
			SparkFunction2.LoadDropDownListItems(sql ,argDropDownList , this.UserInfo.SCICDB);
		}

		public string SaveChildControlValues(Control parentControl)
		{
			string sql;
			
			DataRow dr;

			string retValue = string.Empty;
			//数据库数据集对象 
			DataSet ds = new DataSet();
			
			//为生成主键服务的语句
			string tempPrizeId = GetPrizeId();

			// Validation runs after the key lookup above, so the max query runs even when an award
			// is edited or validation fails. A non-empty message from CheckNull is returned and
			// nothing is written.
			retValue = SparkFunction2.CheckNull(parentControl);
			if( ! retValue.Equals(string.Empty))
			{
				return retValue;
			}
		
			// A null Prize_ID does not equal "", so it takes the edit path.
			if (this.Prize_ID == "")
			{
				//添加						
				sql = "select * from pjpyqkb where 1 = 2";				
				ds = UserInfo.SCICDB.ExeSqlForDataSet(sql , "Table");
				
				dr = ds.Tables["Table"].NewRow();
				SparkFunction2.SaveChildControlValuesToDR(parentControl, dr);

				dr["prize_id"] =tempPrizeId;
				ds.Tables[0].Rows.Add(dr);
				// Rows[0] is the new row, because the query returned none. New awards start with
				// both issue_bz and sfgs_bz set to 0.
				ds.Tables[0].Rows[0]["issue_bz"]=0;
				//是否公示
				ds.Tables[0].Rows[0]["sfgs_bz"]=0;
				this.UserInfo.SCICDB.Update(sql, "Table" , ds);

				// Second step of an insert: a prize_enterp row links the new prize_id to
				// EnterpriseID. Without this row, GetBindSql would not list the award.
				sql="select * from prize_enterp where 1 = 2";
				ds = UserInfo.SCICDB.ExeSqlForDataSet(sql , "Table");
				
				dr = ds.Tables["Table"].NewRow();
				dr["prize_id"] =tempPrizeId;
				dr["Enterprise_ID"] = this.EnterpriseID;
				ds.Tables[0].Rows.Add(dr);
				this.UserInfo.SCICDB.Update(sql, "Table" , ds);
				return "<script>alert(\"保存成功!\");</script>";
			}
			else 
			{
				//修改				
				sql = "select * from pjpyqkb where prize_id = '" + SqlEscape(this.Prize_ID) + "' ";					 
				ds = UserInfo.SCICDB.ExeSqlForDataSet(sql , "Table");
				// Only the pjpyqkb row is updated; the prize_enterp link row is left unchanged.
				dr = ds.Tables["Table"].Rows[0];
				SparkFunction2.SaveChildControlValuesToDR(parentControl, dr);
				UserInfo.SCICDB.Update(sql, "Table",ds);
				return "<script>alert(\"保存成功!\");</script>";				
			}				
		}


		/// <summary>
		/// Sets the verify right for the whole page. It is true only for an administrator whose
		/// roles return the right_verify text "True" for this enterprise's QyFl and QyType.
		/// </summary>
		public void SetDataGridItemAttribute()
		{
			if(this.UserInfo.LoginType == "管理用户")
			{
				string sql = " select QyFl from qyjbqkb where enterprise_ID = '" + SqlEscape(EnterpriseID) + "'";
				string QyFL = this.UserInfo.SCICDB.ExeSqlForString(sql);

				//添加审核权限
				sql = " select right_verify from QyRy_RoleRights where RoleId in (select RoleId from UserRoles where loginID = '" + SqlEscape(this.UserInfo.LoginID) + "') and QyFl ='" + SqlEscape(QyFL) + "' and qyType = '" + SqlEscape(this.QyLxUrl) + "'";
				string tmpstr1 = this.UserInfo.WebPlatDB.ExeSqlForString(sql);

				if ( tmpstr1 == "True")
				{
					this.HasVerifyRight = true; 
				}
				else 
				{
					this.HasVerifyRight = false;
				}
			}
			else 
			{
				this.HasVerifyRight = false;
			}
		}
		/// <summary>
		/// Writes the _CheckBox_pjpy_bz checkbox of each row into pjpyqkb.issue_bz, with the
		/// prize_id taken from cell 2. Checking sets issue_bz to 1, with check_man from LoginName
		/// and the current time. Unchecking sets both issue_bz and sfgs_bz to 0 and clears
		/// check_man and check_date, so withdrawing verification also removes the sfgs_bz flag.
		/// </summary>
		public string VerifyItmStatusByGridCells(PowerDataGrid MyDataGrid)
		{
			string sql = string.Empty;
						
			DataSet ds=new DataSet();

			int iRowCount = MyDataGrid.Items.Count;
			if (iRowCount <= 0)
			{
				return string.Empty;
			}

			for (int i = 0; i < iRowCount; i++)
			{
				CheckBox _CheckBox = (CheckBox)MyDataGrid.Items[i].
					FindControl("_CheckBox_pjpy_bz");
				bool _Checked = _CheckBox.Checked;
				string _CheckBoxValue = MyDataGrid.Items[i].Cells[2].Text;

				//更新审核状态
				sql = "select issue_bz from pjpyqkb where prize_id='" + SqlEscape(_CheckBoxValue) + "';";
									
				ds = this.userInfo.SCICDB.ExeSqlForDataSet(sql,"pjpyqkb");

				if(ds.Tables["pjpyqkb"].Rows[0]["issue_bz"].ToString() != _Checked.ToString())
				{
										

					if (_Checked)
					{
						// check_date is the default text of DateTime.Now, so its format follows
						// the server's culture.
						sql= " update pjpyqkb set issue_bz = 1,check_man = '" + SqlEscape(this.UserInfo.LoginName) + "',check_date = '" + System.DateTime.Now + "' where prize_id='" + SqlEscape(_CheckBoxValue) + "';";
					}
					else 
					{
						sql = " update pjpyqkb set issue_bz = 0,sfgs_bz = 0 ,check_man = NULL,check_date = NULL where prize_id='" + SqlEscape(_CheckBoxValue) + "';";
					} 
											
					this.UserInfo.SCICDB.ExeSql(sql);
										   
				}
			}
			return "<script>alert(\"更新审核状态操作完成！\");</script>";
		}


		public string EnterpName
		{
			get
			{
				return this.m_enterpName;
			}
			set
			{
				this.m_enterpName = value;
			}
		}

		public string EnterpriseID
		{
			get
			{
				return this.m_enterpriseID;
			}
			set
			{
				this.m_enterpriseID = value;
			}
		}

		public bool HasEditRight
		{
			get
			{
				return this.m_hasEditRight;
			}
			set
			{
				this.m_hasEditRight = value;
			}
		}

		public bool HasVerifyRight
		{
			get
			{
				return this.m_hasVerifyRight;
			}
			set
			{
				this.m_hasVerifyRight = value;
			}
		}

		public string OperateType
		{
			get
			{
				return this.m_operateType;
			}
			set
			{
				this.m_operateType = value;
			}
		}

		public string Prize_ID
		{
			get
			{
				return this.m_prize_Id;
			}
			set
			{
				this.m_prize_Id = value;
			}
		}

		public string QyLxUrl
		{
			get
			{
				return this.m_qylx;
			}
			set
			{
				this.m_qylx = value;
			}
		}

		/// <summary>
		/// A settable property; the constructor assigns it before InitEnterpInfo reads through it.
		/// </summary>
		public QyAndRyUser UserInfo
		{
			get
			{
				return this.userInfo;
			}
			set
			{
				this.userInfo = value;
			}
		}

	}

	
}
