/*
 * Builds a start page that shows the logged-in user's status and a set of record counts. Page_Load
 * creates the QyAndRyUser object from the session, resolves Enterprise_id and a display name, and
 * sets up the two hyperlinks and images from the PageType request value. It then calls GetData,
 * which runs one scalar count query per counter field. For 企业用户 logins those queries are filtered
 * by Enterprise_id, and the Get...Sql helpers choose the project role column by QyType; other
 * logins get unfiltered counts. Each embedded value passes through EscapeSql, and every query
 * method depends on Page_Load having set objQyAndRyUser and Enterprise_id first.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using MQCN.Web.Help;

namespace EntPerson
{
	public class SelectType : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Image Img_QyAndRy;
		protected System.Web.UI.WebControls.Label LBStatus;
		protected System.Web.UI.WebControls.Image Img_Cxxm;
		protected System.Web.UI.WebControls.LinkButton Btn_Exit;
		protected System.Web.UI.WebControls.Panel PanelQy;
		/// <summary>
		/// Display name: enterp_nam from qyjbqkb for 企业用户 logins, UserRealName from UserInfo for
		/// any other login type.
		/// </summary>
		protected string LoginName;
		/// <summary>
		/// Key embedded in every enterprise-filtered query. Only Page_Load's 企业用户 branch assigns
		/// it, so for other logins it stays the constructor's empty string, and GetData's other
		/// branch never reads it.
		/// </summary>
		private string Enterprise_id;
		protected System.Web.UI.WebControls.HyperLink HLnk_QyAndRy;
		protected System.Web.UI.WebControls.HyperLink HLnk_Cxxm;
		protected System.Web.UI.WebControls.Panel PanelQyTj;
		protected System.Web.UI.WebControls.Panel PanelXm;
		/// <summary>
		/// Counters filled by GetData in groups of three: all rows, rows with issue_bz = 1 and rows
		/// with issue_bz = 0. The zero initializers remain only if GetData is not reached.
		/// </summary>
		protected int QyTotalNumber = 0;
		protected int QyYsNumber = 0;
		protected int QyWsNumber = 0;
		protected int QyRyTotalNumber = 0;
		protected int QyRyYsNumber = 0;
		protected int QyRyWsNumber = 0;
		protected int QyBlJlTotalNumber = 0;
		protected int QyBlJlYsNumber = 0;
		protected int QyBlJlWsNumber = 0;
		protected int QyGlRyTotalNumber = 0;
		protected int QyGlRyYsNumber = 0;
		protected int QyGlRyWsNumber = 0;
		protected int QyJsRyTotalNumber = 0;
		protected int QyJsRyYsNumber = 0;
		protected int QyJsRyWsNumber = 0;
		protected int QyZcRyTotalNumber = 0;
		protected int QyZcRyYsNumber = 0;
		protected int QyZcRyWsNumber = 0;
		/// <summary>
		/// The Xm groups count cxxmjbqkb rows and the pjpyqkb and xzcfqkb rows tied to projects
		/// through itm_number.
		/// </summary>
		protected int XmTotalNumber = 0;
		protected int XmYsNumber = 0;
		protected int XmWsNumber = 0;
		protected int XmRyTotalNumber = 0;
		protected int XmRyYsNumber = 0;
		protected int XmRyWsNumber = 0;
		protected int XmBlJlTotalNumber = 0;
		protected int XmBlJlYsNumber = 0;
		protected int XmBlJlWsNumber = 0;
		/// <summary>
		/// Created anew in each request's Page_Load. CheckQySH, GetData and every Get...Sql helper
		/// dereference it, so none of them may run before Page_Load.
		/// </summary>
		private QyAndRy.BLL.QyAndRyUser objQyAndRyUser;
	
		public SelectType()
		{
			// Starting both strings as empty rather than null means EscapeSql and the URL
			// concatenation in Page_Load get text even when the 企业用户 branch is skipped.
			LoginName=string.Empty;
			Enterprise_id=string.Empty;
		}

	
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches Page_Load and the exit-button handler before base.OnInit
		/// runs, so both are in place before the Load and postback events fire.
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
			this.Btn_Exit.Click += new System.EventHandler(this.Btn_Exit_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// Load fires before postback click events, so Page_Load and its full set of count queries
		/// still run before this handler writes the closing script.
		/// </summary>
		private void Btn_Exit_Click(object sender, System.EventArgs e)
		{
			Response.Write("<script>window.parent.close();</script>");
		}

		/// <summary>
		/// Convert.ToString turns null into an empty string, and every single quote is doubled so
		/// the value stays inside the surrounding quoted SQL literal; for example, a'b becomes
		/// a''b.
		/// </summary>
		private static string EscapeSql(object value)
		{
			return Convert.ToString(value).Replace("'", "''");
		}

		/// <summary>
		/// Reads issue_bz for the current Enterprise_id and treats only the exact returned text
		/// True as passed. Any other text, or null, gives false, so Page_Load shows the second
		/// status message.
		/// </summary>
		private bool CheckQySH()
		{
			string strSql="select issue_bz from qyjbqkb where enterprise_id = '"+EscapeSql(Enterprise_id)+"'";
			if (objQyAndRyUser.SCICDB.ExeSqlForString(strSql)=="True")
				return true;
			else
				return false;
		}

		/// <summary>
		/// Fills all the counter fields. Each query returns one number as text, which
		/// Convert.ToInt32 parses; a null string becomes 0, while empty or non-numeric text throws
		/// FormatException and stops the page load.
		/// </summary>
		private void GetData()
		{
			//定义企业统计语句
			string strSql = string.Empty;

			// Selects between the per-enterprise queries and the whole-database queries. Any
			// LoginType other than this exact string falls into the else branch.
			if (objQyAndRyUser.LoginType=="企业用户")
			{
				//企业下拉框
				strSql = "select Count(Enterprise_ID) as Number from qyjbqkb";
				// The three qyjbqkb counts carry no enterprise filter, so they are identical in
				// both branches. If issue_bz holds NULL or a value other than 0 or 1, Total
				// exceeds Ys plus Ws: 10 rows with 6 set to 1 and 3 set to 0 leave 1 row counted
				// only in Total.
				this.QyTotalNumber = Convert.ToInt32(objQyAndRyUser.SCICDB.ExeSqlForString(strSql));

				strSql = "select Count(Enterprise_ID) as Number from qyjbqkb where issue_bz = 1";
				this.QyYsNumber = Convert.ToInt32(objQyAndRyUser.SCICDB.ExeSqlForString(strSql));
				
				strSql = "select Count(Enterprise_ID) as Number from qyjbqkb where issue_bz = 0";
				this.QyWsNumber = Convert.ToInt32(objQyAndRyUser.SCICDB.ExeSqlForString(strSql));

				//人员列表下拉框
				strSql = "select Count(pjpyqkb.prize_id) as Number from pjpyqkb,prize_enterp where pjpyqkb.prize_id=prize_enterp.prize_id and prize_enterp.Enterprise_ID='"+EscapeSql(this.Enterprise_id)+"'";
				// Counts rows of the pjpyqkb to prize_enterp join rather than distinct prizes. One
				// prize_id linked to this enterprise by two prize_enterp rows adds 2.
				this.QyRyTotalNumber = Convert.ToInt32(objQyAndRyUser.SCICDB.ExeSqlForString(strSql));

				strSql = "select Count(pjpyqkb.prize_id) as Number from pjpyqkb,prize_enterp where pjpyqkb.prize_id=prize_enterp.prize_id and pjpyqkb.issue_bz = 1 and prize_enterp.Enterprise_ID='"+EscapeSql(this.Enterprise_id)+"'";
				this.QyRyYsNumber = Convert.ToInt32(objQyAndRyUser.SCICDB.ExeSqlForString(strSql));
				
				strSql = "select Count(pjpyqkb.prize_id) as Number from pjpyqkb,prize_enterp where pjpyqkb.prize_id=prize_enterp.prize_id and pjpyqkb.issue_bz = 0 and prize_enterp.Enterprise_ID='"+EscapeSql(this.Enterprise_id)+"'";
				this.QyRyWsNumber = Convert.ToInt32(objQyAndRyUser.SCICDB.ExeSqlForString(strSql));

				//不良记录下拉框
				strSql = "select Count(xzcfqkb.penalty_id) as Number from xzcfqkb,penalty_enterp where xzcfqkb.penalty_id=penalty_enterp.penalty_id and penalty_enterp.Enterprise_ID='"+EscapeSql(this.Enterprise_id)+"'";
				// Uses the same join-and-filter shape as the prize counts, but on xzcfqkb through
				// penalty_enterp on penalty_id; the issue_bz filter is taken from xzcfqkb.
				this.QyBlJlTotalNumber = Convert.ToInt32(objQyAndRyUser.SCICDB.ExeSqlForString(strSql));
				
				strSql = "select Count(xzcfqkb.penalty_id) as Number from xzcfqkb,penalty_enterp where xzcfqkb.penalty_id=penalty_enterp.penalty_id and xzcfqkb.issue_bz=1 and penalty_enterp.Enterprise_ID='"+EscapeSql(this.Enterprise_id)+"'";
				this.QyBlJlYsNumber = Convert.ToInt32(objQyAndRyUser.SCICDB.ExeSqlForString(strSql));
				
				strSql = "select Count(xzcfqkb.penalty_id) as Number from xzcfqkb,penalty_enterp where xzcfqkb.penalty_id=penalty_enterp.penalty_id and xzcfqkb.issue_bz=0 and penalty_enterp.Enterprise_ID='"+EscapeSql(this.Enterprise_id)+"'";
				this.QyBlJlWsNumber = Convert.ToInt32(objQyAndRyUser.SCICDB.ExeSqlForString(strSql));
				
				
				strSql = "select Count(Person_ID) as Number from ryjbqkb  where enterprise_id='"+EscapeSql(this.Enterprise_id)+"' and rytype<>'JSRY' and rytype<>'GLRY'";
				// This group excludes both the JSRY and GLRY person types. A row whose rytype is
				// NULL fails every <> and = test in SQL, so it is counted in none of the three
				// person groups.
				this.QyZcRyTotalNumber = Convert.ToInt32(objQyAndRyUser.SCICDB.ExeSqlForString(strSql));
				
				strSql = "select Count(Person_ID) as Number from ryjbqkb  where enterprise_id='"+EscapeSql(this.Enterprise_id)+"'  and issue_bz = 1 and rytype<>'JSRY' and rytype<>'GLRY'";
				this.QyZcRyYsNumber = Convert.ToInt32(objQyAndRyUser.SCICDB.ExeSqlForString(strSql));
				
				strSql = "select Count(Person_ID) as Number from ryjbqkb  where enterprise_id='"+EscapeSql(this.Enterprise_id)+"' and issue_bz = 0 and rytype<>'JSRY' and rytype<>'GLRY'";
				this.QyZcRyWsNumber = Convert.ToInt32(objQyAndRyUser.SCICDB.ExeSqlForString(strSql));
				
				//管理人员基本情况
				strSql = "select Count(Person_ID) as Number from ryjbqkb  where enterprise_id='"+EscapeSql(this.Enterprise_id)+"' and rytype='GLRY'";
				// Only ryjbqkb rows of this enterprise with rytype GLRY are counted; the next
				// group does the same for JSRY.
				this.QyGlRyTotalNumber = Convert.ToInt32(objQyAndRyUser.SCICDB.ExeSqlForString(strSql));
				
				strSql = "select Count(Person_ID) as Number from ryjbqkb  where enterprise_id='"+EscapeSql(this.Enterprise_id)+"'  and issue_bz = 1 and rytype='GLRY'";
				this.QyGlRyYsNumber = Convert.ToInt32(objQyAndRyUser.SCICDB.ExeSqlForString(strSql));
				
				strSql = "select Count(Person_ID) as Number from ryjbqkb  where enterprise_id='"+EscapeSql(this.Enterprise_id)+"'  and issue_bz = 0 and rytype='GLRY'";
				this.QyGlRyWsNumber = Convert.ToInt32(objQyAndRyUser.SCICDB.ExeSqlForString(strSql));
				//技术人员基本情况
				strSql = "select Count(Person_ID) as Number from ryjbqkb  where enterprise_id='"+EscapeSql(this.Enterprise_id)+"'  and rytype = 'JSRY'";
				this.QyJsRyTotalNumber = Convert.ToInt32(objQyAndRyUser.SCICDB.ExeSqlForString(strSql));
				
				strSql = "select Count(Person_ID) as Number from ryjbqkb  where enterprise_id='"+EscapeSql(this.Enterprise_id)+"'  and issue_bz = 1 and rytype='JSRY'";
				this.QyJsRyYsNumber = Convert.ToInt32(objQyAndRyUser.SCICDB.ExeSqlForString(strSql));
				
				strSql = "select Count(Person_ID) as Number from ryjbqkb  where enterprise_id='"+EscapeSql(this.Enterprise_id)+"'  and issue_bz = 0 and rytype='JSRY'";
				this.QyJsRyWsNumber = Convert.ToInt32(objQyAndRyUser.SCICDB.ExeSqlForString(strSql));
				//项目列表下拉框
				strSql = this.GetQyxmTotalSql();
				// The project counts depend on QyType through the GetQyxm helpers, which choose
				// which role column of cxxmjbqkb must equal Enterprise_id.
				this.XmTotalNumber = Convert.ToInt32(objQyAndRyUser.SCICDB.ExeSqlForString(strSql));

				strSql = this.GetQyxmYsSql();
				this.XmYsNumber = Convert.ToInt32(objQyAndRyUser.SCICDB.ExeSqlForString(strSql));
				
				strSql = this.GetQyxmWsSql();
				this.XmWsNumber = Convert.ToInt32(objQyAndRyUser.SCICDB.ExeSqlForString(strSql));

				//获奖人员
				strSql = GetQypypjTotalSql();
				// Counts distinct project-linked prizes of this enterprise; it is 0 whenever
				// Enterprise_id never appears in the role column chosen by QyType.
				this.XmRyTotalNumber =Convert.ToInt32(objQyAndRyUser.SCICDB.ExeSqlForString(strSql));

				strSql = GetQypypjYsSql();
				this.XmRyYsNumber = Convert.ToInt32(objQyAndRyUser.SCICDB.ExeSqlForString(strSql));

				strSql = GetQypypjWsSql();
				this.XmRyWsNumber = Convert.ToInt32(objQyAndRyUser.SCICDB.ExeSqlForString(strSql));

				//不良记录
				strSql = GetQyxzcfTotalSql();
				// Counts distinct penalties linked to this enterprise directly or through one of
				// its projects; see GetQyxzcfTotalSql for how the two routes combine.
				this.XmBlJlTotalNumber = Convert.ToInt32(objQyAndRyUser.SCICDB.ExeSqlForString(strSql));

				strSql = GetQyxzcfYsSql();
				this.XmBlJlYsNumber = Convert.ToInt32(objQyAndRyUser.SCICDB.ExeSqlForString(strSql));

				strSql = GetQyxzcfWsSql();
				this.XmBlJlWsNumber = Convert.ToInt32(objQyAndRyUser.SCICDB.ExeSqlForString(strSql));
			}
			//如果是管理用户
			else
			{
				//企业下拉框
				strSql = "select Count(Enterprise_ID) as Number from qyjbqkb";
				// These queries mirror the enterprise branch with every Enterprise_ID and
				// enterprise_id condition removed. As a result, they count across all enterprises
				// and ignore QyType.
				this.QyTotalNumber = Convert.ToInt32(objQyAndRyUser.SCICDB.ExeSqlForString(strSql));

				strSql = "select Count(Enterprise_ID) as Number from qyjbqkb where issue_bz = 1";
				this.QyYsNumber = Convert.ToInt32(objQyAndRyUser.SCICDB.ExeSqlForString(strSql));
				
				strSql = "select Count(Enterprise_ID) as Number from qyjbqkb where issue_bz = 0";
				this.QyWsNumber = Convert.ToInt32(objQyAndRyUser.SCICDB.ExeSqlForString(strSql));

				//人员列表下拉框
				strSql = "select Count(pjpyqkb.prize_id) as Number from pjpyqkb,prize_enterp where pjpyqkb.prize_id=prize_enterp.prize_id ";
				// Still counts join rows, so a prize linked to three enterprises through
				// prize_enterp adds 3 here.
				this.QyRyTotalNumber = Convert.ToInt32(objQyAndRyUser.SCICDB.ExeSqlForString(strSql));

				strSql = "select Count(pjpyqkb.prize_id) as Number from pjpyqkb,prize_enterp where pjpyqkb.prize_id=prize_enterp.prize_id and pjpyqkb.issue_bz = 1 ";
				this.QyRyYsNumber = Convert.ToInt32(objQyAndRyUser.SCICDB.ExeSqlForString(strSql));
				
				strSql = "select Count(pjpyqkb.prize_id) as Number from pjpyqkb,prize_enterp where pjpyqkb.prize_id=prize_enterp.prize_id and pjpyqkb.issue_bz = 0 ";
				this.QyRyWsNumber = Convert.ToInt32(objQyAndRyUser.SCICDB.ExeSqlForString(strSql));

				//不良记录下拉框
				strSql = "select Count(xzcfqkb.penalty_id) as Number from xzcfqkb,penalty_enterp where xzcfqkb.penalty_id=penalty_enterp.penalty_id ";
				this.QyBlJlTotalNumber = Convert.ToInt32(objQyAndRyUser.SCICDB.ExeSqlForString(strSql));
				
				strSql = "select Count(xzcfqkb.penalty_id) as Number from xzcfqkb,penalty_enterp where xzcfqkb.penalty_id=penalty_enterp.penalty_id and xzcfqkb.issue_bz=1 ";
				this.QyBlJlYsNumber = Convert.ToInt32(objQyAndRyUser.SCICDB.ExeSqlForString(strSql));
				
				strSql = "select Count(xzcfqkb.penalty_id) as Number from xzcfqkb,penalty_enterp where xzcfqkb.penalty_id=penalty_enterp.penalty_id and xzcfqkb.issue_bz=0 ";
				this.QyBlJlWsNumber = Convert.ToInt32(objQyAndRyUser.SCICDB.ExeSqlForString(strSql));
				
				
				strSql = "select Count(Person_ID) as Number from ryjbqkb  where rytype<>'JSRY' and rytype<>'GLRY'";
				this.QyZcRyTotalNumber = Convert.ToInt32(objQyAndRyUser.SCICDB.ExeSqlForString(strSql));
				
				strSql = "select Count(Person_ID) as Number from ryjbqkb  where issue_bz = 1 and rytype<>'JSRY' and rytype<>'GLRY'";
				this.QyZcRyYsNumber = Convert.ToInt32(objQyAndRyUser.SCICDB.ExeSqlForString(strSql));
				
				strSql = "select Count(Person_ID) as Number from ryjbqkb  where  issue_bz = 0 and rytype<>'JSRY' and rytype<>'GLRY'";
				this.QyZcRyWsNumber = Convert.ToInt32(objQyAndRyUser.SCICDB.ExeSqlForString(strSql));
				
				//管理人员基本情况
				strSql = "select Count(Person_ID) as Number from ryjbqkb  where rytype='GLRY'";
				this.QyGlRyTotalNumber = Convert.ToInt32(objQyAndRyUser.SCICDB.ExeSqlForString(strSql));
				
				strSql = "select Count(Person_ID) as Number from ryjbqkb  where issue_bz = 1 and rytype='GLRY'";
				this.QyGlRyYsNumber = Convert.ToInt32(objQyAndRyUser.SCICDB.ExeSqlForString(strSql));
				
				strSql = "select Count(Person_ID) as Number from ryjbqkb  where issue_bz = 0 and rytype='GLRY'";
				this.QyGlRyWsNumber = Convert.ToInt32(objQyAndRyUser.SCICDB.ExeSqlForString(strSql));
				
				//技术人员基本情况
				strSql = "select Count(Person_ID) as Number from ryjbqkb  where rytype = 'JSRY'";
				this.QyJsRyTotalNumber = Convert.ToInt32(objQyAndRyUser.SCICDB.ExeSqlForString(strSql));
				
				strSql = "select Count(Person_ID) as Number from ryjbqkb  where issue_bz = 1 and rytype='JSRY'";
				this.QyJsRyYsNumber = Convert.ToInt32(objQyAndRyUser.SCICDB.ExeSqlForString(strSql));
				
				strSql = "select Count(Person_ID) as Number from ryjbqkb  where issue_bz = 0 and rytype='JSRY'";
				this.QyJsRyWsNumber = Convert.ToInt32(objQyAndRyUser.SCICDB.ExeSqlForString(strSql));

				//项目列表下拉框
				strSql = "select Count(itm_number) as Number from cxxmjbqkb";
				// Counts all projects, regardless of which role column an enterprise appears in.
				this.XmTotalNumber = Convert.ToInt32(objQyAndRyUser.SCICDB.ExeSqlForString(strSql));

				strSql = "select Count(itm_number) as Number from cxxmjbqkb where issue_bz= 1";
				this.XmYsNumber = Convert.ToInt32(objQyAndRyUser.SCICDB.ExeSqlForString(strSql));
				
				strSql = "select Count(itm_number) as Number from cxxmjbqkb where issue_bz= 0";
				this.XmWsNumber = Convert.ToInt32(objQyAndRyUser.SCICDB.ExeSqlForString(strSql));

				//获奖人员
				strSql = "select Count(prize_id) as Number from pjpyqkb where itm_number IS NOT NULL";
				// Counts prizes directly on pjpyqkb with no prize_enterp join, keeping only those
				// whose itm_number is not NULL.
				this.XmRyTotalNumber =Convert.ToInt32(objQyAndRyUser.SCICDB.ExeSqlForString(strSql));

				strSql = "select Count(prize_id) as Number from pjpyqkb where itm_number IS NOT NULL and issue_bz = 1";
				this.XmRyYsNumber = Convert.ToInt32(objQyAndRyUser.SCICDB.ExeSqlForString(strSql));

				strSql = "select Count(prize_id) as Number from pjpyqkb where itm_number IS NOT NULL and issue_bz = 0";
				this.XmRyWsNumber = Convert.ToInt32(objQyAndRyUser.SCICDB.ExeSqlForString(strSql));

				//不良记录
				strSql = "select Count(penalty_id) as Number from xzcfqkb where itm_number <>''";
				// Uses <> '' here, whereas the prize counts use IS NOT NULL. A penalty with an
				// empty itm_number is left out, and a NULL itm_number is also left out because the
				// comparison is not true.
				this.XmBlJlTotalNumber = Convert.ToInt32(objQyAndRyUser.SCICDB.ExeSqlForString(strSql));

				strSql = "select Count(penalty_id) as Number from xzcfqkb where itm_number <>'' and issue_bz = 1";
				this.XmBlJlYsNumber = Convert.ToInt32(objQyAndRyUser.SCICDB.ExeSqlForString(strSql));

				strSql = " select Count(penalty_id) as Number from xzcfqkb where itm_number <>''and issue_bz = 0";
				this.XmBlJlWsNumber = Convert.ToInt32(objQyAndRyUser.SCICDB.ExeSqlForString(strSql));
			}
		}

		/// <summary>
		/// 获取企业获奖项目总数的语句
		/// </summary>
		/// <returns></returns>
		private string GetQypypjTotalSql()
		{
			switch (objQyAndRyUser.QyType)
			{
				// FJQY and SZQY produce the same SQL, both testing sgdwid.
				case("FJQY"):
					// cxxmjbqkb is in the from list with no join condition, so each matching
					// pjpyqkb row repeats once per cxxmjbqkb row; count(distinct) reduces those
					// repeats to one per prize_id. The IN test is the same for every row, so the
					// result is 0 unless Enterprise_id appears somewhere in the chosen role
					// column.
					return "select count(distinct(pjpyqkb.prize_id)) as Number from pjpyqkb ,prize_enterp,cxxmjbqkb where pjpyqkb.prize_id = prize_enterp.prize_id and prize_enterp.enterprise_id='"+EscapeSql(this.Enterprise_id)+"' and pjpyqkb.itm_number IS NOT NULL and '"+EscapeSql(this.Enterprise_id)+"' in (select sgdwid from cxxmjbqkb)";
				case("SZQY"):
					return "select count(distinct(pjpyqkb.prize_id)) as Number from pjpyqkb ,prize_enterp,cxxmjbqkb where pjpyqkb.prize_id = prize_enterp.prize_id and prize_enterp.enterprise_id='"+EscapeSql(this.Enterprise_id)+"' and pjpyqkb.itm_number IS NOT NULL and '"+EscapeSql(this.Enterprise_id)+"' in (select sgdwid from cxxmjbqkb)";
				case("JLQY"):
					return "select count(distinct(pjpyqkb.prize_id)) as Number from pjpyqkb ,prize_enterp,cxxmjbqkb where pjpyqkb.prize_id = prize_enterp.prize_id and prize_enterp.enterprise_id='"+EscapeSql(this.Enterprise_id)+"' and pjpyqkb.itm_number IS NOT NULL and '"+EscapeSql(this.Enterprise_id)+"' in (select jldwid from cxxmjbqkb)";
				case("KCQY"):
					return "select count(distinct(pjpyqkb.prize_id)) as Number from pjpyqkb ,prize_enterp,cxxmjbqkb where pjpyqkb.prize_id = prize_enterp.prize_id and prize_enterp.enterprise_id='"+EscapeSql(this.Enterprise_id)+"' and pjpyqkb.itm_number IS NOT NULL and '"+EscapeSql(this.Enterprise_id)+"' in (select kcdwid from cxxmjbqkb)";
				case("SJQY"):
					return "select count(distinct(pjpyqkb.prize_id)) as Number from pjpyqkb ,prize_enterp,cxxmjbqkb where pjpyqkb.prize_id = prize_enterp.prize_id and prize_enterp.enterprise_id='"+EscapeSql(this.Enterprise_id)+"' and pjpyqkb.itm_number IS NOT NULL and '"+EscapeSql(this.Enterprise_id)+"' in (select sjdwid from cxxmjbqkb)";
				// For a QyType outside the five listed, the where clause 1 = 2 is never true, so
				// the count is 0; for example, an empty QyType yields XmRyTotalNumber = 0.
				default:
					return "select count(distinct(pjpyqkb.prize_id)) as Number from  pjpyqkb where 1 = 2";
			}
		}

		/// <summary>
		/// 获取企业获奖项目未审的语句
		/// </summary>
		/// <returns></returns>
		private string GetQypypjWsSql()
		{
			// Keeps the same role-column mapping and shape as GetQypypjTotalSql, with the extra
			// filter pjpyqkb.issue_bz = 0; the three helpers must be edited together or the counts
			// stop matching.
			switch (objQyAndRyUser.QyType)
			{
				case("FJQY"):
					return "select count(distinct(pjpyqkb.prize_id)) as Number from pjpyqkb ,prize_enterp,cxxmjbqkb where pjpyqkb.issue_bz = 0 and pjpyqkb.prize_id = prize_enterp.prize_id and prize_enterp.enterprise_id='"+EscapeSql(this.Enterprise_id)+"' and pjpyqkb.itm_number IS NOT NULL and '"+EscapeSql(this.Enterprise_id)+"' in (select sgdwid from cxxmjbqkb)";
				case("SZQY"):
					return "select count(distinct(pjpyqkb.prize_id)) as Number from pjpyqkb ,prize_enterp,cxxmjbqkb where pjpyqkb.issue_bz = 0 and pjpyqkb.prize_id = prize_enterp.prize_id and prize_enterp.enterprise_id='"+EscapeSql(this.Enterprise_id)+"' and pjpyqkb.itm_number IS NOT NULL and '"+EscapeSql(this.Enterprise_id)+"' in (select sgdwid from cxxmjbqkb)";
				case("JLQY"):
					return "select count(distinct(pjpyqkb.prize_id)) as Number from pjpyqkb ,prize_enterp,cxxmjbqkb where pjpyqkb.issue_bz = 0 and pjpyqkb.prize_id = prize_enterp.prize_id and prize_enterp.enterprise_id='"+EscapeSql(this.Enterprise_id)+"' and pjpyqkb.itm_number IS NOT NULL and '"+EscapeSql(this.Enterprise_id)+"' in (select jldwid from cxxmjbqkb)";
				case("KCQY"):
					return "select count(distinct(pjpyqkb.prize_id)) as Number from pjpyqkb ,prize_enterp,cxxmjbqkb where pjpyqkb.issue_bz = 0 and pjpyqkb.prize_id = prize_enterp.prize_id and prize_enterp.enterprise_id='"+EscapeSql(this.Enterprise_id)+"' and pjpyqkb.itm_number IS NOT NULL and '"+EscapeSql(this.Enterprise_id)+"' in (select kcdwid from cxxmjbqkb)";
				case("SJQY"):
					return "select count(distinct(pjpyqkb.prize_id)) as Number from pjpyqkb ,prize_enterp,cxxmjbqkb where pjpyqkb.issue_bz = 0 and pjpyqkb.prize_id = prize_enterp.prize_id and prize_enterp.enterprise_id='"+EscapeSql(this.Enterprise_id)+"' and pjpyqkb.itm_number IS NOT NULL and '"+EscapeSql(this.Enterprise_id)+"' in (select sjdwid from cxxmjbqkb)";
				default:
					return "select count(distinct(pjpyqkb.prize_id)) as Number from  pjpyqkb where 1= 2";
			}
		}

		/// <summary>
		/// 获取企业获奖项目已审的语句
		/// </summary>
		/// <returns></returns>
		private string GetQypypjYsSql()
		{
			// This is the issue_bz = 1 counterpart of GetQypypjWsSql, with the same mapping and
			// the same zero-row default.
			switch (objQyAndRyUser.QyType)
			{
				case("FJQY"):
					return "select count(distinct(pjpyqkb.prize_id)) as Number from pjpyqkb ,prize_enterp,cxxmjbqkb where pjpyqkb.issue_bz = 1 and pjpyqkb.prize_id = prize_enterp.prize_id and prize_enterp.enterprise_id='"+EscapeSql(this.Enterprise_id)+"' and pjpyqkb.itm_number IS NOT NULL and '"+EscapeSql(this.Enterprise_id)+"' in (select sgdwid from cxxmjbqkb)";
				case("SZQY"):
					return "select count(distinct(pjpyqkb.prize_id)) as Number from pjpyqkb ,prize_enterp,cxxmjbqkb where pjpyqkb.issue_bz = 1 and pjpyqkb.prize_id = prize_enterp.prize_id and prize_enterp.enterprise_id='"+EscapeSql(this.Enterprise_id)+"' and pjpyqkb.itm_number IS NOT NULL and '"+EscapeSql(this.Enterprise_id)+"' in (select sgdwid from cxxmjbqkb)";
				case("JLQY"):
					return "select count(distinct(pjpyqkb.prize_id)) as Number from pjpyqkb ,prize_enterp,cxxmjbqkb where pjpyqkb.issue_bz = 1 and pjpyqkb.prize_id = prize_enterp.prize_id and prize_enterp.enterprise_id='"+EscapeSql(this.Enterprise_id)+"' and pjpyqkb.itm_number IS NOT NULL and '"+EscapeSql(this.Enterprise_id)+"' in (select jldwid from cxxmjbqkb)";
				case("KCQY"):
					return "select count(distinct(pjpyqkb.prize_id)) as Number from pjpyqkb ,prize_enterp,cxxmjbqkb where pjpyqkb.issue_bz = 1 and pjpyqkb.prize_id = prize_enterp.prize_id and prize_enterp.enterprise_id='"+EscapeSql(this.Enterprise_id)+"' and pjpyqkb.itm_number IS NOT NULL and '"+EscapeSql(this.Enterprise_id)+"' in (select kcdwid from cxxmjbqkb)";
				case("SJQY"):
					return "select count(distinct(pjpyqkb.prize_id)) as Number from pjpyqkb ,prize_enterp,cxxmjbqkb where pjpyqkb.issue_bz = 1 and pjpyqkb.prize_id = prize_enterp.prize_id and prize_enterp.enterprise_id='"+EscapeSql(this.Enterprise_id)+"' and pjpyqkb.itm_number IS NOT NULL and '"+EscapeSql(this.Enterprise_id)+"' in (select sjdwid from cxxmjbqkb)";
				default:
					return "select count(distinct(pjpyqkb.prize_id)) as Number from  pjpyqkb where 1= 2";
			}
		}
		// 根据职能分工和页面选择条件，返回项目数统计的SQL语句
		private string GetQyxmTotalSql()
		{
			string SqlStr="";
			// Maps QyType to a role column: FJQY and SZQY use sgdwid, JLQY uses jldwid, KCQY uses
			// kcdwid and SJQY uses sjdwid. For example, QyType JLQY with Enterprise_id E1 counts
			// the cxxmjbqkb rows where jldwid = 'E1'.
			switch(objQyAndRyUser.QyType)
			{
				case("FJQY"):
					SqlStr="select count(itm_number) as Number from cxxmjbqkb where sgdwid ='"+EscapeSql(this.Enterprise_id)+"'";
					break;
				case("SZQY"):
					SqlStr="select count(itm_number) as Number from cxxmjbqkb where sgdwid ='"+EscapeSql(this.Enterprise_id)+"'";
					break;
				case("JLQY"):
					SqlStr="select count(itm_number) as Number from cxxmjbqkb where jldwid ='"+EscapeSql(this.Enterprise_id)+"'";
					break;
				case("KCQY"):
					SqlStr="select count(itm_number) as Number from cxxmjbqkb where kcdwid ='"+EscapeSql(this.Enterprise_id)+"'";
					break;
				case("SJQY"):
					SqlStr="select count(itm_number) as Number from cxxmjbqkb where sjdwid ='"+EscapeSql(this.Enterprise_id)+"'";
					break;
				default:
					// The default always counts zero rows, so an unknown QyType shows 0 projects
					// instead of the whole table.
					SqlStr="select count(itm_number) as Number from cxxmjbqkb where 1 = 2";
					break;
			}
			return SqlStr;
		}

		private string GetQyxmWsSql()
		{
			string SqlStr="";
			// This is the issue_bz = 0 form of GetQyxmTotalSql, and its case list has to stay the
			// same as the Total and Ys versions.
			switch(objQyAndRyUser.QyType)
			{
				case("FJQY"):
					SqlStr="select count(itm_number) as Number from cxxmjbqkb where issue_bz = 0 and sgdwid ='"+EscapeSql(this.Enterprise_id)+"'";
					break;
				case("SZQY"):
					SqlStr="select count(itm_number) as Number from cxxmjbqkb where issue_bz = 0 and sgdwid ='"+EscapeSql(this.Enterprise_id)+"'";
					break;
				case("JLQY"):
					SqlStr="select count(itm_number) as Number from cxxmjbqkb where issue_bz = 0 and jldwid ='"+EscapeSql(this.Enterprise_id)+"'";
					break;
				case("KCQY"):
					SqlStr="select count(itm_number) as Number from cxxmjbqkb where issue_bz = 0 and kcdwid ='"+EscapeSql(this.Enterprise_id)+"'";
					break;
				case("SJQY"):
					SqlStr="select count(itm_number) as Number from cxxmjbqkb where issue_bz = 0 and sjdwid ='"+EscapeSql(this.Enterprise_id)+"'";
					break;
				default:
					SqlStr="select count(itm_number) as Number from cxxmjbqkb where 1 = 2";
					break;
			}
			return SqlStr;
		}

		private string GetQyxmYsSql()
		{
			string SqlStr="";
			// This is the issue_bz = 1 form, with the same QyType-to-column mapping and the same
			// zero-row default.
			switch(objQyAndRyUser.QyType)
			{
				case("FJQY"):
					SqlStr="select count(itm_number) as Number from cxxmjbqkb where  issue_bz = 1 and sgdwid ='"+EscapeSql(this.Enterprise_id)+"'";
					break;
				case("SZQY"):
					SqlStr="select count(itm_number) as Number from cxxmjbqkb where  issue_bz = 1 and sgdwid ='"+EscapeSql(this.Enterprise_id)+"'";
					break;
				case("JLQY"):
					SqlStr="select count(itm_number) as Number from cxxmjbqkb where issue_bz = 1 and jldwid ='"+EscapeSql(this.Enterprise_id)+"'";
					break;
				case("KCQY"):
					SqlStr="select count(itm_number) as Number from cxxmjbqkb where issue_bz = 1 and kcdwid ='"+EscapeSql(this.Enterprise_id)+"'";
					break;
				case("SJQY"):
					SqlStr="select count(itm_number) as Number from cxxmjbqkb where issue_bz = 1 and sjdwid ='"+EscapeSql(this.Enterprise_id)+"'";
					break;
				default:
					SqlStr="select count(itm_number) as Number from cxxmjbqkb where 1 = 2";
					break;
			}
			return SqlStr;
		}
		//获取行政处罚的总数
		private string GetQyxzcfTotalSql()
		{
			// Matches a penalty by either of two routes. The first is a penalty_enterp row for
			// this enterprise with the same penalty_id. The second is an itm_number belonging to a
			// project where the enterprise holds the QyType role column. The second route pairs
			// each such penalty with every penalty_enterp row, so count(distinct) is needed to
			// count each penalty_id once.
			switch (objQyAndRyUser.QyType)
			{
				case("FJQY"):
					return "select count(distinct(xzcfqkb.penalty_id)) as Number from penalty_enterp,xzcfqkb where (penalty_enterp.penalty_id = xzcfqkb.penalty_id and Enterprise_ID = '"+EscapeSql(this.Enterprise_id)+"') or itm_number in(select itm_number from cxxmjbqkb where sgdwid = '"+EscapeSql(Enterprise_id)+"')";
				case("SZQY"):
					return "select count(distinct(xzcfqkb.penalty_id)) as Number from penalty_enterp,xzcfqkb where (penalty_enterp.penalty_id = xzcfqkb.penalty_id and Enterprise_ID = '"+EscapeSql(this.Enterprise_id)+"') or itm_number in(select itm_number from cxxmjbqkb where sgdwid = '"+EscapeSql(Enterprise_id)+"')";
				case("JLQY"):
					return "select count(distinct(xzcfqkb.penalty_id)) as Number from penalty_enterp,xzcfqkb where (penalty_enterp.penalty_id = xzcfqkb.penalty_id and Enterprise_ID = '"+EscapeSql(this.Enterprise_id)+"') or itm_number in(select itm_number from cxxmjbqkb where jldwid = '"+EscapeSql(Enterprise_id)+"')";
				case("KCQY"):
					return "select count(distinct(xzcfqkb.penalty_id)) as Number from penalty_enterp,xzcfqkb where (penalty_enterp.penalty_id = xzcfqkb.penalty_id and Enterprise_ID = '"+EscapeSql(this.Enterprise_id)+"') or itm_number in(select itm_number from cxxmjbqkb where kcdwid = '"+EscapeSql(Enterprise_id)+"')";
				case("SJQY"):
					return "select count(distinct(xzcfqkb.penalty_id)) as Number from penalty_enterp,xzcfqkb where (penalty_enterp.penalty_id = xzcfqkb.penalty_id and Enterprise_ID = '"+EscapeSql(this.Enterprise_id)+"') or itm_number in(select itm_number from cxxmjbqkb where sjdwid = '"+EscapeSql(Enterprise_id)+"')";
				default:
					// The default never matches, so an unknown QyType gives XmBlJlTotalNumber = 0.
					return "select count(distinct(xzcfqkb.penalty_id)) as Number from  xzcfqkb where 1= 2";
			}
		}
		private string GetQyxzcfWsSql()
		{
			switch (objQyAndRyUser.QyType)
			{
				case("FJQY"):
					// The outer parentheses make issue_bz = 0 apply to both routes of the OR.
					// Without them, the project route would also count penalties of any issue_bz.
					return "select count(distinct(xzcfqkb.penalty_id)) as Number from penalty_enterp,xzcfqkb where xzcfqkb.issue_bz = 0 and ((penalty_enterp.penalty_id = xzcfqkb.penalty_id and Enterprise_ID = '"+EscapeSql(this.Enterprise_id)+"') or itm_number in(select itm_number from cxxmjbqkb where sgdwid = '"+EscapeSql(Enterprise_id)+"'))";
				case("SZQY"):
					return "select count(distinct(xzcfqkb.penalty_id)) as Number from penalty_enterp,xzcfqkb where xzcfqkb.issue_bz = 0 and ((penalty_enterp.penalty_id = xzcfqkb.penalty_id and Enterprise_ID = '"+EscapeSql(this.Enterprise_id)+"') or itm_number in(select itm_number from cxxmjbqkb where sgdwid = '"+EscapeSql(Enterprise_id)+"'))";
				case("JLQY"):
					return "select count(distinct(xzcfqkb.penalty_id)) as Number from penalty_enterp,xzcfqkb where xzcfqkb.issue_bz = 0 and ((penalty_enterp.penalty_id = xzcfqkb.penalty_id and Enterprise_ID = '"+EscapeSql(this.Enterprise_id)+"') or itm_number in(select itm_number from cxxmjbqkb where jldwid = '"+EscapeSql(Enterprise_id)+"'))";
				case("KCQY"):
					return "select count(distinct(xzcfqkb.penalty_id)) as Number from penalty_enterp,xzcfqkb where xzcfqkb.issue_bz = 0 and ((penalty_enterp.penalty_id = xzcfqkb.penalty_id and Enterprise_ID = '"+EscapeSql(this.Enterprise_id)+"') or itm_number in(select itm_number from cxxmjbqkb where kcdwid = '"+EscapeSql(Enterprise_id)+"'))";
				case("SJQY"):
					return "select count(distinct(xzcfqkb.penalty_id)) as Number from penalty_enterp,xzcfqkb where xzcfqkb.issue_bz = 0 and ((penalty_enterp.penalty_id = xzcfqkb.penalty_id and Enterprise_ID = '"+EscapeSql(this.Enterprise_id)+"') or itm_number in(select itm_number from cxxmjbqkb where sjdwid = '"+EscapeSql(Enterprise_id)+"'))";
				default:
					return "select count(distinct(xzcfqkb.penalty_id)) as Number from  xzcfqkb where 1= 2";
			}
		}
		private string GetQyxzcfYsSql()
		{
			// This mirrors GetQyxzcfWsSql with issue_bz = 1, and it depends on the same outer
			// parentheses around the OR.
			switch (objQyAndRyUser.QyType)
			{
				case("FJQY"):
					return "select count(distinct(xzcfqkb.penalty_id)) as Number from penalty_enterp,xzcfqkb where xzcfqkb.issue_bz = 1 and ((penalty_enterp.penalty_id = xzcfqkb.penalty_id and Enterprise_ID = '"+EscapeSql(this.Enterprise_id)+"') or itm_number in(select itm_number from cxxmjbqkb where sgdwid = '"+EscapeSql(Enterprise_id)+"'))";
				case("SZQY"):
					return "select count(distinct(xzcfqkb.penalty_id)) as Number from penalty_enterp,xzcfqkb where xzcfqkb.issue_bz = 1 and ((penalty_enterp.penalty_id = xzcfqkb.penalty_id and Enterprise_ID = '"+EscapeSql(this.Enterprise_id)+"') or itm_number in(select itm_number from cxxmjbqkb where sgdwid = '"+EscapeSql(Enterprise_id)+"'))";
				case("JLQY"):
					return "select count(distinct(xzcfqkb.penalty_id)) as Number from penalty_enterp,xzcfqkb where xzcfqkb.issue_bz = 1 and ((penalty_enterp.penalty_id = xzcfqkb.penalty_id and Enterprise_ID = '"+EscapeSql(this.Enterprise_id)+"') or itm_number in(select itm_number from cxxmjbqkb where jldwid = '"+EscapeSql(Enterprise_id)+"'))";
				case("KCQY"):
					return "select count(distinct(xzcfqkb.penalty_id)) as Number from penalty_enterp,xzcfqkb where xzcfqkb.issue_bz = 1 and ((penalty_enterp.penalty_id = xzcfqkb.penalty_id and Enterprise_ID = '"+EscapeSql(this.Enterprise_id)+"') or itm_number in(select itm_number from cxxmjbqkb where kcdwid = '"+EscapeSql(Enterprise_id)+"'))";
				case("SJQY"):
					return "select count(distinct(xzcfqkb.penalty_id)) as Number from penalty_enterp,xzcfqkb where xzcfqkb.issue_bz = 1 and ((penalty_enterp.penalty_id = xzcfqkb.penalty_id and Enterprise_ID = '"+EscapeSql(this.Enterprise_id)+"') or itm_number in(select itm_number from cxxmjbqkb where sjdwid = '"+EscapeSql(Enterprise_id)+"'))";
				default:
					return "select count(distinct(xzcfqkb.penalty_id)) as Number from  xzcfqkb where 1= 2";
			}
		}
		/// <summary>
		/// Order matters: objQyAndRyUser must exist before anything else, Enterprise_id must be
		/// read before CheckQySH and the links use it, and GetData runs last so that every filtered
		/// count sees the resolved Enterprise_id.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			string pageType=MQCN.Web.Help.SparkFunction2.CheckNullToEmpty(Request["PageType"]);
			// Requires Session LoginName to be set; when it is missing, ToString on the null entry
			// throws before the page shows anything.
			objQyAndRyUser=new EntPerson.QyAndRy.BLL.QyAndRyUser(Session["LoginName"].ToString(),"ADMIN");
			if (objQyAndRyUser.LoginType=="企业用户")
			{
				this.LBStatus.Visible=true;
				this.PanelQyTj.Visible=false;
				// Looks up the enterprise key by the user's LoginID. CheckQySH and every query in
				// GetData's enterprise branch read it afterwards, so this line must stay ahead of
				// them.
				Enterprise_id=objQyAndRyUser.SCICDB.ExeSqlForString("select enterprise_id from qyjbqkb where LoginId= '"+EscapeSql(objQyAndRyUser.LoginID)+"'");
				// Chooses between the two status messages from CheckQySH's result.
				if (CheckQySH()==true)
					LBStatus.Text="本企业已通过审核";
				else
					LBStatus.Text="本企业还没有通过审核";
				// The display name of an enterprise login comes from qyjbqkb; for any other login
				// it comes from UserInfo through the WebPlatDB connection on the next line.
				LoginName=objQyAndRyUser.SCICDB.ExeSqlForString("select enterp_nam from qyjbqkb where LoginId= '"+EscapeSql(objQyAndRyUser.LoginID)+"'");
			}
			else
				LoginName=objQyAndRyUser.WebPlatDB.ExeSqlForString("select UserRealName from UserInfo where LoginId= '"+EscapeSql(objQyAndRyUser.LoginID)+"'");
			// Two independent checks follow. With PageType QYRY, Img_QyAndRy is shown and the
			// project link opens in a new window. The second check then falls to its else branch,
			// so HLnk_Cxxm still gets its NavigateUrl.
			if (pageType=="QYRY")
			{
				this.Img_QyAndRy.Visible=true;
				this.HLnk_Cxxm.Target="_blank";
			}
			else
			{
				// For enterprise logins, the link carries QyType and the resolved Enterprise_id in
				// its query string, so a page-type value other than QYRY requires Enterprise_id to
				// have been looked up already.
				if (objQyAndRyUser.LoginType=="企业用户")
					this.HLnk_QyAndRy.NavigateUrl="QyAndRy/Page/QyEditFrame.aspx?QyType="+objQyAndRyUser.QyType+"&OperateType=ADMIN&Page=JBQK&Enterprise_ID="+this.Enterprise_id;
				else
					this.HLnk_QyAndRy.NavigateUrl="QyAndRy/Page/Default.htm";
			}
			// For a PageType that is neither QYRY nor CXXM, such as an empty one, both else
			// branches run, so both links get a NavigateUrl and neither image is changed here.
			if (pageType=="CXXM")
			{
				this.Img_Cxxm.Visible=true;
				this.HLnk_QyAndRy.Target="_blank";
			}
			else
			{
				// Sets only HLnk_Cxxm's NavigateUrl, which therefore remains unset by this code
				// when PageType is CXXM.
				this.HLnk_Cxxm.NavigateUrl="Cxxm/Page/ListEditFrame.aspx?PageType=XMDJ";
			}

			//进入页面获得数据
			this.GetData();
		}
	}
}
