/*
 * Serves a list page that needs only the user's login details and drop-down lists. The constructor
 * resolves LoginType and LoginID through CxxmUser and opens the ConnSCIC operator.
 * LoadDropDownListItems fills lists through that operator, and Dispose closes both connections.
 */
using System.Configuration;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using MQCN.Web.Help;

namespace EntPerson.Cxxm.BLL
{
    public class PjpyQy_ListViewBLL
    {
        private string m_loginName;
        private string m_connectionString;
        private string m_loginID;
        private string m_loginType;
        private DBOperator m_scic;
        private CxxmUser objCxxmUser;
        public PjpyQy_ListViewBLL(object argLoginName)
        {
            objCxxmUser = new CxxmUser(argLoginName);
            m_loginType = objCxxmUser.LoginType;
            m_loginID = objCxxmUser.LoginID;

            this.m_connectionString = SparkFunction2.DecodeConnectionString(ConfigurationSettings.AppSettings["ConnSCIC"]);
            this.m_scic = DBOperatorFactory.GetDBOperator(this.m_connectionString);
            this.m_scic.Open();
        }

        public void Dispose()
        {
            this.objCxxmUser.Dispose();
            this.m_scic.Close();
        }

        /// <summary>
        /// Needs the operator opened in the constructor, so call this before Dispose.
        /// </summary>
        public void LoadDropDownListItems(Control parentControl)
        {
            SparkFunction2.LoadDropDownListItems(parentControl, m_scic);
        }

        #region properties
        /// <summary>
        /// Setting this after construction does not reconnect m_scic, which was opened from the
        /// value decoded in the constructor.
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
        #endregion
    }
}
