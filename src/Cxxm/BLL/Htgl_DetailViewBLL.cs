/*
 * Supplies the read-only view of one project's htglqkb record, together with the project's gcmc.
 * The constructor resolves the user through CxxmUser and opens the ConnSCIC operator. GetViewDR
 * must be called before ViewDR is read, because ViewDR is null until then. Both connections stay
 * open until Dispose.
 */
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using MQCN.Web.Help;

namespace EntPerson.Cxxm.BLL
{
    /// <summary>
    /// Htgl_DetailViewBLL 的摘要说明
    /// </summary>
    public class Htgl_DetailViewBLL
    {
        private string m_loginName;
        private string m_connectionString;
        private string m_loginID;
        private string m_loginType;
        private DBOperator m_scic;
        private CxxmUser objCxxmUser;
        private string m_itm_Number;    //项目编码

        //view使用
        private DataRow m_viewDR;

        public Htgl_DetailViewBLL(object argLoginName, string argItm_Number)
        {
            objCxxmUser = new CxxmUser(argLoginName);
            m_loginType = objCxxmUser.LoginType;
            m_loginID = objCxxmUser.LoginID;

            m_itm_Number = argItm_Number;

            this.m_connectionString = SparkFunction2.DecodeConnectionString(ConfigurationSettings.AppSettings["ConnSCIC"]);
            this.m_scic = DBOperatorFactory.GetDBOperator(this.m_connectionString);
            this.m_scic.Open();
        }

        public void Dispose()
        {
            this.objCxxmUser.Dispose();
            this.m_scic.Close();
        }

        public void GetViewDR()
        {
            // The inner join returns nothing if the project has no matching cxxmjbqkb row, even
            // when an htglqkb row exists.
            string strSql = "SELECT htglqkb.*, cxxmjbqkb.gcmc FROM htglqkb, cxxmjbqkb WHERE htglqkb.itm_number = cxxmjbqkb.itm_number AND htglqkb.itm_number = '" + CxxmUser.EscapeSql(m_itm_Number) + "'";
            DataSet ds = m_scic.ExeSqlForDataSet(strSql, "Table");
            // With no match, an empty row is added so ViewDR still points at a row whose columns
            // all hold DBNull. With several matches, only the first is used.
            if (ds.Tables["Table"].Rows.Count == 0)
            {
                ds.Tables["Table"].Rows.Add(ds.Tables["Table"].NewRow());
            }
            m_viewDR = ds.Tables["Table"].Rows[0];
        }

        /// <summary>
        /// Changing this after construction does not reopen m_scic.
        /// </summary>
        public string ConnectionString
        {
            get { return m_connectionString; }
            set { m_connectionString = value; }
        }
        public string LoginID
        {
            get { return m_loginID; }
            set { m_loginID = value; }
        }
        public string LoginName
        {
            get { return m_loginName; }
            set { m_loginName = value; }
        }
        public string LoginType
        {
            get { return m_loginType; }
            set { m_loginType = value; }
        }

        public DataRow ViewDR
        {
            get { return m_viewDR; }
            set { m_viewDR = value; }
        }
    }
}
