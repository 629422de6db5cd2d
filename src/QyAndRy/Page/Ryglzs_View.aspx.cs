/*
 * Shows one person's certificates read-only: a grid of all ryglzsb rows for Person_ID, and the
 * single record picked by InnerNo. Page_Load runs on every request and builds the SQL strings that
 * LinkButtonLook_Click reuses on postback, so it must run first. Both handlers require
 * HasViewRight. On the first load, a user without it is sent an alert script that closes the
 * window. The certificate image is shown only after CheckImageExist finds a stored file name;
 * DownImage then writes the stored bytes to disk and returns the download URL.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using SkySword.Web.UI;
using MQCN.Web.Help;

namespace EntPerson.QyAndRy.Page
{
    /// <summary>
    /// 企业证照 ryglzs_View 的摘要说明。
    /// </summary>
    public class Ryglzs_View : System.Web.UI.Page
    {
        public DataRow dr;
        protected System.Web.UI.WebControls.Image Image1;
        string InnerNo = string.Empty;
        protected System.Web.UI.WebControls.Label Label_Error;
        protected System.Web.UI.WebControls.LinkButton LinkButtonLook;
        protected SkySword.Web.UI.PowerDataGrid MyDataGrid;
        protected EntPerson.QyAndRy.BLL.QyAndRyUserView objQyAndRyUserView;
        protected System.Web.UI.WebControls.Panel PanelTemp;
        string sqlStr = string.Empty;
        protected string ryName = string.Empty;

        /// <summary>
        /// Doubling single quotes keeps InnerNo inside the SQL literal, for example O'Neil becomes
        /// O''Neil. Any non-empty zs_FileName counts as an uploaded image.
        /// </summary>
        private bool CheckImageExist()
        {
            string strSql = "select zs_FileName from ryglzsb where InnerNo  = '" + InnerNo.Replace("'", "''") + "'";

            string strZs_FileName = SparkFunction2.CheckNullToEmpty(objQyAndRyUserView.SCICDB.ExeSqlForString(strSql));

            if (strZs_FileName != "")
                return true;
            else
                return false;
        }

        /// <summary>
        /// Reads Rows[0] without a count check, so a matching row must already exist.
        /// LinkButtonLook_Click calls CheckImageExist first. The file name, size and content
        /// columns are passed to UpLoadFile, which writes the file under UpLoadDB\UpLoadFile and
        /// supplies the URL.
        /// </summary>
        private string DownImage()
        {
            string strFilePath = @"\UpLoadDB\UpLoadFile\";
            int intFileCount = 50;//自动删除临时文件夹中早于50个的文件和文件夹

            string strSqlDown = "select * from ryglzsb where InnerNo  = '" + InnerNo.Replace("'", "''") + "'";
            DataSet objDsTemp1 = objQyAndRyUserView.SCICDB.ExeSqlForDataSet(strSqlDown, "Table");

            string tempSy_FileName = objDsTemp1.Tables[0].Rows[0]["zs_FileName"].ToString();
            long tempSy_FileSize = (long)objDsTemp1.Tables[0].Rows[0]["zs_FileSize"];
            byte[] tempSy_FileContent = (byte[])objDsTemp1.Tables[0].Rows[0]["zs_FileContent"];

            UpLoadFile objUpLoadFile = new UpLoadFile(strFilePath, tempSy_FileName, tempSy_FileSize, tempSy_FileContent);
            objUpLoadFile.WriteFileToServerHDD(intFileCount);
            return objUpLoadFile.GetDownFileURL();
        }

        private void InitializeComponent()
        {
            this.LinkButtonLook.Click += new System.EventHandler(this.LinkButtonLook_Click);
            this.Load += new System.EventHandler(this.Page_Load);            
        }

        /// <summary>
        /// Re-runs sqlStr, which Page_Load built earlier in the same request, and refreshes dr
        /// before checking for an image. When no image is stored it shows an error and leaves
        /// Image1 hidden.
        /// </summary>
        private void LinkButtonLook_Click(object sender, System.EventArgs e)
        {
            if (!objQyAndRyUserView.HasViewRight)
                return;
            PanelTemp.Visible = true;
            DataSet objQyDs = this.objQyAndRyUserView.SCICDB.ExeSqlForDataSet(sqlStr, "ryglzsb");
            // An empty result gets one blank row so that Rows[0] and dr never fail when no record
            // matches InnerNo.
            if (objQyDs.Tables["ryglzsb"].Rows.Count <= 0)
                objQyDs.Tables["ryglzsb"].Rows.Add(objQyDs.Tables["ryglzsb"].NewRow());

            this.dr = objQyDs.Tables["ryglzsb"].Rows[0];
            if (!this.CheckImageExist())
            {
                Label_Error.Visible = true;
                Label_Error.Text = "该证书尚未上传图片";
                return;
            }
            this.Image1.Visible = true;
            this.Image1.ImageUrl = this.DownImage();
        }

        /// <summary>
        /// The Enterprise_ID value is held in strQyType and passed as the view object's first
        /// argument. ryName comes from ryjbqkb for the same Person_ID.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            string strQyType = SparkFunction2.CheckNullToEmpty(Request.QueryString["Enterprise_ID"]);
            string strRyType = SparkFunction2.CheckNullToEmpty(Request.QueryString["RyType"]);
            InnerNo = SparkFunction2.CheckNullToEmpty(Request.QueryString["InnerNo"]);
            string strPerson_ID = SparkFunction2.CheckNullToEmpty(Request.QueryString["Person_ID"]);

            objQyAndRyUserView = new EntPerson.QyAndRy.BLL.QyAndRyUserView(strQyType, strPerson_ID, string.Empty, strRyType);
            ryName = this.objQyAndRyUserView.SCICDB.ExeSqlForString(
                "select Name from ryjbqkb where Person_ID='" + strPerson_ID.Replace("'", "''") + "'");
            // The grid lists every certificate of the person, while sqlStr selects only the one
            // record named by InnerNo.
            string strListSql = "select * from ryglzsb where Person_ID  = '" + strPerson_ID.Replace("'", "''") + "'";
            sqlStr = "select * from ryglzsb where InnerNo = '" + InnerNo.Replace("'", "''") + "'";

            DataSet objQyDs = new DataSet();
            PanelTemp.Visible = false;
            if (!this.Page.IsPostBack)
            {
                if (objQyAndRyUserView.HasViewRight)
                {
                    if (InnerNo != "")
                        PanelTemp.Visible = true;
                    objQyDs = objQyAndRyUserView.SCICDB.ExeSqlForDataSet(sqlStr, "ryglzsb");
                    if (objQyDs.Tables["ryglzsb"].Rows.Count <= 0)
                        objQyDs.Tables["ryglzsb"].Rows.Add(objQyDs.Tables["ryglzsb"].NewRow());

                    this.dr = objQyDs.Tables["ryglzsb"].Rows[0];
                    SparkFunction2.BindPowerDataGrid(objQyAndRyUserView.ConnectionStringSCIC50, 
                                                    strListSql, MyDataGrid);
                }
                else
                    Response.Write("<script>alert(\"您没有权限查看该信息\");window.close();</script>");               
            }
        }

        #region Web 窗体设计器生成的代码
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }
        #endregion
    }
}
