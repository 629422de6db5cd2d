/*
 * Manages the certificate records a person has in table ryglzsb, each picked out by InnerNo. It
 * can check for, delete, load, save and download them, and it sets their verified flag (issue_bz)
 * from a grid. The constructor opens the SCICDB and WebPlatDB connections and calls InitInfo,
 * which loads the enterprise name, the person name and the edit right. The connections stay open
 * until Dispose closes them, so callers must call Dispose when they are done. The InnerNo given to
 * the constructor decides whether SaveChildControlValues inserts a new row (empty InnerNo) or
 * updates the matching one.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using SkySword.Web.UI;
using MQCN.Web.Help;

namespace EntPerson.QyAndRy.BLL
{
	/// <summary>
	/// Ryglzs_DetailBLL 的摘要说明。
	/// </summary>
	public class Ryglzs_DetailBLL
	{	
		#region 成员变量

		private string m_enterpName;
		private string m_enterpriseID;
		private bool m_hasEditRight;		
		private bool m_hasVerifyRight;
		private string m_personID;
		private string m_personName;
		//人员类型
		private string m_rylx;
		private QyAndRyUser userInfo;
		private string m_innerNo;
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
		public bool HasVerifyRight
		{
			get{return m_hasVerifyRight;}
			set{m_hasVerifyRight = value;}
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
		
		public string InnerNo
		{
			get{return m_innerNo;}
			set{m_innerNo = value;}
		}
		#endregion
		
		#region 方法
		
		/// <summary>
		/// Both connections are opened before InitInfo because InitInfo, and the rights check it
		/// calls, query SCICDB and WebPlatDB.
		/// </summary>
		public Ryglzs_DetailBLL(string loginNameStr,string enterpriseIDStr,string personIDStr, string innerNo, string ryType)
		{	
			RyType = ryType;
			//创建用户登录信息类
			UserInfo = new QyAndRyUser(loginNameStr,"ADMIN");
			UserInfo.SCICDB.Open();
			UserInfo.WebPlatDB.Open();			

			InitInfo(enterpriseIDStr,personIDStr,innerNo);			
		}

		/// <summary>
		/// Doubles each single quote so a value stays inside its quoted SQL literal, e.g. O'Brien
		/// becomes O''Brien; a null value stays null, and concatenating null yields an empty
		/// literal ''.
		/// </summary>
		private static string EscapeSql(string value)
		{
			if (value == null)
				return null;
			return value.Replace("'", "''");
		}
		
		/// <summary>
		/// True when the zs_FileName stored for the current InnerNo is not empty after
		/// CheckNullToEmpty.
		/// </summary>
		public bool CheckImageExist()
		{
			string sqlStr = "select zs_FileName from ryglzsb where InnerNo  = '" + EscapeSql(InnerNo) + "'";
			string filename = SparkFunction2.CheckNullToEmpty(UserInfo.SCICDB.ExeSqlForString(sqlStr));
			if (filename != "")
				return true;
			else 
				return false;
		}
		
		/// <summary>
		/// The inner number is read from cell i of the clicked grid item, so the caller must pass
		/// the index of the InnerNo column.
		/// </summary>
		public void DeleteClick(DataGridCommandEventArgs e, int i)
		{
			string sqlstr = " delete from ryglzsb where innerno ='" + EscapeSql(e.Item.Cells[i].Text)+ "'";
			UserInfo.SCICDB.ExeSql(sqlstr);
		}


		public void Dispose()
		{
			UserInfo.SCICDB.Close();
			UserInfo.WebPlatDB.Close();
		}

		/// <summary>
		/// Reads the first matching row, so it throws if no record has this InnerNo, and the casts
		/// throw if zs_FileSize or zs_FileContent is DBNull. The stored bytes are written under
		/// uploadPath with a size limit of 50, and the URL for downloading them is returned.
		/// </summary>
		public string DownImage()
		{
			string uploadPath = @"\UpLoadDB\UpLoadFile\";  
			int uploadFileMaxSize = 50;
			string sqlStr = "select * from ryglzsb where InnerNo  = '" + EscapeSql(InnerNo) + "'";
			DataSet ds=UserInfo.SCICDB.ExeSqlForDataSet (sqlStr,"Table");
			string filename =ds.Tables[0].Rows[0]["zs_FileName"].ToString();
			long	filesize         =	(long)ds.Tables[0].Rows[0]["zs_FileSize"];
			byte[]	fileBuffer		 =	(byte[])ds.Tables[0].Rows[0]["zs_FileContent"];
			
			MQCN.Web.Help.UpLoadFile upLoadFile = new MQCN.Web.Help.UpLoadFile(uploadPath,filename,filesize,fileBuffer);
			upLoadFile.WriteFileToServerHDD(uploadFileMaxSize);		
			return upLoadFile.GetDownFileURL();
		}

		/// <summary>
		/// Query for binding the grid: every certificate row of the current person.
		/// </summary>
		public string GetBindSql()
		{
			return "select * from ryglzsb where Person_ID = '" + EscapeSql(this.PersonID) + "'";
		}
		
		/// <summary>
		/// Only the login type "管理用户" can get true. Takes the enterprise's qyFl and QyType, then
		/// reads right_verify and right_edit from QyRy_RoleRights for the user's roles matching
		/// both; either one equal to the string "True" grants edit.
		/// </summary>
		private void GetHasEditRight()
		{			
			HasEditRight = false;
			if (UserInfo.LoginType == "管理用户")
			{
				string sqlstr = "select qyFl from qyjbqkb where Enterprise_ID = '" + EscapeSql(EnterpriseID) + "'"; 
				string CompPropertyStr = UserInfo.SCICDB.ExeSqlForString(sqlstr);
				sqlstr = "select QyType from qyjbqkb where Enterprise_ID = '" + EscapeSql(EnterpriseID) + "'"; 
				string CompTypeStr = UserInfo.SCICDB.ExeSqlForString(sqlstr);

				sqlstr = "select right_verify from QyRy_RoleRights where RoleId in (select RoleId from UserRoles where loginID = '"+ EscapeSql(UserInfo.LoginID)+ "') and qyFl ='"+EscapeSql(CompPropertyStr) + "' and qyType = '" + EscapeSql(CompTypeStr) + "'";
				string rightCheck=UserInfo.WebPlatDB.ExeSqlForString(sqlstr);
				sqlstr = "select right_edit from QyRy_RoleRights where RoleId in (select RoleId from UserRoles where loginID = '"+ EscapeSql(UserInfo.LoginID)+ "') and qyFl ='"+EscapeSql(CompPropertyStr) + "' and qyType = '" + EscapeSql(CompTypeStr) + "'";
				string rightEdit=UserInfo.WebPlatDB.ExeSqlForString(sqlstr);
				if(rightCheck == "True" || rightEdit == "True")
				{
					HasEditRight = true;
				}
				
			}
		}

		/// <summary>
		/// EnterpriseID and PersonID are set before their lookups and before GetHasEditRight, which
		/// reads EnterpriseID.
		/// </summary>
		private void InitInfo(string enterpriseIDStr, string personIDStr, string innerNo)
		{
			EnterpriseID = enterpriseIDStr;
			InnerNo = innerNo;
			string sqlstr = "select enterp_nam from qyjbqkb where Enterprise_ID = '" + EscapeSql(EnterpriseID) + "'";
			EnterpName = UserInfo.SCICDB.ExeSqlForString(sqlstr);
			
			PersonID = personIDStr;
			sqlstr = "select name from ryjbqkb where Person_ID = '" + EscapeSql(PersonID) + "'";
			PersonName = UserInfo.SCICDB.ExeSqlForString(sqlstr);
			
			GetHasEditRight();			
		}
		
		/// <summary>
		/// Fills the controls under parentControl from the record with the current InnerNo, through
		/// SparkFunction2.
		/// </summary>
		public void LoadChildControlValues( Control parentControl )
		{
			string mySql = "select * from ryglzsb where InnerNo = '" + EscapeSql(InnerNo) + "'";
			DataSet ds = UserInfo.SCICDB.ExeSqlForDataSet(mySql, "ryglzsb");
			MQCN.Web.Help.SparkFunction2.LoadChildControlValuesFromDS( parentControl, ds ) ;
		}
		
		public void LoadDropDownListItems(DropDownList argDropDownList)
		{
			string sqlStr = string.Empty;
			// Only one control ID maps to a query; for any other ID sqlStr stays empty and is
			// passed on as is.
			switch (argDropDownList.ID.ToUpper())
			{
				case "NONULLDROPDOWNLIST_ZSMC"	: sqlStr = "select zsmc from d_ryzslx";break;
			}
			MQCN.Web.Help.SparkFunction2.LoadDropDownListItems(sqlStr, argDropDownList, UserInfo.SCICDB);			
		}
		
		/// <summary>
		/// Returns text for the page: the CheckNull message if required fields are missing, an
		/// alert script carrying the upload error, or a success alert. Upload: if UpFile returns
		/// empty, the file name, size and bytes go into the row; if it returns an error while a
		/// file was really posted, saving stops; if no file was posted, the error is ignored and
		/// the row is saved without file data.
		/// </summary>
		public string SaveChildControlValues(Control parentControl,HtmlInputFile txtUpFile)
		{
			string checkResult = string.Empty;
			MQCN.Web.Help.UpLoadFile myUpLoadFile;
			string sqlStr = string.Empty;
			string uploadFileExtension="<.jpg><.gif><.bmp>";//允许上传的文件类型
			int uploadFileMaxSize = 1000;//设置允许上传最大文件大小，单位：K（1000k=1M)
			string uploadFileResult = string.Empty ;
			DataRow dr ;
			myUpLoadFile = new MQCN.Web.Help.UpLoadFile();
			DataSet ds  = new DataSet();

			checkResult = SparkFunction2.CheckNull(parentControl);			
			if (!checkResult.Equals(string.Empty))
				return checkResult;	
			
			// A null InnerNo does not equal "" and takes the update branch.
			if(this.InnerNo =="")
			{
				// "where 1 = 2" returns no rows but gives the DataSet the table's columns, so a
				// new row can be built and written back through Update.
				sqlStr = "select * from ryglzsb where 1 = 2";
				ds = UserInfo.SCICDB.ExeSqlForDataSet(sqlStr, "Table");
				dr=ds.Tables["Table"].NewRow();
				SparkFunction2.SaveChildControlValuesToDR(parentControl,dr);
				dr["Person_ID"] = this.PersonID  ;
				ds.Tables[0].Rows.Add(dr);
				// New certificates start with issue_bz 0, meaning not yet verified.
				ds.Tables[0].Rows[0]["issue_bz"]	= 0;
				uploadFileResult = myUpLoadFile.UpFile(txtUpFile,uploadFileExtension,uploadFileMaxSize);
				if (uploadFileResult == string.Empty)
				{
					ds.Tables[0].Rows[0]["zs_RealFileName"]		= myUpLoadFile.FileName;
					ds.Tables[0].Rows[0]["zs_FileName"]			= myUpLoadFile.FileName;
					ds.Tables[0].Rows[0]["zs_FileSize"]	= myUpLoadFile.FileSize;
					ds.Tables[0].Rows[0]["zs_FileContent"]		= myUpLoadFile.FileBuffer;
				}				
				else if (txtUpFile.PostedFile != null && txtUpFile.PostedFile.ContentLength > 0)
					return "<script>alert(\"" + uploadFileResult + "\");</script>";
				UserInfo.SCICDB.Update(sqlStr, "Table", ds);
				return "<script>alert(\"保存成功!\");</script>";
			}
			else
			{
				sqlStr = "select * from ryglzsb where InnerNo = '" + EscapeSql(InnerNo) + "' ";
				ds = UserInfo.SCICDB.ExeSqlForDataSet(sqlStr, "Table");
				// Throws if no row has this InnerNo.
				dr=ds.Tables["Table"].Rows[0];
				uploadFileResult = myUpLoadFile.UpFile(txtUpFile,uploadFileExtension,uploadFileMaxSize);

				if (uploadFileResult == string.Empty)
				{
					ds.Tables[0].Rows[0]["zs_RealFileName"]		= myUpLoadFile.FileName;
					ds.Tables[0].Rows[0]["zs_FileName"]			= myUpLoadFile.FileName;
					ds.Tables[0].Rows[0]["zs_FileSize"]	= myUpLoadFile.FileSize;
					ds.Tables[0].Rows[0]["zs_FileContent"]		= myUpLoadFile.FileBuffer;
				}
				else if (txtUpFile.PostedFile != null && txtUpFile.PostedFile.ContentLength > 0)
					return "<script>alert(\"" + uploadFileResult + "\");</script>";
				SparkFunction2.SaveChildControlValuesToDR(parentControl,dr);
				UserInfo.SCICDB.Update(sqlStr, "Table", ds);
				return "<script>alert(\"保存成功!\");</script>";				
				
			}
			
		}
		
		/// <summary>
		/// Sets HasVerifyRight from the same role lookup as GetHasEditRight, but only right_verify
		/// counts here, and any login type other than "管理用户" gets false.
		/// </summary>
		public void SetDataGridItemAttribute()
		{
			//检查是否有审核员表项内容的权限
			if(UserInfo.LoginType == "管理用户")
			{
				string sqlstr = "select qyFl from qyjbqkb where enterprise_ID = '" + EscapeSql(EnterpriseID) + "'"; 
				string CompPropertyStr = UserInfo.SCICDB.ExeSqlForString(sqlstr);
				sqlstr = "select QyType from qyjbqkb where enterprise_ID = '" + EscapeSql(EnterpriseID) + "'"; 
				string CompTypeStr = UserInfo.SCICDB.ExeSqlForString(sqlstr);

				sqlstr = "select right_verify from QyRy_RoleRights where RoleId in (select RoleId from UserRoles where loginID = '"+ EscapeSql(UserInfo.LoginID)+ "') and qyFl ='"+EscapeSql(CompPropertyStr) + "' and qyType = '" + EscapeSql(CompTypeStr) + "'";
				string rightCheck=UserInfo.WebPlatDB.ExeSqlForString(sqlstr);
				if(rightCheck == "True")
				{
					HasVerifyRight = true;
				}
				else
				{
					HasVerifyRight = false;
				}
			}
			else
			{
				HasVerifyRight = false;
			}
		}

		/// <summary>
		/// Writes each grid row's checkbox state back to issue_bz and returns an alert script, or
		/// an empty string when the grid has no items.
		/// </summary>
		public string VerifyItmStatusByGridCells(PowerDataGrid MyDataGrid)
		{
			string mysql = string.Empty;
			DataSet myDataSet = new DataSet();

			int totalItms = MyDataGrid.Items.Count;
			if(totalItms <= 0)
			{
				return string.Empty;
			}
			for(int itmIndex = 0; itmIndex<totalItms; itmIndex++)
			{
				//根据当前页面中的CheckBox控件的checked属性
				CheckBox checkStatus = (CheckBox)MyDataGrid.Items[itmIndex].FindControl("_CheckBox_glzs_bz");
				bool thisCheckStatus = checkStatus.Checked;
				// Cell 1 of each item must hold the InnerNo.
				string thisItmInnerNo  = MyDataGrid.Items[itmIndex].Cells[1].Text;
				//是否审核
				mysql = "select issue_bz from ryglzsb where InnerNo='"+EscapeSql(thisItmInnerNo)+"';";
				// userInfo is the field behind UserInfo, so this is the same connection.
				myDataSet = userInfo.SCICDB.ExeSqlForDataSet(mysql,"ryglzsb");
				//与数据库中记录的状态不一致时，才执行更新
				if(myDataSet.Tables["ryglzsb"].Rows[0]["issue_bz"].ToString() != thisCheckStatus.ToString())
				{
					// The stored issue_bz text is compared with bool.ToString(), "True" or
					// "False", and only rows that differ are updated. E.g. the database gives
					// "False" and the box is checked, so "True" differs and the row gets issue_bz
					// 1 with the login name and the current time; unchecking clears check_man and
					// check_date.
					if(thisCheckStatus == true)
					{
						mysql = " update ryglzsb set issue_bz = 1,"
							+ "check_man = '"+ EscapeSql(UserInfo.LoginName) + "',"
							+ "check_date = '"+ DateTime.Now + "'"
							+ " where InnerNo='"+EscapeSql(thisItmInnerNo)+"';";
					}
					else
					{
						mysql = " update  ryglzsb set issue_bz = 0,"
							+ "check_man = NULL,"
							+ "check_date = NULL "
							+ " where InnerNo='"+EscapeSql(thisItmInnerNo)+"';";
					}
					UserInfo.SCICDB.ExeSql(mysql);
				}
			}
			return "<script>alert(\"更新审核状态操作完成！\");</script>";
		}

		
		#endregion	
	}
}
