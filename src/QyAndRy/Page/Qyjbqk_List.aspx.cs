/*
 * Code-behind for a searchable enterprise list. Its base query comes from a Qyjbqk_ListBLL built
 * on every request from the session login name and the OperateType and QyType query values. On
 * first load it hides the verify button and grid columns 0, 6 and 7. In ADMIN mode with a valid
 * login, it redirects users whose LoginType is "企业用户" to their own detail page; for other users it
 * shows those columns and limits the query to issue_bz = 0. The final query is kept in view state
 * under _SPARK_QUERYSTRING so verify and delete rebind the same rows, and a search rebuilds it
 * from the base query.
 */
using System;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using SkySword.Web.UI;
using MQCN.Web.Help;
using EntPerson.QyAndRy.BLL;

namespace EntPerson.QyAndRy.Page
{
	/// <summary>
	/// <para>类全名称     :   Qyjbqk_List </para>
	/// <para>功能描述     :   Qyjbqk_List </para>
	/// <para>复杂表达式   :   无 </para>
	/// <para>使用特性     :   无 </para>
	/// <para>线程安全     :   true </para>
	/// <para>修改记录     :   无 </para>
	/// </summary>
	public partial class Qyjbqk_List : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Button BtnVerify;
		protected System.Web.UI.WebControls.DropDownList DropDownList_Issue_bz;
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected SkySword.Web.UI.PowerDataGrid MyDataGrid;
		protected System.Web.UI.WebControls.ImageButton IBSearch;
		protected System.Web.UI.WebControls.Image Image_Add;
		protected System.Web.UI.WebControls.Image Image_ExitAdmin;
		protected System.Web.UI.WebControls.Image Image_ToAdmin;		
		protected System.Web.UI.WebControls.Label Label_qyType;		
		protected EntPerson.QyAndRy.BLL.Qyjbqk_ListBLL objQyListBLL;
		protected string sqlStr;
		protected System.Web.UI.WebControls.TextBox TB_enterp_nam;
		protected System.Web.UI.WebControls.TextBox TB_Enterprise_ID;
		protected System.Web.UI.WebControls.TextBox TB_quali_num;
		protected System.Web.UI.WebControls.PlaceHolder PlaceHolderSearch;
		protected System.Web.UI.WebControls.PlaceHolder PH_Sfsh;		
		protected System.Web.UI.WebControls.DropDownList DropDownList_Qyfl;
		protected System.Web.UI.WebControls.TextBox Textbox_detail_add;
		
		
		/// <summary>
		/// Empty until Page_Load sets the base query.
		/// </summary>
		public Qyjbqk_List()
		{
			this.sqlStr=string.Empty;
		}

		private EntPerson.QyAndRy.BLL.Qyjbqk_ListBLL GetQyjbqk_ListBLLObj()
		{
			string tmpLoginName=SparkFunction2.CheckNullToEmpty(Session["LoginName"]);
			string QyType=SparkFunction2.CheckNullToEmpty(Request.QueryString["QyType"]);
			string OperateType=SparkFunction2.CheckNullToEmpty(Request.QueryString["OperateType"]);			
			return new Qyjbqk_ListBLL(tmpLoginName,OperateType,QyType);
		}
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			objQyListBLL=this.GetQyjbqk_ListBLLObj();
			// Reset to the base query on every request, so IBSearch_Click appends its filters to
			// the base and not to an earlier search.
			this.sqlStr=objQyListBLL.GetPrimaryQuery();
		
