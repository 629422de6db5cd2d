/*
 * Backs an award list view. The constructor resolves the user, marks item mode when a project
 * number is given, and opens the ConnSCIC operator. GetItemQueryString builds the SELECT for one
 * project's awards, and the drop-down helpers fill lists through the same operator. Dispose closes
 * both connections.
 */
using System.Configuration;
using System.Web.UI;
using System.Web.UI.WebControls;
using MQCN.Web.Help;


namespace EntPerson.Cxxm.BLL
{
    /// <summary>
    /// Pjpy_ListViewBLL 的摘要说明
    /// </summary>
    public class Pjpy_ListViewBLL
    {
        private string m_loginName;
        private string m_connectionString;
        private string m_loginID;
        private string m_loginType;
        private DBOperator m_scic;
        private CxxmUser objCxxmUser;
        private string m_itm_Number;
        private bool m_isItem;
        public Pjpy_ListViewBLL(object argLoginName, string argItm_Number)
        {
            m_isItem = false;

            objCxxmUser = new CxxmUser(argLoginName);
            m_loginType = objCxxmUser.LoginType;
            m_loginID = objCxxmUser.LoginID;

            m_itm_Number = argItm_Number;
            // Any value other than the empty string sets item mode, null included.
            if (m_itm_Number != "")
                m_isItem = true;

            this.m_connectionString = SparkFunction2.DecodeConnectionString(ConfigurationSettings.AppSettings["ConnSCIC"]);
            this.m_scic = DBOperatorFactory.GetDBOperator(this.m_connectionString);
            this.m_scic.Open();
        }

        public void DDL_cred_typeSelectedIndexChanged(DropDownList argDDL, string selectValue)
        {
            // Reloads argDDL with the cred_nam values that d_CredItem lists for the chosen
            // cred_type.
            string strSql = "SELECT cred_nam FROM d_CredItem WHERE cred_type = '" + CxxmUser.EscapeSql(selectValue) + "'";
            SparkFunction2.LoadDropDownListItems(strSql, argDDL, m_scic);
        }

        public void Dispose()
        {
            this.objCxxmUser.Dispose();
            this.m_scic.Close();
        }

        #region public methods

        public string GetItemQueryString()
        {
            // Returns every pjpyqkb row of m_itm_Number, padded with gcmc, jsdw, sgdw and xmjl
            // columns. Those columns exist in each row but always hold empty strings.
            string re = "SELECT pjpyqkb.*, "
                + "'' AS gcmc, "
                + "'' AS jsdw, "
                + "'' AS sgdw, "
                + "'' AS xmjl"
                + " FROM pjpyqkb"
                + " WHERE itm_number = '" + CxxmUser.EscapeSql(m_itm_Number) + "'";
            return re;
        }

        /// <summary>
        /// Needs m_scic open, so call this before Dispose.
        /// </summary>
        public void LoadDropDownListItems(Control parentControl)
        {
            SparkFunction2.LoadDropDownListItems(parentControl, m_scic);
        }
        #endregion
        #region properties
        /// <summary>
        /// Setting this after construction does not reconnect m_scic.
        /// </summary>
        public string ConnectionString
        {
            get { return m_connectionString; }
            set { m_connectionString = value; }
        }
        public bool IsItem
        {
            get { return m_isItem; }
            set { m_isItem = value; }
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
        #endregion

    }
}
