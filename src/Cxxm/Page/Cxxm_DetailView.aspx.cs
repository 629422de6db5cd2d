/*
 * Shows one project's detail page, chosen by the Itm_Number request value, and links its companies
 * and responsible people to their own view pages. Every request creates the business object in
 * Page_Load with the fixed login name "GUEST" and that item number. Page_Unload then disposes it,
 * so Load must run first on the same request. Only the first, non-postback request reads the
 * record and builds the hyperlink URLs. On postbacks the links keep the NavigateUrl values that
 * the HyperLink controls hold in view state.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using MQCN.Web.Help;
//***********以下是水晶报表的引用************
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;

namespace EntPerson.Cxxm.Page
{
	/// <summary>
	/// Cxxm_DetailView 的摘要说明。
	/// </summary>
	public partial class Cxxm_DetailView : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.CompareValidator CompareValidator2;
		protected System.Web.UI.WebControls.DropDownList DropDownList_sgdwzzdj;
		protected System.Web.UI.HtmlControls.HtmlForm Form_Cxxm_Detail;
		protected System.Web.UI.WebControls.HyperLink HLnk_Jldw;
		protected System.Web.UI.WebControls.HyperLink HLnk_Kcdw;
		protected System.Web.UI.WebControls.HyperLink HLnk_Kcfzr;
		protected System.Web.UI.WebControls.HyperLink HLnk_Sgdw;
		protected System.Web.UI.WebControls.HyperLink HLnk_Sjdw;
		protected System.Web.UI.WebControls.HyperLink HLnk_Sjfzr;
		protected System.Web.UI.WebControls.HyperLink HLnk_Xmjl;
		protected System.Web.UI.WebControls.HyperLink HLnk_Zj;
		/// <summary>
		/// Created anew in every Page_Load and disposed in Page_Unload. Its ViewDR row supplies the
		/// ID columns that every hyperlink built on first load reads.
		/// </summary>
		protected EntPerson.Cxxm.BLL.Cxxm_DetailViewBLL objCxxm_DetailViewBLL;
		protected System.Web.UI.WebControls.TextBox TextBox_ajdw;
		protected System.Web.UI.WebControls.TextBox TextBox_ajfzr;
		protected System.Web.UI.WebControls.TextBox TextBox_gcdd;
		protected System.Web.UI.WebControls.TextBox TextBox_gcmc;
		protected System.Web.UI.WebControls.TextBox TextBox_jgcc;
		protected System.Web.UI.WebControls.TextBox TextBox_jgrq;
		protected System.Web.UI.WebControls.TextBox TextBox_jldw;
		protected System.Web.UI.WebControls.TextBox TextBox_jldwfzr;
		protected System.Web.UI.WebControls.TextBox TextBox_jldwfzrdh;
		protected System.Web.UI.WebControls.TextBox Textbox_jsdw;
		protected System.Web.UI.WebControls.TextBox Textbox_jsdwfrzdh;
		protected System.Web.UI.WebControls.TextBox Textbox_jsdwfzr;
		protected System.Web.UI.WebControls.TextBox TextBox_jzmj;
		protected System.Web.UI.WebControls.TextBox TextBox_kcdw;
		protected System.Web.UI.WebControls.TextBox TextBox_kcdwfzr;
		protected System.Web.UI.WebControls.TextBox TextBox_kcdwfzrdh;
		protected System.Web.UI.WebControls.TextBox TextBox_kgrq;
		protected System.Web.UI.WebControls.TextBox Textbox_sgdw;
		protected System.Web.UI.WebControls.TextBox Textbox_sgdwdz;
		protected System.Web.UI.WebControls.TextBox Textbox_sgdwyb;
		protected System.Web.UI.WebControls.TextBox TextBox_sjdw;
		protected System.Web.UI.WebControls.TextBox TextBox_sjdwfzr;
		protected System.Web.UI.WebControls.TextBox TextBox_sjdwfzrdh;
		protected System.Web.UI.WebControls.TextBox TextBox_xmjl;
		protected System.Web.UI.WebControls.TextBox TextBox_xmjldh;
		protected System.Web.UI.WebControls.TextBox TextBox_xmjlzzzh;
		protected System.Web.UI.WebControls.TextBox TextBox_zj;
		protected System.Web.UI.WebControls.TextBox TextBox_zjdw;
		protected System.Web.UI.WebControls.TextBox TextBox_zjfzr;

		/// <summary>
		/// Runs on every request, postback or not, so that Page_Unload always has a business object
		/// to dispose. Only the link building is limited to the first request.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{

			//*************************
			//# 用户权限控制
			object objLoginName= "GUEST";
			// Request[...] searches the query string, form, cookies and server variables in turn.
			// The value passes through CheckNullToEmpty before it reaches the business object.
			string strItm_Number=SparkFunction2.CheckNullToEmpty(Request["Itm_Number"]);
			
			//*************************
			//# 初始化业务逻辑层对象
			objCxxm_DetailViewBLL= new EntPerson.Cxxm.BLL.Cxxm_DetailViewBLL(objLoginName, strItm_Number);

			//***********************************
			//# 填充取出的数据值
			if (!IsPostBack)
			{
				// Called before any ViewDR lookup below. Company links pass only an Enterprise_ID.
				// Person links pass the owning company's ID plus the person ID, with RYTYPE naming
				// the kind of person. The chief supervisor link depends on GetQyfl for the
				// supervising company. When that returns "单项进市企业", the link goes to Jlzcy_ListView
				// with GetRecID. Otherwise it goes to the person view with jlgcsid. For example,
				// with jldwid "A1" of another class and jlgcsid "P9", the URL ends in
				// Enterprise_ID=A1&Person_ID=P9.
				objCxxm_DetailViewBLL.GetViewDR();
				//施工单位
				HLnk_Sgdw.NavigateUrl="../../QyAndRy/Page/QyViewFrame.aspx?PAGE=JBQK&OPERATETYPE=VIEW&Enterprise_ID="+objCxxm_DetailViewBLL.ViewDR["sgdwid"].ToString();
				//监理单位
				HLnk_Jldw.NavigateUrl="../../QyAndRy/Page/QyViewFrame.aspx?PAGE=JBQK&OPERATETYPE=VIEW&Enterprise_ID="+objCxxm_DetailViewBLL.ViewDR["jldwid"].ToString();
				//勘察单位
				HLnk_Kcdw.NavigateUrl="../../QyAndRy/Page/QyViewFrame.aspx?PAGE=JBQK&OPERATETYPE=VIEW&Enterprise_ID="+objCxxm_DetailViewBLL.ViewDR["kcdwid"].ToString();
				//设计单位
				HLnk_Sjdw.NavigateUrl="../../QyAndRy/Page/QyViewFrame.aspx?PAGE=JBQK&OPERATETYPE=VIEW&Enterprise_ID="+objCxxm_DetailViewBLL.ViewDR["sjdwid"].ToString();
				//项目经理
				HLnk_Xmjl.NavigateUrl="../../QyAndRy/Page/RyViewFrame.aspx?PAGE=JBQK&RYTYPE=XMJL&Enterprise_ID="+objCxxm_DetailViewBLL.ViewDR["sgdwid"].ToString()+"&Person_ID="+objCxxm_DetailViewBLL.ViewDR["xmjlid"].ToString();
				//总监
				if(objCxxm_DetailViewBLL.GetQyfl(objCxxm_DetailViewBLL.ViewDR["jldwid"].ToString()) == "单项进市企业")
					HLnk_Zj.NavigateUrl="../../QyAndRy/Page/Jlzcy_ListView.aspx?Enterprise_ID="+objCxxm_DetailViewBLL.ViewDR["jldwid"].ToString()+"&RecID="+objCxxm_DetailViewBLL.GetRecID();
				else
					HLnk_Zj.NavigateUrl="../../QyAndRy/Page/RyViewFrame.aspx?PAGE=JBQK&RYTYPE=ZCJL&Enterprise_ID="+objCxxm_DetailViewBLL.ViewDR["jldwid"].ToString()+"&Person_ID="+objCxxm_DetailViewBLL.ViewDR["jlgcsid"].ToString();
				//勘察(现场)负责人
				HLnk_Kcfzr.NavigateUrl="../../QyAndRy/Page/RyViewFrame.aspx?PAGE=JBQK&RYTYPE=ZCJG&Enterprise_ID="+objCxxm_DetailViewBLL.ViewDR["kcdwid"].ToString()+"&Person_ID="+objCxxm_DetailViewBLL.ViewDR["kcfzrid"].ToString();
				//设计单位(现场)负责人
				HLnk_Sjfzr.NavigateUrl="../../QyAndRy/Page/RyViewFrame.aspx?PAGE=JBQK&RYTYPE=ZCJZ&Enterprise_ID="+objCxxm_DetailViewBLL.ViewDR["sjdwid"].ToString()+"&Person_ID="+objCxxm_DetailViewBLL.ViewDR["sjfzrid"].ToString();
			}
		}

		private void Page_Unload(object sender, System.EventArgs e)
	
		{
			// Relies on Page_Load having assigned the field earlier in this same request.
			objCxxm_DetailViewBLL.Dispose();
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches the Load and Unload handlers before base.OnInit runs, so
		/// they are in place before the page raises those events.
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
			this.Unload += new System.EventHandler(this.Page_Unload);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
