/*
 * Supports the editable award list of one project. It builds the list's SELECT, deletes a prize
 * together with its link rows, and writes verification flags from a grid back to pjpyqkb. The
 * constructor resolves the user, opens the ConnSCIC operator and computes the user's PJPY rights,
 * which UserRights exposes as {view, edit, verify}. Dispose closes both connections.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using MQCN.Web.Help;
using SkySword.Web.UI;

namespace EntPerson.Cxxm.BLL
{
    /// <summary>
    /// Pjpy_ListEditBLL
    /// 功能：评奖评优信息维护，操作逻辑类定义
    /// </summary>
    public class Pjpy_ListEditBLL
    {
        private string m_connectionString;
        private string m_loginType;
        private DBOperator m_scic;
        private CxxmUser objCxxmUser;
        private string m_itm_Number;    //此list传过来的项目编码
        private bool[] userRights;

        // constructor
        public Pjpy_ListEditBLL(object argLoginName, string argItm_Number)
        {
            objCxxmUser = new CxxmUser(argLoginName);
            m_loginType = objCxxmUser.LoginType;

            this.m_connectionString = SparkFunction2.DecodeConnectionString(ConfigurationSettings.AppSettings["ConnSCIC"]);
            this.m_scic = DBOperatorFactory.GetDBOperator(this.m_connectionString);
            this.m_scic.Open();
            m_itm_Number = argItm_Number;

            // Rights are computed once here. A later change to the user's roles is not seen until
            // a new instance is built.
            userRights = objCxxmUser.GetUserRights("PJPY");
        }

        public void DeletePrizeByPrize_ID(string argPrize_ID)
        {
            string strSql;

            // Three statements go in one batch, removing the pjpyqkb row and its prize_enterp and
            // prize_person links by the same prize_id.
            strSql = "DELETE FROM pjpyqkb WHERE prize_id = '" + CxxmUser.EscapeSql(argPrize_ID) + "';"
                + "DELETE FROM prize_enterp WHERE prize_id = '" + CxxmUser.EscapeSql(argPrize_ID) + "';"
                + "DELETE FROM prize_person WHERE prize_id = '" + CxxmUser.EscapeSql(argPrize_ID) + "'";
            m_scic.ExeSql(strSql);
        }

        public void Dispose()
        {
            this.m_scic.Close();
            this.objCxxmUser.Dispose();
        }

        public string GetQueryString()
        {
            string strSQL;
            // Lists every pjpyqkb row of the project, whether verified or not.
            strSQL = "SELECT * FROM pjpyqkb "
                + "WHERE itm_number = '" + CxxmUser.EscapeSql(m_itm_Number) + "'";
            return strSQL;
        }

        /// <summary>
        /// 保存审核结果
        /// </summary>
        /// <param name="argPDGrd"></param>
        public void PostVerifyResult(PowerDataGrid argPDGrd)
        {
            // Runs one UPDATE per grid item. Each item must contain ChB_Verify and ChB_Sfgs
            // checkboxes, and the text of its first cell must be the prize_id.
            for (int i = 0; i < argPDGrd.Items.Count; i++)
            {
                CheckBox chbVerify = (CheckBox)argPDGrd.Items[i].FindControl("ChB_Verify");
                CheckBox chbSfgs = (CheckBox)argPDGrd.Items[i].FindControl("ChB_Sfgs");
                string strSql = "UPDATE pjpyqkb SET "
                    + "issue_bz = " + Convert.ToInt32(chbVerify.Checked) + ", sfgs_bz = ";
                // sfgs_bz can only be 1 on a verified row. For example, Verify and Sfgs both
                // checked gives issue_bz 1 and sfgs_bz 1, while Verify unchecked gives 0 and 0
                // whatever Sfgs holds.
                if (chbVerify.Checked)
                {
                    strSql += Convert.ToInt32(chbSfgs.Checked);
                }
                else
                {
                    strSql += "0";
                }
                strSql += " WHERE prize_id = '" + CxxmUser.EscapeSql(argPDGrd.Items[i].Cells[0].Text) + "'";
                m_scic.ExeSql(strSql);
            }
        }
        public string ConnectionString
        {
            get { return m_connectionString; }
            set { m_connectionString = value; }
        }

        public string Itm_Number
        {
            get { return m_itm_Number; }
            set { m_itm_Number = value; }
        }
        public string LoginType
        {
            get { return m_loginType; }
            set { m_loginType = value; }
        }
        public bool[] UserRights
        {
            get { return userRights; }
            set { userRights = value; }
        }

    }
}
