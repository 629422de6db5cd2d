/*
 * Loads and saves the qyglzsb certificate records of one enterprise. The constructor sets the
 * operate type, builds a QyAndRyUser, reads the enterprise's name, type and edit right, and then
 * opens the SCICDB and WebPlatDB connections that Dispose closes. Page code then gets the list
 * SQL, fills controls from the row chosen by InnerNo, saves a new or changed row with an optional
 * image, deletes rows, and writes the stored image to a file for viewing. A separate review path
 * sets HasVerifyRight and sets issue_bz on each grid row from its checkbox. Queries are built as
 * text, with ids and names passed through SqlEscape.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using MQCN.Web.Help;
using DBHandler;
using SkySword.Web.UI;
namespace EntPerson.QyAndRy.BLL
{
	/// <summary>
	/// 页面功能：
	///		数据Binding、更新数据、删除数据等关于数据层的处理
	/// </summary>
	public class Qyglzs_DetailBLL
	{
		#region 构造方法
		/// <summary>
		/// 构造方法
		/// </summary>
		public Qyglzs_DetailBLL(string loginNameStr,string enterpriseIDStr,string innerNo)
		{
			// GetOperateType must run first because m_operateType is passed into the QyAndRyUser
			// constructor on the next line, and InitEnterpInfo then needs UserInfo for its
			// queries.
			GetOperateType();
			userInfo = new QyAndRyUser(loginNameStr,m_operateType);
			InitEnterpInfo(enterpriseIDStr,innerNo);
			// Decoded from the ConnSCIC app setting and exposed through ConnectionString; the
			// queries in this class go through UserInfo's SCICDB and WebPlatDB instead.
			m_connectionString = SparkFunction2.DecodeConnectionString(System.Configuration.ConfigurationSettings.AppSettings["ConnSCIC"]);			
			userInfo.SCICDB.Open();
			userInfo.WebPlatDB.Open();
		}

		/// <summary>
		/// 关闭数据库连接
		/// </summary>
		public void Dispose()
		{
			// Closes both connections opened in the constructor; the class does not implement
			// IDisposable, so the page has to call this itself.
			UserInfo.SCICDB.Close();
			UserInfo.WebPlatDB.Close();
		}
		#endregion

		#region 变量声明
		private string m_connectionString;  //数据库连接字符串
		#endregion

		#region 属性声明
		/// <summary>
		/// 数据库连接字符串
		/// </summary>
		public string ConnectionString
		{
			set { m_connectionString = value; }
			get { return m_connectionString; }
		}
		#endregion

		/// <summary>
		/// 转义SQL字符串中的单引号
		/// </summary>
		private static string SqlEscape(string value)
		{
			// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. a'b
			// becomes a''b; null stays null, and concatenating it gives the empty literal ''.
			return value == null ? null : value.Replace("'", "''");
		}

		#region 企业基本信息

		#region 页面权限等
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
		/// （错误项）企业信用ID
		/// </summary>
		private string m_innerNo;

		/// <summary>
		/// （错误项）企业信用ID
		/// </summary>
		public string InnerNo
		{
			get 
			{ 
				return m_innerNo;  
			} 
			set 
			{ 
				m_innerNo = value;  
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
		/// 得到OperateType值
		/// </summary>
		private void GetOperateType()
		{
			// The constructor always gets "ADMIN" from here.
			m_operateType = "ADMIN";  
		}

		/// <summary>
		/// 初始化企业信息
		/// </summary>
		private void InitEnterpInfo(string enterpriseIDStr,string innerNo)
		{
			EnterpriseID = enterpriseIDStr;
			InnerNo = innerNo;

			//获取企业名称
			string strSql = "select enterp_nam from qyjbqkb where Enterprise_ID = '"+ SqlEscape(EnterpriseID) +"'";
			// Name and type are read with two separate single-column queries on the same qyjbqkb
			// row.
			EnterpName = UserInfo.SCICDB.ExeSqlForString(strSql);

			//获取企业类型
			strSql = "select QyType from qyjbqkb where Enterprise_ID = '"+ SqlEscape(EnterpriseID) +"'";
			// QyLxUrl must be set before GetHasEditRight, which filters the role rights by it.
			QyLxUrl = UserInfo.SCICDB.ExeSqlForString(strSql);
			
			//获取是否可读写该企业
			GetHasEditRight();
		}

		/// <summary>
		/// 获取是否可维护该企业
		/// </summary>
		private void GetHasEditRight()
		{	
			// Starts false, so any login type other than "管理用户", or a role with neither right,
			// leaves the enterprise read-only.
			HasEditRight = false;
			if (UserInfo.LoginType == "管理用户")
			{
				string strSql, qyFl, rightEditstr, rightVerifystr;
				strSql = "select QyFL from qyjbqkb where Enterprise_ID = '"+ SqlEscape(EnterpriseID) +"'";
				qyFl = UserInfo.SCICDB.ExeSqlForString(strSql); 
				
				// Rights are matched on the user's roles from UserRoles plus this enterprise's
				// qyFl and QyLxUrl, so both enterprise values have to be loaded first.
				strSql = "select right_verify from QyRy_RoleRights where RoleId in (select RoleId from UserRoles where loginID = '"+ SqlEscape(UserInfo.LoginID) +"') and qyFl ='"+ SqlEscape(qyFl)+"' and qyType = '"+ SqlEscape(QyLxUrl)+"'";
				rightVerifystr = UserInfo.WebPlatDB.ExeSqlForString(strSql); 

				strSql = "select right_edit from QyRy_RoleRights where RoleId in (select RoleId from UserRoles where loginID = '"+ SqlEscape(UserInfo.LoginID) +"') and qyFl ='"+ SqlEscape(qyFl)+"' and qyType = '"+ SqlEscape(QyLxUrl)+"'";
				rightEditstr = UserInfo.WebPlatDB.ExeSqlForString(strSql); 

				// Either right grants edit; the result is compared as text with "True", so an
				// empty or null result counts as no right.
				if (rightVerifystr == "True" || rightEditstr == "True")
					HasEditRight = true;
			}
		}
		#endregion
		#endregion

		#region 页面初始化基本操作

		/// <summary>
		/// 得到绑定列表的查询语句
		/// </summary>
		public string GetBindSql()
		{
			// Lists every qyglzsb row of the enterprise, while the detail methods below work on
			// the single row selected by InnerNo.
			return "select * from qyglzsb where Enterprise_ID = '"+ SqlEscape(EnterpriseID) +"'";
		}

		/// <summary>
		/// 加载下拉菜单列表项
		/// </summary>
		/// <param name="argDropDownList">所要加载项目的下拉菜单</param>
		public void LoadDropDownListItems(DropDownList argDropDownList)
		{
			string strSql=string.Empty; //查询语句
			
			// The ID is upper-cased, so the match ignores case; any other ID leaves strSql empty,
			// and that empty string is still passed on.
			switch (argDropDownList.ID.ToUpper())
			{
				case "NONULLDROPDOWNLIST_ZSMC":
					strSql="select zsmc from d_qyzslx";
					break;
			}
			//调用方法加载下拉菜单
			SparkFunction2.LoadDropDownListItems(strSql,argDropDownList,UserInfo.SCICDB);	
		}

		/// <summary>
		/// 根据父控件窗口加载控件值
		/// </summary>
		/// <param name="parentControl">父控件窗口</param>
		public void LoadChildControlValues(Control parentControl)
		{
			//得到查询语句
			string strSql=string.Empty;
			// Uses InnerNo rather than EnterpriseID, so the controls show the one record being
			// edited.
			strSql = "select * from qyglzsb where InnerNo = '"+ SqlEscape(InnerNo) +"'";

			//执行返回数据集
			DataSet qyglzsDS;			
			qyglzsDS = UserInfo.SCICDB.ExeSqlForDataSet(strSql,"qyglzsb");

			//显示详细数据
			SparkFunction2.LoadChildControlValuesFromDS(parentControl,qyglzsDS);
		}

		/// <summary>
		/// 查看是否有图片
		/// </summary>
		public bool CheckImageExist()
		{
			string strSql = "select zs_FileName from qyglzsb where InnerNo  = '"+ SqlEscape(InnerNo) +"'";
			// CheckNullToEmpty lets a null file name read as "" and give false.
			string zs_FileName = SparkFunction2.CheckNullToEmpty(UserInfo.SCICDB.ExeSqlForString(strSql));
			if (zs_FileName != "")
				return true;
			else
				return false;
		}

		#endregion

		#region 浏览图片
		/// <summary>
		/// 浏览图片
		/// </summary>
		public string DownImage()
		{
		    // Relative folder given to UpLoadFile, which writes the stored bytes there and builds
		    // the URL returned to the page.
		    string strFilePath="\\UpLoadDB\\UpLoadFile\\";
			int ExpTime=50;

			string strSql="select * from qyglzsb where InnerNo  = '"+ SqlEscape(InnerNo) +"'";
			DataSet DS=UserInfo.SCICDB.ExeSqlForDataSet(strSql,"Table");
			string FileName=DS.Tables[0].Rows[0]["zs_FileName"].ToString();
			// Rows[0] needs a qyglzsb row for InnerNo; zs_FileSize must unbox to long and
			// zs_FileContent to byte[], so a DBNull in either throws InvalidCastException.
			long FileSize=(long)DS.Tables[0].Rows[0]["zs_FileSize"];
			byte[] FileBuffer=(byte[])DS.Tables[0].Rows[0]["zs_FileContent"];
			UpLoadFile DownFile=new UpLoadFile(strFilePath,FileName,FileSize,FileBuffer);//下载文件初始化
			// The file is written out before its URL is requested; ExpTime is passed through
			// unchanged.
			DownFile.WriteFileToServerHDD(ExpTime);
			return (DownFile.GetDownFileURL());
		}
		#endregion

		#region 删除后保存

		/// <summary>
		/// 删除后保存功能
		/// </summary>
		/// <param name="e">用于显示删除值</param>
		/// <param name="i">用于取值的单元</param>
		public void DeleteClick(DataGridCommandEventArgs e,int i)
		{
			//从实体数据库删除数据
			string strSql="";
			// The text of cell i in the clicked grid item is taken as the InnerNo of the row to
			// delete.
			strSql=" delete from qyglzsb where innerno ='"+ SqlEscape(e.Item.Cells[i].Text) +"'";
			userInfo.SCICDB.ExeSql(strSql);
		}
		#endregion

		#region 保存功能
		/// <summary>
		/// 保存所填内容到数据库
		/// </summary>
		/// <param name="parentControl">父控件窗口</param>
		/// <param name="txtUpFile">上载的文件</param>
		public string SaveChildControlValues(Control parentControl,HtmlInputFile txtUpFile)
		{
			//声明变量
			string strSql=string.Empty;
			DataRow dr;
			string checkResult = string.Empty;
			// Extensions and size limit are passed to UpFile as they are.
			string allowImgType="<.jpg><.gif><.bmp>"; //图片类型设定
			int allowFileSize=1000; //文件大小设定

			//检查是否为空
			checkResult = SparkFunction2.CheckNull(parentControl);
			// CheckNull returns a non-empty message when required fields are blank; that message
			// goes back to the page and nothing is saved.
			if (!checkResult.Equals(string.Empty))
				return checkResult;
			
			//新添加
			if (InnerNo == "")
			{
				//新添加
				strSql = "select * from qyglzsb where 1 = 2";
				// Reached only when InnerNo is exactly ""; a null InnerNo goes to the update
				// branch. The 1 = 2 filter returns no rows but still gives the qyglzsb columns, so
				// NewRow gets the full schema.
				DataSet ds = new DataSet();
				ds = UserInfo.SCICDB.ExeSqlForDataSet(strSql,"Table");

				//保存
				dr = ds.Tables["Table"].NewRow();
				SparkFunction2.SaveChildControlValuesToDR(parentControl,dr);
				// Set after the control values are copied, so it wins over any control bound to
				// the same column.
				dr["Enterprise_ID"] = EnterpriseID;
				ds.Tables[0].Rows.Add(dr);
				// New rows start with issue_bz 0; VerifyItmStatusByGridCells later sets 1 when the
				// row's box is checked.
				ds.Tables[0].Rows[0]["issue_bz"] = 0;

				//图片
				UpLoadFile file = new UpLoadFile();
				string uploadresult = file.UpFile(txtUpFile,allowImgType,allowFileSize);
				// UpFile returns "" on success, and both file-name columns get file.FileName. If
				// it returns a message and a file was really posted, the message is shown and
				// nothing is saved; with no file chosen, the row is saved without image data.
				if (uploadresult == string.Empty)
				{
					ds.Tables[0].Rows[0]["zs_RealFileName"] = file.FileName;
					ds.Tables[0].Rows[0]["zs_FileName"] = file.FileName;
					ds.Tables[0].Rows[0]["zs_FileSize"] = file.FileSize;
					ds.Tables[0].Rows[0]["zs_FileContent"] = file.FileBuffer;
				}
				else if (txtUpFile.PostedFile != null && txtUpFile.PostedFile.ContentLength > 0)
					return "<script>alert(\"" + uploadresult + "\");</script>";

				// Writes the added row back using the same select text and table name it was
				// loaded with.
				UserInfo.SCICDB.Update(strSql,"Table",ds);
				return "<script>alert(\"保存成功!\");</script>";
			}
			//更新
			else
			{
				strSql = "select * from qyglzsb where InnerNo = '"+ SqlEscape(InnerNo) +"' ";
				DataSet ds = new DataSet();
				ds = UserInfo.SCICDB.ExeSqlForDataSet(strSql,"Table");
				
				//保存
				dr = ds.Tables["Table"].Rows[0];
				// Rows[0] needs the InnerNo record to exist. The upload is checked before the
				// control values are copied, so a rejected file returns before the row changes.
				UpLoadFile file = new UpLoadFile();
				string uploadresult = file.UpFile(txtUpFile,allowImgType,allowFileSize);
				if (uploadresult == string.Empty)
				{
					ds.Tables[0].Rows[0]["zs_RealFileName"] = file.FileName;
					ds.Tables[0].Rows[0]["zs_FileName"] = file.FileName;
					ds.Tables[0].Rows[0]["zs_FileSize"] = file.FileSize;
					ds.Tables[0].Rows[0]["zs_FileContent"] = file.FileBuffer;
				}
				else if (txtUpFile.PostedFile != null && txtUpFile.PostedFile.ContentLength > 0)
					return "<script>alert(\"" + uploadresult + "\");</script>";
				// Control values are copied after the image columns, so any control bound to the
				// same columns wins.
				SparkFunction2.SaveChildControlValuesToDR(parentControl,dr);
				UserInfo.SCICDB.Update(strSql,"Table",ds);
				return "<script>alert(\"保存成功!\");</script>";
			}
		}

		#endregion	

		#region 审核

		/// <summary>
		/// 设置DataGrid的边框属性（是否可修改等）
		/// </summary>
		public void SetDataGridItemAttribute()
		{
			// Only "管理用户" logins can get the review right, and only from right_verify; unlike
			// GetHasEditRight, right_edit is not consulted.
			if (UserInfo.LoginType == "管理用户")
			{
				string strSql="";
				strSql = "select qyFl from qyjbqkb where enterprise_ID = '"+ SqlEscape(EnterpriseID) +"'"; //得到企业分类
				string qyFl = UserInfo.SCICDB.ExeSqlForString(strSql); 
				
				strSql = "select right_verify from QyRy_RoleRights where RoleId in (select RoleId from UserRoles where loginID = '"+ SqlEscape(UserInfo.LoginID) +"') and qyFl ='"+ SqlEscape(qyFl)+"' and qyType = '"+ SqlEscape(QyLxUrl)+"'";
				string rightVerifystr = UserInfo.WebPlatDB.ExeSqlForString(strSql); 
				if (rightVerifystr == "True")
					HasVerifyRight = true;
				else
					HasVerifyRight = false;
			}
			else
				HasVerifyRight =  false;

		}

		#region 可审核属性
		/// <summary>
		/// 可审核（设置DataGrid的边框属性）
		/// </summary>
		private bool m_hasVerifyRight;

		/// <summary>
		/// 可审核（设置DataGrid的边框属性）
		/// </summary>
		public bool HasVerifyRight
		{
			get 
			{ 
				return m_hasVerifyRight;  
			} 
			set 
			{ 
				m_hasVerifyRight = value;  
			}
		}
		#endregion

		/// <summary>
		/// 根据每一行选择框的项目内容来刷新信息
		/// </summary>
		/// <param name="MyDataGrid">要处理的DataGrid</param> 
		public string VerifyItmStatusByGridCells(PowerDataGrid MyDataGrid)
		{
			string strSql = string.Empty;
			DataSet myDataSet = new DataSet();	
			// An empty grid returns "" and shows no alert.
			int itemCounter = MyDataGrid.Items.Count;
			//如果没有任何数据则直接返回空
			if(itemCounter <= 0)
				return string.Empty;

			for(int i = 0; i < itemCounter; i ++)
			{
				//获得checkbox的文本
				System.Web.UI.WebControls.CheckBox myCheckBox = (System.Web.UI.WebControls.CheckBox)MyDataGrid.Items[i].FindControl("_CheckBox_glzs_bz");

				//取到现在checkbox的值
				bool checkedStatus;//状态
				// The stored issue_bz is compared as text with this bool's "True" or "False". For
				// example, stored False with the box checked gives "False" != "True", so issue_bz
				// becomes 1 and check_man and the current time are recorded; unchecking sets 0 and
				// clears both.
				checkedStatus = myCheckBox.Checked;

				//得到inner_ID
				string inner_ID = (MyDataGrid.Items[i].Cells[1]).Text ; 

				//检索数据库中该inner_ID的on_bz值
				strSql = "select issue_bz from qyglzsb where InnerNo='"+ SqlEscape(inner_ID) +"';";
				// The text of Cells[1] is used as InnerNo, and Rows[0] below needs that row to
				// still exist.
				myDataSet = userInfo.SCICDB.ExeSqlForDataSet(strSql, "qyglzsb");

				//表示这一行的值与页面中显示的不一样，即数据库中的值已经改变
				if (myDataSet.Tables["qyglzsb"].Rows[0]["issue_bz"].ToString() != checkedStatus.ToString())
				{
					//把状态改掉
					if (checkedStatus != false)
						strSql = " update qyglzsb set issue_bz = 1,check_man = '"+ SqlEscape(UserInfo.LoginName) +"',check_date = '"+ System.DateTime.Now +"' where InnerNo='"+ SqlEscape(inner_ID) +"';" ;
					else
  						strSql = " update  qyglzsb set issue_bz = 0,check_man = NULL,check_date = NULL where InnerNo='"+ SqlEscape(inner_ID) +"';"; 
					UserInfo.SCICDB.ExeSql(strSql);
				}
			}
			// Shown after the loop whether or not any row changed.
			return "<script>alert(\"更新审核状态操作完成！\");</script>";
		}
		#endregion
	}
}
