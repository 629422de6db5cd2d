/*
 * Loads one enterprise's records for a display page and exposes them as public rows: dr from
 * qyjbqkb, drQyzz for the qyzzqkb row whose MainFlag is '主项', and drWdqy from wdqyfjxxb. The
 * queries run only on the first request, through objQyAndRyUserView.SCICDB. PH_Wdqy is made
 * visible when that enterprise's Qyfl is '外地常驻企业'.
 */
namespace EntPerson.QyAndRy.Page {
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using EntPerson.QyAndRy.BLL;
	using MQCN.Web.Help;
	using System.Data.SqlClient;


	/// <summary>
	/// Qyjbqk_View 的摘要说明。
	/// </summary>
	public class Qyjbqk_View : System.Web.UI.Page
	{
        protected QyAndRyUserView objQyAndRyUserView;
        protected System.Web.UI.WebControls.PlaceHolder PH_Wdqy;
        /// <summary>
        /// Filled only when the request is not a postback; on postbacks dr, drQyzz and drWdqy
        /// remain null.
        /// </summary>
        public DataRow dr;
        public DataRow drQyzz;
        public DataRow drWdqy;

		private void Page_Load(object sender, System.EventArgs e)
		{
            string enterprise_Id = SparkFunction2.CheckNullToEmpty( Request.QueryString["Enterprise_ID"] );
            string qyType        = SparkFunction2.CheckNullToEmpty( Request.QueryString["QyType"] );
            objQyAndRyUserView = new QyAndRyUserView(enterprise_Id,string.Empty,qyType,string.Empty);

            if (!IsPostBack)
            {
                // Quotes are doubled before the ID is placed inside the SQL literals below. The
                // value comes from objQyAndRyUserView.EnterpriseID, not straight from the query
                // string.
                string enterpriseId = SqlText(objQyAndRyUserView.EnterpriseID);
                string sql = "select Qyfl from qyjbqkb where Enterprise_ID = '"+ enterpriseId +"'";
                if (objQyAndRyUserView.SCICDB.ExeSqlForString(sql) == "外地常驻企业") 
                    PH_Wdqy.Visible = true;

                sql = "select * from qyjbqkb where Enterprise_ID = '"+ enterpriseId +"'";
                DataSet tmpDs = objQyAndRyUserView.SCICDB.ExeSqlForDataSet(sql,"qyjbqkb");
                // An empty result gives a detached NewRow that has the table's columns, so dr is
                // not null after a first load. When several rows come back, only the first is
                // used.
                if(tmpDs.Tables["qyjbqkb"].Rows.Count == 0)
                    dr = tmpDs.Tables["qyjbqkb"].NewRow();
                else
                    dr = tmpDs.Tables["qyjbqkb"].Rows[0];

                sql = "SELECT * FROM qyzzqkb WHERE Enterprise_ID = '"+enterpriseId+"' AND MainFlag = '主项'";
                DataSet dsZz = objQyAndRyUserView.SCICDB.ExeSqlForDataSet(sql,"Qyzz");
                if(dsZz.Tables["Qyzz"].Rows.Count == 0)
                    drQyzz = dsZz.Tables["Qyzz"].NewRow();
                else
                    drQyzz = dsZz.Tables["Qyzz"].Rows[0];

                sql = "SELECT * FROM wdqyfjxxb WHERE Enterprise_ID = '"+enterpriseId+"'";
                // The Wdqy table is added into dsZz, which is why it is read back from dsZz.
                objQyAndRyUserView.SCICDB.AddTableToDataSet(sql,"Wdqy",dsZz);
                if(dsZz.Tables["Wdqy"].Rows.Count == 0)
                    drWdqy = dsZz.Tables["Wdqy"].NewRow();
                else
                    drWdqy = dsZz.Tables["Wdqy"].Rows[0];
            }
		}

        /// <summary>
        /// Doubles single quotes for use in a SQL string literal, so O'Neil becomes O''Neil. Null
        /// gives an empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? string.Empty : value.Replace("'", "''");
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
