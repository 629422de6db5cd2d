/*
 * Code-behind for a read-only view of an enterprise's qyglzsb rows. Page_Load binds the grid to
 * all rows for the Enterprise_ID query value. On first load it also reads the row named by InnerNo
 * into the public dr field. LinkButtonLook_Click reloads that row and checks for a stored file
 * name; if one exists, DownImage writes the stored content to the server disk through UpLoadFile
 * and Image1 shows the returned URL. Query values are quoted into SQL through SqlEscape.
 */
using System;
using System.Data;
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
	/// <para>类全名称     :   Qyglzs_View </para>
	/// <para>功能描述     :   Qyglzs_View </para>
	/// <para>复杂表达式   :   无 </para>
	/// <para>使用特性     :   无 </para>
	/// <para>线程安全     :   true </para>
	/// <para>修改记录     :   无 </para>
	/// </summary>
	public partial class Qyglzs_View : System.Web.UI.Page
	{
		protected QyAndRyUserView objQyAndRyUserView;		
		protected SkySword.Web.UI.PowerDataGrid MyDataGrid;		
		protected System.Web.UI.WebControls.HyperLink Hyperlink_Edit;
		protected System.Web.UI.WebControls.CheckBox _CheckBox_glzs_bz;
		protected System.Web.UI.WebControls.Image Image1;	
		protected System.Web.UI.WebControls.LinkButton LinkButtonLook;			
		protected System.Web.UI.WebControls.LinkButton LinkButton_Delete;
		protected System.Web.UI.WebControls.Label Label_Error;
		string InnerNo;
		private string sqlStr;
		public System.Data.DataRow  dr;
		protected System.Web.UI.WebControls.Panel PanelTemp;
		public Qyglzs_View()
		{
			InnerNo=string.Empty;
		}
		/// <summary>
		/// Doubles each single quote so the value fits inside a '...' SQL literal, for example ab'c
		/// becomes ab''c; null is returned as null.
		/// </summary>
		private static string SqlEscape(string value)
		{
			return value==null?null:value.Replace("'","''");
		}
		private void Page_Load(object sender, System.EventArgs e)
		{	
			string Enterprise_ID=SparkFunction2.CheckNullToEmpty(Request.QueryString["Enterprise_ID"]);
			string QyType=SparkFunction2.CheckNullToEmpty(Request.QueryString["QyType"]);
			this.InnerNo=SparkFunction2.CheckNullToEmpty(Request.QueryString["InnerNo"]);
			objQyAndRyUserView=new QyAndRyUserView(Enterprise_ID,string.Empty,QyType,string.Empty);
			
			string str_qyglzsb= "select * from qyglzsb where Enterprise_ID = '"+SqlEscape(this.objQyAndRyUserView.EnterpriseID)+"'";
			// Rebuilt on every request, so LinkButtonLook_Click on a postback queries with the
			// current InnerNo.
			this.sqlStr="select * from qyglzsb where InnerNo = '"+SqlEscape(InnerNo)+"'";
			DataSet ds=new DataSet();
			this.PanelTemp.Visible=false;
			if(!this.IsPostBack)
			{	
				if(this.InnerNo!="")
					this.PanelTemp.Visible=true;
				ds=this.objQyAndRyUserView.SCICDB.ExeSqlForDataSet(sqlStr,"qyglzsb");
				// When no row matches, an empty row is added so dr is always set; its fields then
				// read as DBNull.
				if(ds.Tables["qyglzsb"].Rows.Count <=0)
					ds.Tables["qyglzsb"].Rows.Add(ds.Tables["qyglzsb"].NewRow()); 
				this.dr=ds.Tables["qyglzsb"].Rows[0];
				SparkFunction2.BindPowerDataGrid(objQyAndRyUserView.ConnectionStringSCIC50,str_qyglzsb,MyDataGrid);
			}
		}

		#region 检查证书文件是否存在
		/// <summary>
		/// True only when the zs_FileName stored for InnerNo is non-empty; no matching row gives an
		/// empty string through CheckNullToEmpty and so false.
		/// </summary>
		private bool CheckImageExist()
		{
			string sqlStr="select zs_FileName from qyglzsb where InnerNo  = '"+SqlEscape(this.InnerNo)+"'";
			string FileName=SparkFunction2.CheckNullToEmpty(this.objQyAndRyUserView.SCICDB.ExeSqlForString(sqlStr));			
			if (FileName!="")
				return true;
			else
				return false;
		}

		/// <summary>
		/// Reads name, size and content of the first row for InnerNo and passes them to UpLoadFile
		/// with a fixed folder and a 50 KB limit. It needs a row to exist, which
		/// LinkButtonLook_Click ensures by calling CheckImageExist first, and the casts need
		/// zs_FileSize to hold a long and zs_FileContent a byte array.
		/// </summary>
		private  string DownImage()
		{
			
			string FolderName = "\\UpLoadDB\\UpLoadFile\\";
			int UploadFileHddMaxKb = 50;
			string sqlStr="select * from qyglzsb where InnerNo  = '"+SqlEscape(this.InnerNo)+"'";
			DataSet TmpDs=objQyAndRyUserView.SCICDB.ExeSqlForDataSet(sqlStr,"Table");
			string FileName = TmpDs.Tables[0].Rows[0]["zs_FileName"].ToString();
			long FileSize=(long)TmpDs.Tables[0].Rows[0]["zs_FileSize"];
			byte[] FileContent=(byte[])TmpDs.Tables[0].Rows[0]["zs_FileContent"];
			UpLoadFile uf=new UpLoadFile(FolderName,FileName,FileSize,FileContent);
			uf.WriteFileToServerHDD(UploadFileHddMaxKb);
			return uf.GetDownFileURL();
		}
		#endregion

		/// <summary>
		/// Shows the panel and refreshes dr, then shows either the missing-image message or the
		/// image from DownImage.
		/// </summary>
		private void LinkButtonLook_Click(object sender, System.EventArgs e)
		{
			this.PanelTemp.Visible=true;
			DataSet ds=objQyAndRyUserView.SCICDB.ExeSqlForDataSet(sqlStr,"qyglzsb");
			if(ds.Tables["qyglzsb"].Rows.Count <=0)
				ds.Tables["qyglzsb"].Rows.Add(ds.Tables["qyglzsb"].NewRow()); 
			this.dr=ds.Tables["qyglzsb"].Rows[0];
			if(!CheckImageExist())
			{
				Label_Error.Visible=true;
				Label_Error.Text="该证书尚未上传图片";
				return;
			}
			else
			{	
				this.Image1.Visible=true;
				this.Image1.ImageUrl=DownImage();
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
			this.LinkButtonLook.Click += new System.EventHandler(this.LinkButtonLook_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
