/*
 * Handles an enterprise's qyzzqkb records keyed by InnerNo in the same way as the penalty BLL. The
 * constructor builds a QyAndRyUser, loads the enterprise name, type and edit right, and opens the
 * SCICDB and WebPlatDB connections. The detail form inserts a row when InnerNo is empty and
 * updates the named row otherwise. VerifyItmStatusByGridCells keeps issue_bz in step with the grid
 * checkboxes, reading InnerNo from column 0. Enterprise users can edit their own enterprise's
 * records here, and the type and level dropdowns vary with the enterprise type held in QyLxUrl.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using MQCN.Web.Help;
using SkySword.Web.UI;
namespace EntPerson.QyAndRy.BLL
{
    /// <summary>
    /// 描述: 企业人员DetailBLL组件 
    /// 说明: 业务逻辑与UI隔离，一切数据编辑处理均通过该对象属性及方法提供
    /// 生成时间:2005-6-2
    /// </summary>
    public class Qyzz_DetailBLL
    {
        public Qyzz_DetailBLL(string loginNameStr, string enterpriseIDStr, string innerNoStr)
        {
            // Sets m_operateType before the user object is built from it.
            GetOperateType();
            UserInfo = new QyAndRyUser(loginNameStr, m_operateType);

            // Runs after UserInfo exists, because its lookups go through UserInfo.SCICDB; it also
            // settles HasEditRight.
            InitEnterpInfo(enterpriseIDStr, innerNoStr);

            UserInfo.SCICDB.Open();
            UserInfo.WebPlatDB.Open();
        }

        /// <summary>
        /// Escapes quotes for the '...' literals below, so a'b becomes a''b. Null passes through
        /// unchanged.
        /// </summary>
        private static string SqlQuote(string value)
        {
            if (value == null)
                return value;
            return value.Replace("'", "''");
        }

        public void DeleteClick(DataGridCommandEventArgs e, int i)
        {
            // Only the qyzzqkb row is deleted, and cell i of the clicked row must hold its
            // InnerNo.
            string sql = " delete from qyzzqkb where innerno ='" + SqlQuote(e.Item.Cells[i].Text) + "'";

            UserInfo.SCICDB.ExeSql(sql);
        }

        public string GetBindSql()
        {
            // Returns every record of the enterprise, with no further filter.
            return "select * from qyzzqkb where Enterprise_ID = '" + SqlQuote(EnterpriseID) + "'";
        }

        private void GetHasEditRight()
        {
            // The right starts false, so login types other than the two handled below get no edit
            // right.
            HasEditRight = false;

            if (UserInfo.LoginType == "企业用户")
            {
                // An enterprise user may edit only when the enterprise bound to their loginid is
                // the one being shown; if there is no match, the flag stays false.
                string sql = "select Enterprise_ID from qyjbqkb where loginid = '" + SqlQuote(UserInfo.LoginID) + "'";
                string enterpID = UserInfo.SCICDB.ExeSqlForString(sql);
                if (enterpID == EnterpriseID)
                    HasEditRight = true;
            }
            else
                if (UserInfo.LoginType == "管理用户")
            {
                // A management user's right comes from the QyRy_RoleRights rows for their roles,
                // the enterprise's qyFl and its QyType. Either right_verify or right_edit equal to
                // "True" is enough.
                string sql = "select qyFl from qyjbqkb where Enterprise_ID = '" + SqlQuote(EnterpriseID) + "'";
                string fenLeiID = UserInfo.SCICDB.ExeSqlForString(sql);

                sql = "select right_verify from QyRy_RoleRights "
                      + "where RoleId in (select RoleId from UserRoles where loginID = '" + SqlQuote(UserInfo.LoginID) + "') "
                      + "and qyFl ='" + SqlQuote(fenLeiID) + "' and qyType = '" + SqlQuote(QyLxUrl) + "'";
                string verifyRight = UserInfo.WebPlatDB.ExeSqlForString(sql);

                sql = "select right_edit from QyRy_RoleRights "
                      + "where RoleId in (select RoleId from UserRoles where loginID = '" + SqlQuote(UserInfo.LoginID) + "') "
                      + "and qyFl ='" + SqlQuote(fenLeiID) + "' and qyType = '" + SqlQuote(QyLxUrl) + "'";
                string editRight = UserInfo.WebPlatDB.ExeSqlForString(sql);

                if (verifyRight == "True" || editRight == "True")
                    HasEditRight = true;
            }
        }

        private void GetOperateType()
        {
            m_operateType = "ADMIN";
        }

        private void InitEnterpInfo(string enterpriseIDStr, string innerNoStr)
        {
            EnterpriseID = enterpriseIDStr;
            InnerNo = innerNoStr;

            string sql = "select enterp_nam from qyjbqkb where Enterprise_ID = '" + SqlQuote(EnterpriseID) + "'";
            EnterpName = UserInfo.SCICDB.ExeSqlForString(sql);

            sql = "select QyType from qyjbqkb where Enterprise_ID = '" + SqlQuote(EnterpriseID) + "'";
            QyLxUrl = UserInfo.SCICDB.ExeSqlForString(sql);

            // Must follow the two assignments above, which supply EnterpriseID and QyLxUrl to its
            // queries.
            GetHasEditRight();
        }

        public void LoadChildControlValues(Control parentControl)
        {
            // With an empty InnerNo no row matches, so the controls receive a table with no rows.
            string sqlStr = "select * from qyzzqkb where InnerNo = '" + SqlQuote(InnerNo) + "'";
            DataSet dsTemp = UserInfo.SCICDB.ExeSqlForDataSet(sqlStr, "qyzzqkb");
            SparkFunction2.LoadChildControlValuesFromDS(parentControl, dsTemp);
        }

        public void LoadDropDownListItems(DropDownList argDropDownList)
        {
            string sql = string.Empty;

            switch (argDropDownList.ID.ToUpper())
            {
                case "NONULLDROPDOWNLIST_MAINFLAG":
                    sql = "select name from d_MainSign order by num";
                    break;

                case "NONULLDROPDOWNLIST_TYPE_ID":
                    // JLQY selects the d_JlTypeId list, while FJQY, SZQY and every other type
                    // share d_TypeId.
                    switch (m_qylx)
                    {
                        case "FJQY":
                            sql = "select type_name from d_TypeId order by type_num";
                            break;

                        case "SZQY":
                            sql = "select type_name from d_TypeId order by type_num";
                            break;

                        case "JLQY":
                            sql = "select type_name from d_JlTypeId order by type_num";
                            break;
                        default:
                            sql = "select type_name from d_TypeId order by type_num";
                            break;
                    }
                    break;

                case "NONULLDROPDOWNLIST_LEVEL_ID":
                    // Levels are split the same way: JLQY reads d_JlLevelid, and every other type
                    // reads d_Levelid.
                    switch (m_qylx)
                    {
                        case "FJQY":
                            sql = "select level_name from d_Levelid order by level_num";
                            break;

                        case "SZQY":
                            sql = "select level_name from d_Levelid order by level_num";
                            break;

                        case "JLQY":
                            sql = "select level_name from d_JlLevelid order by level_num";
                            break;
                        default:
                            sql = "select level_name from d_Levelid order by level_num";
                            break;
                    }
                    break;

                case "DROPDOWNLIST_VISA_UNIT":
                    sql = "select chie_admin from d_ChieMana order by chie_adno";
                    break;
            }
            // Items already in the list are dropped before loading, so a second call does not keep
            // the first call's entries.
            argDropDownList.Items.Clear();
            SparkFunction2.LoadDropDownListItems(sql, argDropDownList, UserInfo.SCICDB);
        }

        public string SaveChildControlValues(Control parentControl)
        {
            string sqlStr;
            DataRow drTemp;
            DataSet dsTemp = new DataSet();

            // Validation runs before any database work. A non-empty message is returned to the
            // page as-is, and nothing is saved.
            string msgValidate = SparkFunction2.CheckNull(parentControl);

            if (!msgValidate.Equals(string.Empty))
            {
                return msgValidate;
            }
            // An empty InnerNo inserts a new row. This code sets Enterprise_ID and issue_bz but
            // never assigns InnerNo itself.
            if (InnerNo == "")
            {
                // The 1 = 2 query returns only the column layout, which gives NewRow the right
                // schema. Update, given the same select text, writes the added row.
                sqlStr = "select * from qyzzqkb where 1 = 2";
                dsTemp = UserInfo.SCICDB.ExeSqlForDataSet(sqlStr, "Table");
                drTemp = dsTemp.Tables["Table"].NewRow();
                SparkFunction2.SaveChildControlValuesToDR(parentControl, drTemp);
                drTemp["Enterprise_ID"] = EnterpriseID;
                dsTemp.Tables[0].Rows.Add(drTemp);

                // New records start with issue_bz at 0, and the verify grid can set it later.
                dsTemp.Tables[0].Rows[0]["issue_bz"] = 0;
                UserInfo.SCICDB.Update(sqlStr, "Table", dsTemp);
                return "<script>alert(\"保存成功!\");</script>";
            }
            else
            {
                sqlStr = "select * from qyzzqkb where InnerNo = '" + SqlQuote(InnerNo) + "' ";
                dsTemp = UserInfo.SCICDB.ExeSqlForDataSet(sqlStr, "Table");
                // Rows[0] expects the InnerNo record to exist. Its fields are overwritten from the
                // controls.
                drTemp = dsTemp.Tables["Table"].Rows[0];
                SparkFunction2.SaveChildControlValuesToDR(parentControl, drTemp);
                UserInfo.SCICDB.Update(sqlStr, "Table", dsTemp);
                return "<script>alert(\"保存成功!\");</script>";
            }
        }

        /// <summary>
        /// Computes HasVerifyRight from right_verify only, and enterprise users never get it. This
        /// class does not call it, so HasVerifyRight stays false until the page does.
        /// </summary>
        public void SetDataGridItemAttribute()
        {
            if (UserInfo.LoginType == "管理用户")
            {
                string sql = "select qyFl from qyjbqkb where enterprise_ID = '" + SqlQuote(EnterpriseID) + "'";
                string fenLeiID = UserInfo.SCICDB.ExeSqlForString(sql);

                sql = "select right_verify from QyRy_RoleRights "
                      + "where RoleId in (select RoleId from UserRoles where loginID = '" + SqlQuote(UserInfo.LoginID) + "') "
                      + "and qyFl ='" + SqlQuote(fenLeiID) + "' and qyType = '" + SqlQuote(QyLxUrl) + "'";
                string verifyRight = UserInfo.WebPlatDB.ExeSqlForString(sql);
                if (verifyRight == "True")
                    HasVerifyRight = true;
                else
                    HasVerifyRight = false;
            }
            else
            {
                HasVerifyRight = false;
            }
        }

        /// <summary>
        /// 根据Grid中出是否出具项进行判断更新数据库中是否出具项状态
        /// </summary>
        /// <param name="MyDataGrid"> 数据表格</param>
        /// <returns> 操作完成时返回的脚本</returns>
        public string VerifyItmStatusByGridCells(PowerDataGrid MyDataGrid)
        {
            string sqlStr;
            DataSet tempDS = new DataSet();
            int IntDataGridItem = MyDataGrid.Items.Count;

            if (IntDataGridItem <= 0) return string.Empty;

            for (int i = 0; i < IntDataGridItem; i++)
            {
                // Column 0 of each row carries the InnerNo, and _CheckBox_qyzz_bz holds the wanted
                // issue_bz state.
                CheckBox _CheckBoxs = (CheckBox) MyDataGrid.Items[i].FindControl("_CheckBox_qyzz_bz");
                bool bChecked = _CheckBoxs.Checked;
                string tempInnerno = MyDataGrid.Items[i].Cells[0].Text;
                sqlStr = "select issue_bz from qyzzqkb where InnerNo='" + SqlQuote(tempInnerno) + "';";
                tempDS = UserInfo.SCICDB.ExeSqlForDataSet(sqlStr, "qyzzqkb");
                // Updates only when the stored issue_bz text differs from the checkbox's "True" or
                // "False". Rows[0] needs the row to exist.
                if (tempDS.Tables["qyzzqkb"].Rows[0]["issue_bz"].ToString() != bChecked.ToString())
                {
                    if (bChecked)
                    {
                        // Checking stamps LoginName and DateTime.Now; the date is embedded as text
                        // in the server culture's format.
                        sqlStr = " update qyzzqkb set issue_bz = 1,check_man = '" + SqlQuote(UserInfo.LoginName)
                                 + "',check_date = '" + DateTime.Now + "' where InnerNo='" + SqlQuote(tempInnerno) + "';";
                    }
                    else
                    {
                        // Unchecking clears the verifier fields, and unlike the penalty grid it
                        // resets no other flag.
                        sqlStr = " update  qyzzqkb set issue_bz = 0,check_man = NULL,check_date = NULL where InnerNo='" +
                                 SqlQuote(tempInnerno) + "';";
                    }
                    UserInfo.SCICDB.ExeSql(sqlStr);
                }
            }

            // Returned whenever the grid has rows, whether or not any row changed.
            return "<script>alert(\"更新审核状态操作完成！\");</script>";
        }

        //属性, 企业全称 数据类型: string
        public string EnterpName
        {
            get { return m_enterpName; }
            set { m_enterpName = value; }
        }

        //属性, 企业代码 数据类型: string
        public string EnterpriseID
        {
            get { return m_enterpriseID; }
            set { m_enterpriseID = value; }
        }

        //属性, 是否有编辑权限 数据类型: bool
        public bool HasEditRight
        {
            get { return m_hasEditRight; }
            set { m_hasEditRight = value; }
        }

        //属性, 是否有审核权限 数据类型: bool
        public bool HasVerifyRight
        {
            get { return m_hasVerifyRight; }
            set { m_hasVerifyRight = value; }
        }

        /// <summary>
        /// An empty string means the detail form is creating a record.
        /// </summary>
        public string InnerNo
        {
            get { return m_innerNo; }
            set { m_innerNo = value; }
        }

        //属性, 操作员所属用户类型 数据类型: string
        public string OperateType
        {
            get { return m_operateType; }
            set { m_operateType = value; }
        }

        //属性, 企业类型 数据类型: string
        public string QyLxUrl
        {
            get { return m_qylx; }
            set { m_qylx = value; }
        }

        //属性, 用户信息 数据类型: QyAndRyUser
        public QyAndRyUser UserInfo
        {
            get { return userInfo; }
            set { userInfo = value; }
        }

        private string m_enterpName;
        private string m_enterpriseID;
        private bool m_hasEditRight;
        private bool m_hasVerifyRight;
        private string m_innerNo;
        private string m_operateType;
        private string m_qylx;
        private QyAndRyUser userInfo;
    }
}
