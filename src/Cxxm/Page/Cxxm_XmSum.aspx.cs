/*
 * Receives five summary strings under the query keys SumInfo0 to SumInfo4, as built by the project
 * list page, and keeps them in SumInfo on the first request.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace EntPerson.Cxxm.Page
{
	/// <summary>
	/// Cxxm_XmSum 的摘要说明。
	/// </summary>
	public partial class Cxxm_XmSum : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.Panel Pnl_View;
		/// <summary>
		/// Protected so the derived .aspx class can read it. It is set only on first load, so it
		/// stays null on postbacks.
		/// </summary>
		protected string[] SumInfo;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!IsPostBack)
			{
				// A missing key leaves null in its slot.
				SumInfo = new string[5];
				for (int index = 0; index < 5; index ++)
					SumInfo[index] = Request.QueryString["SumInfo" + index];
			}
		}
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
