/*
 * Edits the records of one person that are keyed by Penalty_ID, passing nearly all data work to a
 * Ryxzcf_DetailBLL. Each request builds that object from the session login name and the query
 * values. The click and grid handlers run after Load and all use it. A form inside PlaceHolderTemp
 * shares the page with MyDataGrid. SetBtnVisible switches between browse state (New shown, form
 * disabled) and edit state (Save and Cancel shown, form enabled). Every action that changes data
 * rebinds the grid from GetBindSql, and Save and Cancel end by reloading the page without
 * penalty_id.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using SkySword.Web.UI;
using MQCN.Web.Help;
using EntPerson.QyAndRy.BLL;
using SparkFunction = MQCN.Web.Help.SparkFunction2;

namespace EntPerson.QyAndRy.Page
{
	/// <summary>
	/// Ryxzcf_Detail 的摘要说明。
	/// </summary>
	public class Ryxzcf_Detail : System.Web.UI.Page
	{
		#region 批量审核相关代码
		/// <summary>
		/// Passes the grid so the BLL can read the row cells, and writes the text the BLL returns
		/// to the response. It then rebinds so the grid shows the new verify state.
		/// </summary>
		private void BtnVerify_Click(object sender, System.EventArgs e)
		{
			//MyDataGrid进行赋值
			this.Response.Write(this.objRyxzcf_DetailBLL.VerifyItmStatusByGridCells(MyDataGrid));

			//将MyDataGrid绑定
            SparkFunction.BindPowerDataGrid(this.objRyxzcf_DetailBLL.UserInfo.ConnectionStringSCIC50, this.objRyxzcf_DetailBLL.GetBindSql(),this.MyDataGrid);
		}

		/// <summary>
		/// Same flow as BtnVerify_Click, but calls GsItmStatusByGridCells to update the GS flag
		/// from the rows.
		/// </summary>
		private void Btn_Gs_Click(object sender, System.EventArgs e)
		{
			//MyDataGrid进行赋值
			this.Response.Write(this.objRyxzcf_DetailBLL.GsItmStatusByGridCells(MyDataGrid));

			//将MyDataGrid绑定
            SparkFunction.BindPowerDataGrid(this.objRyxzcf_DetailBLL.UserInfo.ConnectionStringSCIC50, this.objRyxzcf_DetailBLL.GetBindSql(),this.MyDataGrid);
		}
		#endregion

		protected System.Web.UI.WebControls.TextBox TBenterp_nam;
		protected SkySword.Web.UI.PowerDataGrid MyDataGrid;
		protected System.Web.UI.WebControls.DropDownList DropDownList_cfbm;
		protected System.Web.UI.WebControls.TextBox TextBox_cfrq;
		protected System.Web.UI.WebControls.TextBox TextBox_cfqk;
		protected System.Web.UI.WebControls.Button btnNew;
		protected System.Web.UI.WebControls.Button btnSave;
		protected System.Web.UI.WebControls.Button btnCancel;
		protected System.Web.UI.WebControls.Label status;
		protected System.Web.UI.WebControls.TextBox TB_NAME;
		protected System.Web.UI.WebControls.CompareValidator Comparevalidator1;
		protected System.Web.UI.WebControls.Label Label_msg;
		protected System.Web.UI.WebControls.TextBox TB_cfzl;
		protected System.Web.UI.WebControls.Button BtnVerify;
		protected System.Web.UI.WebControls.Button Btn_Gs;

		protected System.Web.UI.WebControls.PlaceHolder PlaceHolderTemp;

		

		/// <summary>
		/// Null until Page_Load assigns it, and rebuilt on every request.
		/// </summary>
		protected EntPerson.QyAndRy.BLL.Ryxzcf_DetailBLL objRyxzcf_DetailBLL;

		public Ryxzcf_Detail()
		{
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			//先使用数据库视图类型的公有属性
			this.objRyxzcf_DetailBLL = GetRyxzcf_DetailBLLObj();

			//DataGrid控件属性赋值
			this.objRyxzcf_DetailBLL.SetDataGridItemAttribute();

			//加载行政处罚类型的下拉项
			if(!IsPostBack) this.objRyxzcf_DetailBLL.LoadDropDownListItems(this.DropDownList_cfbm);

			// First load only. The verify-right check hides both batch buttons. The edit-right
			// check then hides Save, Verify, New and Cancel and shows Label_msg. So a user with
			// verify right but no edit right still sees Btn_Gs.
			if(!IsPostBack)
				{ 
				//设置按钮可视状态
					this.SetBtnVisible(true);

				//设置文本框为不可编辑
					SparkFunction.SetControlEnable(this.PlaceHolderTemp,false);

					//如果没有审核权限
					if(!this.objRyxzcf_DetailBLL.HasVerifyRight)
					{
						this.BtnVerify.Visible = false;
						this.Btn_Gs.Visible = false;
					}
					//如果没有编辑权限
				if(!this.objRyxzcf_DetailBLL.HasEditRight)
				{
					this.btnSave.Visible = false;
					this.BtnVerify.Visible = false;
					this.btnNew.Visible = false;
					this.btnCancel.Visible = false;
					this.Label_msg.Visible = true;
				}
				//如果编辑或查看
				else if(this.objRyxzcf_DetailBLL.Penalty_ID != "")
					{
					SparkFunction.SetControlEnable(this.PlaceHolderTemp,true);
					//数据库表字段赋值给页面控件
					this.objRyxzcf_DetailBLL.LoadChildControlValues(this.PlaceHolderTemp);
					//设置GS按钮为不可用
					this.SetBtnVisible(false);
						
				}
					//动态设置所在地行政区域和企业名称
					this.TBenterp_nam.Text = this.objRyxzcf_DetailBLL.EnterpName;
					this.TB_NAME.Text = this.objRyxzcf_DetailBLL.PersonName;
	
                    //首次展现时绑定dg
                    SparkFunction.BindPowerDataGrid(this.objRyxzcf_DetailBLL.UserInfo.ConnectionStringSCIC50, this.objRyxzcf_DetailBLL.GetBindSql(), this.MyDataGrid);
			}			
		}
					
		#region//MyDataGrid_DeleteCommand删除事件
		/// <summary>
		/// The BLL removes the row named by the command arguments. The page then returns to browse
		/// state, empties the form and rebinds the grid so the row disappears.
		/// </summary>
		private void MyDataGrid_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			//删除一条记录到数据库中
			this.objRyxzcf_DetailBLL.DeleteClick(e,2);
			//设置按钮的可视属性
			this.SetBtnVisible(true);
			//将页面控制清空
			SparkFunction.PutNullToControls(this.PlaceHolderTemp);
//Get bind data source
            SparkFunction.BindPowerDataGrid(this.objRyxzcf_DetailBLL.UserInfo.ConnectionStringSCIC50, this.objRyxzcf_DetailBLL.GetBindSql(), this.MyDataGrid);
		}
		#endregion

		/// <summary>
		/// Applies per-row rules to data and alternating rows only; header and footer rows are
		/// skipped. The lookups expect the item template to contain controls with these four IDs.
		/// </summary>
		private void MyDataGrid_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{		
			

			if((ListItemType.Item == e.Item.ItemType) || (ListItemType.AlternatingItem == e.Item.ItemType ))
			{
				/*如果在审核通过状态下
				 *  1.统一用户查看不能更改记录，只能删除
				  2.管理用户查看不能更改记录，不能删除
				*/

				 CheckBox ckbVerify = new CheckBox();
				 Control objControl;
				objControl = e.Item.FindControl("_CheckBox_xzcf_bz");
				 ckbVerify = (CheckBox) objControl;
				

				 CheckBox ckbGs = new CheckBox();
				objControl = e.Item.FindControl("_CheckBox_sfgs_bz");
				 ckbGs = (CheckBox) objControl;
				

				 LinkButton btn_del =new LinkButton();
				 HyperLink lb_edit = new HyperLink();
				objControl = e.Item.FindControl("HyperLink_Edit");
				 lb_edit = (HyperLink) objControl;
				

				objControl = e.Item.FindControl("LinkButton_Delete");
				 btn_del = (LinkButton) objControl;
				

				//限制没有审核权限时的审核示意字段不可以选
				if( false == this.objRyxzcf_DetailBLL.HasVerifyRight)
				{
					ckbVerify.Enabled = false;
					ckbGs.Enabled = false;
				}

				if(ckbVerify.Checked)
				{
					// On a verified row, delete is always disabled. A "管理用户" login keeps the edit
					// link and gets the GS checkbox enabled, even when the line above disabled it
					// for lack of verify right. Any other login loses edit and GS as well.
					if(this.objRyxzcf_DetailBLL.UserInfo.LoginType=="管理用户")
					{
						btn_del.Enabled = false;
						ckbGs.Enabled = true;
					}
					else
					{
						btn_del.Enabled = false;
						lb_edit.Enabled = false;
						ckbGs.Enabled = false;
						
					}
				}
				else
				{
					
					// On an unverified row, GS cannot be set, and deleting first asks the browser
					// to confirm.
					ckbGs.Enabled = false;
					btn_del.Attributes.Add("onclick", "javascript:return confirm('确定删除吗?');");
				}
			}
		}
		/// <summary>
		/// 根据页面的请求参数，得到人员行政处罚DetailBLL一个实例
		/// </summary>
		/// <returns></returns>
		private EntPerson.QyAndRy.BLL.Ryxzcf_DetailBLL GetRyxzcf_DetailBLLObj()
		{
			// The query keys are matched without regard to case, so ryType also finds RyType or
			// RYTYPE. An empty penalty_id reaches the BLL when the page is opened without a
			// record.
			string userName = SparkFunction.CheckNullToEmpty(this.Session["LoginName"]);
			string ry_type = SparkFunction.CheckNullToEmpty(Request.QueryString["ryType"]);
			string person_id  = SparkFunction.CheckNullToEmpty(Request.QueryString["Person_ID"]);
			string _penalty_ID = SparkFunction.CheckNullToEmpty(Request.QueryString["penalty_id"]);
			string enterprise_ID = SparkFunction.CheckNullToEmpty(Request.QueryString["Enterprise_ID"]);

			return new EntPerson.QyAndRy.BLL.Ryxzcf_DetailBLL(userName,enterprise_ID,person_id,_penalty_ID,ry_type);
		}
		/// <summary>
		/// Passing true gives browse state: New shown, Save and Cancel hidden, form disabled.
		/// Passing false gives the reverse. BtnVerify and Btn_Gs are not touched.
		/// </summary>
		private void SetBtnVisible(bool abool)
		{
			this.btnNew.Visible = abool;
			this.btnSave.Visible = !abool;
			this.btnCancel.Visible = !abool;	
			SparkFunction.SetControlEnable(this.PlaceHolderTemp,!abool);
		}

		/// <summary>
		/// Shows both batch buttons only when the grid has at least one row; for example, a count
		/// of 0 hides them.
		/// </summary>
		private void SetBtnVerify()
		{
			if(this.MyDataGrid.Items.Count<1)
			{
				this.BtnVerify.Visible = false;
				this.Btn_Gs.Visible = false;
			}
			else
			{
				this.BtnVerify.Visible = true;
				this.Btn_Gs.Visible = true;
			}
		}

		/// <summary>
		/// Clears and enables the form and switches to edit state. Nothing is sent to the BLL until
		/// Save.
		/// </summary>
		private void btnNew_Click(object sender, System.EventArgs e)
		{
			//设置页面文本框可编辑
			SparkFunction.SetControlEnable(this.PlaceHolderTemp,true);
			//将页面控件值清空
			SparkFunction.PutNullToControls(this.PlaceHolderTemp);
			//设置按钮为可编状态，按钮状态为false
			SetBtnVisible(false);
		}

		/// <summary>
		/// The page returns to browse state before saving. The script then reloads the page with
		/// URL-encoded RyType, Enterprise_ID and Person_ID but no penalty_id, so the reload opens
		/// in browse state with the grid refreshed.
		/// </summary>
		private void btnSave_Click(object sender, System.EventArgs e)
		{
			//设置按钮不可编状态，按钮状态为true
			SetBtnVisible(true);
			//保存数据
			this.Response.Write(this.objRyxzcf_DetailBLL.SaveChildControlValues(this.PlaceHolderTemp));

			//转向
			this.Response.Write("<script>location='Ryxzcf_Detail.aspx?RyType=" + HttpUtility.UrlEncode(Convert.ToString(Request["RYTYPE"])) + "&Enterprise_ID=" +  HttpUtility.UrlEncode(Convert.ToString(this.objRyxzcf_DetailBLL.EnterpriseID)) + "&Person_ID=" + HttpUtility.UrlEncode(Convert.ToString(this.objRyxzcf_DetailBLL.PersonID)) + "';</script>");
		}

		/// <summary>
		/// Discards the form input and reloads with the same address as Save, leaving the record
		/// unchanged.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			//清空页面文本框
			SparkFunction.PutNullToControls(this.PlaceHolderTemp);
			//设置文本框不可编辑
			SparkFunction.SetControlEnable(this.PlaceHolderTemp,false);
			SetBtnVisible(true);
			this.Response.Write("<script>location='Ryxzcf_Detail.aspx?RyType=" + HttpUtility.UrlEncode(Convert.ToString(Request["RYTYPE"])) + "&Enterprise_ID=" +  HttpUtility.UrlEncode(Convert.ToString(this.objRyxzcf_DetailBLL.EnterpriseID)) + "&Person_ID=" + HttpUtility.UrlEncode(Convert.ToString(this.objRyxzcf_DetailBLL.PersonID)) + "';</script>");

		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent wires the buttons, the grid's delete and row-bound events, and Load
		/// before base.OnInit runs.
		/// </summary>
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
			this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			this.MyDataGrid.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.MyDataGrid_DeleteCommand);
			this.MyDataGrid.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.MyDataGrid_ItemDataBound);
			this.BtnVerify.Click += new System.EventHandler(this.BtnVerify_Click);
			this.Btn_Gs.Click += new System.EventHandler(this.Btn_Gs_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