			if(!this.IsPostBack)
			{	
				objQyListBLL.LoadDropDownListItems(PlaceHolderSearch);
				this.BtnVerify.Visible=false;

				// The check box and action columns start hidden; only the ADMIN branch below shows
				// them again.
				this.MyDataGrid.Columns[0].Visible=false;
				this.MyDataGrid.Columns[6].Visible=false;	
				this.MyDataGrid.Columns[7].Visible=false;	
				this.Label_qyType.Text=objQyListBLL.qyTypeName();
				if(objQyListBLL.OperateType=="VIEW")
				{
					this.BtnVerify.Visible=false;
					this.MyDataGrid.Columns[0].Visible=false;
					this.MyDataGrid.Columns[6].Visible=false;	
					this.MyDataGrid.Columns[7].Visible=false;		
					this.PH_Sfsh.Visible=false;
				}

				// Both conditions must hold. Response.Redirect with a URL alone ends the response,
				// so a user whose LoginType is "企业用户" never reaches the column and filter lines
				// below.
				if(objQyListBLL.OperateType=="ADMIN")
				if(objQyListBLL.IsLoginTypeValidate())
				{	if(objQyListBLL.UserInfo.LoginType=="企业用户")
					{
						Response.Redirect("Qyjbqk_Detail.aspx?QyType="+objQyListBLL.UserInfo.QyType+"&OperateType="+objQyListBLL.OperateType
							+"&Enterprise_ID="+objQyListBLL.GetEnterprise_ID());
					}
					this.MyDataGrid.Columns[0].Visible=true;
					this.MyDataGrid.Columns[6].Visible=true;	
					this.MyDataGrid.Columns[7].Visible=true;	
					// Appended with a leading AND, so the base query from the BLL must already
					// contain a WHERE clause.
					this.sqlStr+=" AND issue_bz = 0";
				}
				// Rows with a null issue_bz are set to 0 on every first load, in every mode, so
				// the issue_bz = 0 filters below include them.
				objQyListBLL.UserInfo.SCICDB.ExeSql("update qyjbqkb set issue_bz =0 where issue_bz is null");
				// Saved so verify and delete can rebind the same filtered rows on later postbacks.
				this.ViewState.Add("_SPARK_QUERYSTRING",this.sqlStr);
				SparkFunction2.BindPowerDataGrid(objQyListBLL.ConnectionString,this.sqlStr,MyDataGrid);
			
				// The verify button is only considered when column 0 is visible, which happens
				// only in the ADMIN branch.
				if(this.MyDataGrid.Columns[0].Visible)
					SetBtnVerify();
			}
		}

		/// <summary>
		/// Hidden for an empty grid; otherwise shown only in ADMIN mode.
		/// </summary>
		private void SetBtnVerify()
		{
			if(this.MyDataGrid.Items.Count<1)
				this.BtnVerify.Visible=false;
			else if(objQyListBLL.OperateType=="ADMIN")
				this.BtnVerify.Visible=true;
			else this.BtnVerify.Visible=false;
		}

		private void BtnVerify_Click(object sender, System.EventArgs e)
		{
			// Writes the BLL's verify result into the response, then rebinds with the saved query
			// so the current search stays applied.
			Response.Write(this.objQyListBLL.VerifyItmStatusByGridCells(this.MyDataGrid));
			string str=System.Convert.ToString(this.ViewState["_SPARK_QUERYSTRING"]);

			SparkFunction2.BindPowerDataGrid(objQyListBLL.ConnectionString,str,MyDataGrid);
			
		}

		private void MyDataGrid_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Called for every item, header and footer included, with column indexes 1 and 2.
			objQyListBLL.SetDataGridItemAttribute(e,1,2);
			if(e.Item.ItemType==ListItemType.Item||e.Item.ItemType==ListItemType.AlternatingItem)
			{
				CheckBox _CheckBox_Qysh=new CheckBox();
				_CheckBox_Qysh=(CheckBox)e.Item.FindControl("_CheckBox_Qysh");
				LinkButton _LinkButton_Delete=new LinkButton();
				_LinkButton_Delete=(LinkButton)e.Item.FindControl("LinkButton_Delete");
				if(!objQyListBLL.HasVerifyRight)
					_CheckBox_Qysh.Enabled=false;
				// A checked row cannot be deleted; an unchecked one asks for confirmation, and
				// declining cancels the delete postback.
				if(_CheckBox_Qysh.Checked==true)
				{
					_LinkButton_Delete.Enabled=false;
				}
				else
				{
					_LinkButton_Delete.Attributes.Add("onclick","javascript:return confirm('删除该企业将删除与该企业相关的所有资质、人员等信息，确定删除吗?');");
				}
			}
		}

		private void MyDataGrid_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The enterprise key is read from the text of cell 1 of the clicked row; the grid is
			// then rebound with the saved query and the verify button recomputed.
			objQyListBLL.DeleteClick(e.Item.Cells[1].Text);
			string str=System.Convert.ToString(this.ViewState["_SPARK_QUERYSTRING"]);
			SparkFunction2.BindPowerDataGrid(objQyListBLL.ConnectionString,str,MyDataGrid);
			SetBtnVerify();
		}

		#region 用户自定义代码
		private void IBSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{		
			// sqlStr holds the base query set by Page_Load on this postback, plus the clause built
			// from the search controls.
			this.sqlStr+=SparkFunction2.GetSearchClause(this.PlaceHolderSearch);

			// In ADMIN mode only, a selection of "1" adds " AND issue_bz = 1" and "0" adds the 0
			// filter; any other value adds no filter.
			if(objQyListBLL.OperateType=="ADMIN")
			if(DropDownList_Issue_bz.SelectedValue == "0")
				sqlStr+=" AND issue_bz = 0";
			else if (DropDownList_Issue_bz.SelectedValue == "1")
				sqlStr+=" AND issue_bz = 1";
			
			this.ViewState.Add("_SPARK_QUERYSTRING",this.sqlStr);
			SparkFunction2.BindPowerDataGrid(objQyListBLL.ConnectionString,this.sqlStr,MyDataGrid);
			SetBtnVerify();			
		}	
		#endregion
		
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}

		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.BtnVerify.Click += new System.EventHandler(this.BtnVerify_Click);
			this.MyDataGrid.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.MyDataGrid_ItemDataBound);
			this.MyDataGrid.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.MyDataGrid_DeleteCommand);
			this.IBSearch.Click += new System.Web.UI.ImageClickEventHandler(this.IBSearch_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
	
		#endregion
	}
}
