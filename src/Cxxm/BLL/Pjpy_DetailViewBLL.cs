/*
 * Reads one pjpyqkb record for a detail page in one of three shapes, chosen by flags passed in as
 * strings. When IsItem is set, the record is joined through cxxmjbqkb to qyjbqkb on sgdwid and to
 * ryjbqkb on xmjlid. Otherwise, when IsRy is set, it is joined through prize_person to ryjbqkb,
 * and in the remaining case through prize_enterp to qyjbqkb. The constructor resolves the user and
 * opens the ConnSCIC operator. GetViewDR must run before ViewDR is read.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using MQCN.Web.Help;

namespace EntPerson.Cxxm.BLL
{
    /// <summary>
    /// Pjpy_DetailViewBLL 的摘要说明
    /// </summary>
    public class Pjpy_DetailViewBLL
    {
        private string m_loginName;
        private string m_connectionString;    
        private string m_loginID;
        private string m_loginType;
        private DBOperator m_scic;
        private CxxmUser objCxxmUser;
        private string m_prize_ID;
        private bool m_isItem;
        private bool m_isRy;
        private DataRow m_viewDR;

        // constructor
        public Pjpy_DetailViewBLL(object argLoginName, string argPrize_ID, string argIsItem, string argIsRy)
        {
            objCxxmUser = new CxxmUser(argLoginName);
            m_loginType = objCxxmUser.LoginType;
            m_loginID = objCxxmUser.LoginID;

            m_prize_ID = argPrize_ID;
            // Parsed as a number: "0" gives false and "1" or any other non-zero value gives true.
            // Null gives 0 and so false, and non-numeric text throws FormatException.
            m_isItem = Convert.ToBoolean(Convert.ToInt16(argIsItem));
            // Only the exact string "1" sets m_isRy.
            if (argIsRy == "1")
            {
                m_isRy = true;
            }
            else
            {
                m_isRy = false;
            }

            this.m_connectionString = SparkFunction2.DecodeConnectionString(ConfigurationSettings.AppSettings["ConnSCIC"]);
            this.m_scic = DBOperatorFactory.GetDBOperator(this.m_connectionString);
            this.m_scic.Open();
        }

        public void Dispose()
        {
            objCxxmUser.Dispose();
            m_scic.Close();
        }


        #region method

        //用于查看详细信息
        public void GetViewDR()
        {
            string strSql = string.Empty;

            // m_isItem takes precedence over m_isRy when both are set.
            if (m_isItem)
            {
                // All three branches select the same extra columns and fill the ones they cannot
                // supply with ''. So ViewDR always has gcmc, Enterprise_ID, rybh, ryxm, enterp_nam
                // and name, whichever branch ran.
                strSql = "SELECT pjpyqkb.*, cxxmjbqkb.gcmc, '' AS Enterprise_ID, "
                    + "'' AS rybh, '' AS ryxm, qyjbqkb.enterp_nam, ryjbqkb.name "
                    + "FROM pjpyqkb, cxxmjbqkb, qyjbqkb, ryjbqkb "
                    + "WHERE cxxmjbqkb.sgdwid = qyjbqkb.Enterprise_ID AND "
                    + "cxxmjbqkb.xmjlid = ryjbqkb.Person_ID AND "
                    + "pjpyqkb.itm_number = cxxmjbqkb.itm_number AND "
                    + "pjpyqkb.prize_id = '" + CxxmUser.EscapeSql(m_prize_ID) + "'";
            }
            else if (m_isRy)
            {
                strSql = "SELECT pjpyqkb.*, ryjbqkb.Person_ID AS rybh, ryjbqkb.name AS ryxm, "
                    + "'' AS Enterprise_ID, '' AS enterp_nam, '' AS gcmc, '' AS name "
                    + "FROM pjpyqkb, prize_person, ryjbqkb "
                    + "WHERE pjpyqkb.prize_id = prize_person.prize_id AND "
                    + "prize_person.Person_ID = ryjbqkb.Person_ID AND "
                    + "pjpyqkb.prize_id = '" + CxxmUser.EscapeSql(m_prize_ID) + "'";
            }
            else
            {
                strSql = "SELECT pjpyqkb.*, qyjbqkb.Enterprise_ID, qyjbqkb.enterp_nam, "
                    + "'' AS rybh, '' AS ryxm, '' AS gcmc, '' AS name "
                    + "FROM pjpyqkb, prize_enterp, qyjbqkb "
                    + "WHERE pjpyqkb.prize_id = prize_enterp.prize_id AND "
                    + "prize_enterp.Enterprise_ID = qyjbqkb.Enterprise_ID AND "
                    + "pjpyqkb.prize_id = '" + CxxmUser.EscapeSql(m_prize_ID) + "'";
            }

            DataSet ds = m_scic.ExeSqlForDataSet(strSql, "Table");

            // Only the first row is kept, so a prize with several prize_person or prize_enterp
            // links shows just one of them. With no row, NewRow gives a detached row of DBNull
            // values, so ViewDR is never null after this call.
            if (ds.Tables["Table"].Rows.Count > 0)
            {
                m_viewDR = ds.Tables["Table"].Rows[0];
            }
            else
            {
                m_viewDR = ds.Tables["Table"].NewRow();
            }
        }
        #endregion

        #region properties

        public string LoginType
        {
            get { return m_loginType; }
            set { m_loginType = value; }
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

        public bool IsRy
        {
            get { return m_isRy; }
            set { m_isRy = value; }
        }

        public DataRow ViewDR
        {
            get { return m_viewDR; }
            set { m_viewDR = value; }
        }

        #endregion
    }
}
