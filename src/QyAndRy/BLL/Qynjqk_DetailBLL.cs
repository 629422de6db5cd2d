/*
 * Backs the detail page for one enterprise's annual-inspection records, kept in table qyglzsb:
 * loading a record into form controls, saving a new or edited record, deleting records and setting
 * the verification flag. The constructor forces the operate type to "ADMIN" and creates the
 * QyAndRyUser with that value. InitEnterpInfo then reads the enterprise's name and QyType from
 * qyjbqkb and works out HasEditRight, and only after that are both connections opened. InnerNo
 * selects the record: an empty string means a new record is being added, and any other value names
 * the row to load or update. Rights are looked up in QyRy_RoleRights through WebPlatDB, while the
 * record data is in SCICDB.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;

using System.Configuration;

using MQCN.Web.Help;
using SkySword.Web.UI;

using DBHandler;

namespace EntPerson.QyAndRy.BLL
{
	/// <summary>
	/// 年检情况管理 的摘要说明。
	/// </summary>
	public class Qynjqk_DetailBLL
	{
	
		private string m_connectionString;
		private string m_enterpName;
		private string m_enterpriseID;
		private bool m_hasEditRight;
		private bool m_hasVerifyRight;
		/// <summary>
		/// Key of the qyglzsb record being edited. An empty string sends SaveChildControlValues
		/// down its insert path.
		/// </summary>
		private string m_innerNo;
		private string m_operateType ;  
		/// <summary>
		/// Enterprise type code read from qyjbqkb.QyType, used to match qyType in role rows.
		/// </summary>
		private string m_qylx;
	
		private QyAndRyUser userInfo;


		/// <summary>
		/// The order of these steps matters: m_operateType must be set before it is passed to
		/// QyAndRyUser, and InitEnterpInfo needs UserInfo in order to run its lookups.
		/// </summary>
		public Qynjqk_DetailBLL(string loginNameStr, string enterpriseIDStr, string innerNo)
		{
			this.GetOperateType();
			this.UserInfo = new QyAndRyUser(loginNameStr, this.m_operateType);
			this.InitEnterpInfo(enterpriseIDStr, innerNo);
			this.ConnectionString = SparkFunction2.DecodeConnectionString(ConfigurationSettings.AppSettings["ConnSCIC"]);
			
			this.UserInfo.SCICDB.Open();
			this.UserInfo.WebPlatDB.Open();
		}

		/// <summary>
		/// Doubles single quotes so the value can sit inside an SQL string literal; a null value
		/// stays null.
		/// </summary>
		private static string SqlEscape(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		/// <summary>
		/// Deletes the qyglzsb record whose InnerNo is the text of cell i in the clicked row.
		/// </summary>
		public void DeleteClick(DataGridCommandEventArgs e, int i)
		{
		
			string sql =" delete from qyglzsb where innerno ='"
				+ SqlEscape(e.Item.Cells[i].Text) + "'";

			this.UserInfo.SCICDB.ExeSql(sql);

		}

		/// <summary>
		/// Closes both of the user object's connections.
		/// </summary>
		public void Dispose()
		{
			this.UserInfo.SCICDB.Close();
			this.UserInfo.WebPlatDB.Close();
		}

		/// <summary>
		/// Grid query that lists every qyglzsb record of the current enterprise.
		/// </summary>
		public string GetBindSql()
		{
			return "select * from qyglzsb where Enterprise_ID = '" + SqlEscape(EnterpriseID) + "'";
		}

		/// <summary>
		/// Resets HasEditRight to false first. An enterprise user gets edit right only when the
		/// Enterprise_ID of its LoginID equals EnterpriseID. An administrator gets it when any of
		/// its roles has verify or edit right for this enterprise's BelongArea and QyType. Every
		/// other login type stays false.
		/// </summary>
		private void GetHasEditRight()
		{
			this.HasEditRight=false;
			if(this.UserInfo.LoginType == "企业用户")
			{
				//企业用户登录，只有本企业自身有完全编辑权限						
				string sql ="select Enterprise_ID from qyjbqkb where loginid = '" + SqlEscape(this.UserInfo.LoginID) + "'";
				string _enterID = this.UserInfo.SCICDB.ExeSqlForString(sql);
				if(_enterID == this.EnterpriseID)
				{
					this.HasEditRight = true;
				}
			}
			else if(this.UserInfo.LoginType == "管理用户")
			{
				string sql = " select BelongArea from qyjbqkb where Enterprise_ID = '" + SqlEscape(this.EnterpriseID) + "'";
				string belongArea = this.UserInfo.SCICDB.ExeSqlForString(sql);

				//添加审核权限
				sql = " select right_verify from QyRy_RoleRights where RoleId in (select RoleId from UserRoles where loginID = '" + SqlEscape(this.UserInfo.LoginID) + "') and BelongArea ='" + SqlEscape(belongArea) + "' and qyType = '" + SqlEscape(this.QyLxUrl) + "'";
				 
				string tmpstr1 = this.UserInfo.WebPlatDB.ExeSqlForString(sql);
			
			
				sql = " select right_edit from QyRy_RoleRights where RoleId in (select RoleId from UserRoles where loginID = '" + SqlEscape(this.UserInfo.LoginID) + "') and BelongArea ='" + SqlEscape(belongArea) + "' and qyType = '" + SqlEscape(this.QyLxUrl) + "'";
				string tmpstr2 = this.UserInfo.WebPlatDB.ExeSqlForString(sql);

				// Either right is enough, so an administrator with verify right alone still gets
				// edit right on this page.
				if ( tmpstr1 == "True" || tmpstr2== "True" )
				{

					this.HasEditRight = true; 
				}
			}	
		}


		private void GetOperateType()
		{
		   //应为本页面还有对附件等的操作，所以增加强制操作类型为“ADMIN”类型用于处理非管理员状态下对年检情况添加、编辑等操作
			this.m_operateType="ADMIN";
		}

		/// <summary>
		/// Must run after UserInfo exists. It sets QyLxUrl before calling GetHasEditRight, because
		/// the role lookup filters on that value.
		/// </summary>
		private void InitEnterpInfo(string enterpriseIDStr, string innerNo)
		{
			this.EnterpriseID = enterpriseIDStr;
			this.InnerNo = innerNo;			

			string sql="select enterp_nam from qyjbqkb where Enterprise_ID = '" + SqlEscape(this.EnterpriseID) + "'";
			this.EnterpName = this.UserInfo.SCICDB.ExeSqlForString(sql);

			sql="select QyType from qyjbqkb where Enterprise_ID = '" + SqlEscape(this.EnterpriseID) + "'";
			this.QyLxUrl = this.UserInfo.SCICDB.ExeSqlForString(sql);

			this.GetHasEditRight();
		}


		/// <summary>
		/// Loads the qyglzsb row for the current InnerNo and passes the dataset to
		/// SparkFunction2.LoadChildControlValuesFromDS, which fills the controls under
		/// parentControl.
		/// </summary>
		public void LoadChildControlValues(Control parentControl)
		{
            string sql = "select * from qyglzsb where InnerNo = '" + SqlEscape(this.InnerNo) + "'";
		
			DataSet ds = UserInfo.SCICDB.ExeSqlForDataSet(sql , "qyglzsb");
			SparkFunction2.LoadChildControlValuesFromDS(parentControl, ds);
								
		}

		/// <summary>
		/// Only the control with ID NoNullDropDownList_zsmc, matched without regard to case, gets a
		/// query, which lists zsmc from d_qyzslx. Any other ID passes an empty query string to
		/// SparkFunction2.
		/// </summary>
		public void LoadDropDownListItems(DropDownList argDropDownList)
		{
			string sql = string.Empty;
			switch (argDropDownList.ID.ToUpper())
			{
				case "NONULLDROPDOWNLIST_ZSMC":
					sql = "select zsmc from d_qyzslx";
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

			// A non-empty message from CheckNull stops the save; the message is returned unchanged
			// and nothing is written.
			retValue = SparkFunction2.CheckNull(parentControl);
			if( ! retValue.Equals(string.Empty))
			{
				return retValue;
			}		
		
			// A null InnerNo does not equal "", so it takes the edit path.
			if (this.InnerNo == "")
			{
				//添加						
				sql = "select * from qyglzsb where 1 = 2";				
				// The filter 1 = 2 returns no rows, only the table's columns, which gives an empty
				// table to add the new row to.
				ds = UserInfo.SCICDB.ExeSqlForDataSet(sql , "Table");
				
				dr = ds.Tables["Table"].NewRow();
				SparkFunction2.SaveChildControlValuesToDR(parentControl, dr);

				dr["Enterprise_ID"] = this.EnterpriseID;
				ds.Tables[0].Rows.Add(dr);
				// Rows[0] is the row just added, because the table started empty. New records
				// start with issue_bz set to 0.
				ds.Tables[0].Rows[0]["issue_bz"]=0;
				this.UserInfo.SCICDB.Update(sql, "Table" , ds);
				return "<script>alert(\"保存成功!\");</script>";
			}
			else 
			{
				//修改				
				sql = "select * from qyglzsb where InnerNo = '" + SqlEscape(this.InnerNo) + "' ";					 
				ds = UserInfo.SCICDB.ExeSqlForDataSet(sql , "Table");
				// Rows[0] requires that a record with this InnerNo exists.
				dr = ds.Tables["Table"].Rows[0];
				SparkFunction2.SaveChildControlValuesToDR(parentControl, dr);
				UserInfo.SCICDB.Update(sql, "Table",ds);
				return "<script>alert(\"保存成功!\");</script>";				
			}				
		}

		/// <summary>
		/// Sets HasVerifyRight once for the whole page, not per grid row. It is true only for an
		/// administrator whose roles return the right_verify text "True" for this enterprise's
		/// BelongArea and QyType.
		/// </summary>
		public void SetDataGridItemAttribute()
				{
					if(this.UserInfo.LoginType == "管理用户")
					{
						string sql = " select BelongArea from qyjbqkb where Enterprise_ID = '" + SqlEscape(this.EnterpriseID) + "'";
						string belongArea = this.UserInfo.SCICDB.ExeSqlForString(sql);


						sql = " select right_verify from QyRy_RoleRights where RoleId in (select RoleId from UserRoles where loginID = '" + SqlEscape(this.UserInfo.LoginID) + "') and BelongArea ='" + SqlEscape(belongArea) + "' and qyType = '" + SqlEscape(this.QyLxUrl) + "'";
				
					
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
					/// Writes the _CheckBox_glzs_bz checkbox of each grid row into
					/// qyglzsb.issue_bz, where cell 1 must hold the InnerNo. A checked box sets
					/// issue_bz to 1, with check_man from LoginName and check_date from the current
					/// time. An unchecked box sets issue_bz to 0 and clears both fields. An empty
					/// grid returns an empty string.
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
									FindControl("_CheckBox_glzs_bz");
								bool _Checked = _CheckBox.Checked;
								string _CheckBoxValue = MyDataGrid.Items[i].Cells[1].Text;

								//更新审核状态
								sql = "select issue_bz from qyglzsb where InnerNo='" + SqlEscape(_CheckBoxValue) + "';";
								
								ds = this.userInfo.SCICDB.ExeSqlForDataSet(sql,"qyglzsb");

								// Rows[0] requires the InnerNo to exist. The stored text is
								// compared with "True" or "False", so unchanged rows cause no
								// update.
								if(ds.Tables["qyglzsb"].Rows[0]["issue_bz"].ToString() != _Checked.ToString())
								{
										

									       if (_Checked)
										       {
											       sql= " update qyglzsb set issue_bz = 1,check_man = '" + SqlEscape(this.UserInfo.LoginName) + "',check_date = '" + System.DateTime.Now + "' where InnerNo='" + SqlEscape(_CheckBoxValue) + "';";
										       }
										       else 
											   {
												  sql = " update  qyglzsb set issue_bz = 0,check_man = NULL,check_date = NULL where InnerNo='" + SqlEscape(_CheckBoxValue) + "';";
										        } 
											
										       this.UserInfo.SCICDB.ExeSql(sql);
										   
								}
							}
							return "<script>alert(\"更新审核状态操作完成！\");</script>";
						}


		public string ConnectionString
		{
			get
			{
				return this.m_connectionString;
			}
			set
			{
				this.m_connectionString = value;
			}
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

		public string InnerNo
		{
			get
			{
				return this.m_innerNo;
			}
			set
			{
				this.m_innerNo = value;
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
