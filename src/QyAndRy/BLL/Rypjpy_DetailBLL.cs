/*
 * Loads, saves, deletes and flags one person's award records, which are kept in pjpyqkb and linked
 * to persons through prize_person by prize_id. The constructor builds a QyAndRyUser with operate
 * type ADMIN and opens its SCICDB and WebPlatDB connections. It then calls InitInfo, which fills
 * the enterprise and person ids and names and computes HasEditRight from the user's role rights
 * for the enterprise's qyFl and QyType pair. Prize_ID chooses between inserting and editing in
 * SaveChildControlValues, while the grid methods update the issue_bz and sfgs_bz flags row by row.
 */
using System;
using System.Data; 
using System.Web.UI.WebControls;
using MQCN.Web.Help;

namespace EntPerson.QyAndRy.BLL
{
    /// <summary>
    /// Rypjpy_DetailBLL 的摘要说明。
    /// </summary>
    public class Rypjpy_DetailBLL
    {
        private string m_enterpName;
        private string m_enterpriseID;
        private bool m_hasEditRight;
        private bool m_hasVerifyRight;
        private string m_operateType;
        private string m_personID;
        private string m_personName;
        private string m_prize_Id;
        private string m_rylx;
        private QyAndRyUser userInfo;  //登陆用户信息

        public Rypjpy_DetailBLL(string loginNameStr, string enterpriseIDStr, string personIDStr, string prize_id, string ryType)
        {
            RyType = ryType;

            // The operate type passed is always ADMIN, whatever the page requested.
            UserInfo = new QyAndRyUser(loginNameStr, "ADMIN");

            // The connections are opened before InitInfo, which queries SCICDB and, for admin
            // users, WebPlatDB.
            UserInfo.SCICDB.Open();
            UserInfo.WebPlatDB.Open();

            //初始化变量
            InitInfo(enterpriseIDStr, personIDStr, prize_id);
        }

        /// <summary>
        /// 功能:用于转义拼入SQL语句的字符串值
        /// </summary>
        private static string SqlEscape(string value)
        {
            // Doubles single quotes so the value stays one SQL literal; a null value stays null
            // and concatenates as empty.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 功能:用于删除相应的Item
        /// </summary>
        public void DeleteClick(DataGridCommandEventArgs e, int i)
        {
            // Both statements go in one batch separated by ';', so the award row and all its
            // prize_person links with the prize_id from column i are removed together.
            string sql = " delete from pjpyqkb where prize_id ='" + SqlEscape(e.Item.Cells[i].Text) + "';";
            sql = sql + "delete from prize_person where prize_id = '" + SqlEscape(e.Item.Cells[i].Text) + "' ";
            //执行删除该Item的语句
            UserInfo.SCICDB.ExeSql(sql);
        }

        /// <summary>
        /// 功能:用于得到该页面显示数据的查询条件
        /// </summary>
        /// <returns></returns>
        public string GetBindSql()
        {
            // Each prize_person link to PersonID yields one joined award row.
            return "select pjpyqkb.* from pjpyqkb,prize_person where pjpyqkb.prize_id = prize_person.prize_id and prize_person.Person_ID = '" + SqlEscape(PersonID) + "'";
        }

        /// <summary>
        /// 是否有修改或是审核的权限
        /// </summary>
        private void GetHasEditRight()
        {
            // Starts false so that non-admin login types never get edit right.
            HasEditRight = false;
            if (UserInfo.LoginType == "管理用户")
            {
                // The enterprise's qyFl and QyType are read separately and together select the
                // role-rights row.
                string sql = "select qyFl from qyjbqkb where Enterprise_ID = '" + SqlEscape(EnterpriseID) + "'";
                string qyfl = UserInfo.SCICDB.ExeSqlForString(sql);
                sql = "select QyType from qyjbqkb where Enterprise_ID = '" + SqlEscape(EnterpriseID) + "'";
                string qyType = UserInfo.SCICDB.ExeSqlForString(sql);

                string sql3 = "select right_verify from QyRy_RoleRights where RoleId in (select RoleId from UserRoles where loginID = '" + SqlEscape(UserInfo.LoginID) + "') and qyFl ='" + SqlEscape(qyfl) + "' and qyType = '" + SqlEscape(qyType) + "'";
                string sql4 = "select right_edit from QyRy_RoleRights where RoleId in (select RoleId from UserRoles where loginID = '" + SqlEscape(UserInfo.LoginID) + "') and qyFl ='" + SqlEscape(qyfl) + "' and qyType = '" + SqlEscape(qyType) + "'";

                string hasVerifyRight = UserInfo.WebPlatDB.ExeSqlForString(sql3);
                string hasEditRight = UserInfo.WebPlatDB.ExeSqlForString(sql4);
                // Either right_verify or right_edit reading exactly "True" is enough.
                if (hasVerifyRight == "True" || hasEditRight == "True") HasEditRight = true;
            }
        }

        /// <summary>
        /// 用于得到当前用户对数据的操作类型
        /// </summary>
        private void GetOperateType()
        {
            // Fixes the operate type to ADMIN with no condition.
            m_operateType = "ADMIN";
        }

        /// <summary>
        /// 功能:用于得到一个新的奖励编号
        /// </summary>
        /// <returns></returns>
        private string GetPrizeId()
        {
            // The next id is the current maximum plus one: an empty table gives "1", and a maximum
            // of "41" gives "42". Int32.Parse needs the maximum to be integer text.
            string sql = "select Max(prize_id) as MaxPrizdID from pjpyqkb";
            string maxPrizeId = SparkFunction2.CheckNullToEmpty(UserInfo.SCICDB.ExeSqlForString(sql));
            if (maxPrizeId == "") return "1";
            else return Convert.ToString(Int32.Parse(maxPrizeId) + 1);
        }

        // 函数功能：根据DataGrid中单元格中的数据更新项目的公示状态
        public string GsItmStatusByGridCells(SkySword.Web.UI.PowerDataGrid MyDataGrid)
        {
            string sql = string.Empty;
            DataSet ds = new DataSet();

            int itmCount = MyDataGrid.Items.Count;
            if (itmCount <= 0)
            {
                return string.Empty;
            }

            for (int i = 0; i < itmCount; i++)
            {
                // Each row must hold _CheckBox_sfgs_bz, and its prize_id is read from cell 2.
                CheckBox cb = (CheckBox)MyDataGrid.Items[i].FindControl("_CheckBox_sfgs_bz");
                bool check_bz = cb.Checked;
                string prize_id = MyDataGrid.Items[i].Cells[2].Text;
                sql = "select sfgs_bz from pjpyqkb where prize_id='" + SqlEscape(prize_id) + "';";
                ds = userInfo.SCICDB.ExeSqlForDataSet(sql, "pjpyqkb");

                // Rows[0] is read without a row-count check, so every prize id in the grid must
                // exist in pjpyqkb. The update runs only when the stored flag's text differs from
                // the checkbox's "True" or "False".
                if (ds.Tables["pjpyqkb"].Rows[0]["sfgs_bz"].ToString() != check_bz.ToString())
                {
                    // sfgs_bz is set to 1 or 0 to match the checkbox; no other column changes.
                    if (check_bz)
                    {
                        sql = " update pjpyqkb set sfgs_bz = 1  where prize_id='" + SqlEscape(prize_id) + "';";
                    }
                    else
                    {
                        sql = " update pjpyqkb set sfgs_bz = 0 where prize_id='" + SqlEscape(prize_id) + "';";
                    }
                    UserInfo.SCICDB.ExeSql(sql);
                }

            }

            return "<script>alert(\"更新公示状态操作完成！\");</script>";
        }

        private void InitInfo(string enterpriseIDStr, string personIDStr, string prize_id)
        {
            //初始enterpriseName变量
            EnterpriseID = enterpriseIDStr;
            // EnterpriseID is set first because the name lookup below and GetHasEditRight both use
            // it.
            Prize_ID = prize_id;
            string sql = "select enterp_nam from qyjbqkb where Enterprise_ID = '" + SqlEscape(EnterpriseID) + "'";
            EnterpName = UserInfo.SCICDB.ExeSqlForString(sql);
            //person
            PersonID = personIDStr;
            sql = "select name from ryjbqkb where Person_ID = '" + SqlEscape(PersonID) + "'";
            // The person's name comes from ryjbqkb by PersonID.
            PersonName = UserInfo.SCICDB.ExeSqlForString(sql);

            // Runs last, once EnterpriseID is known.
            GetHasEditRight();
        }

        /// <summary>
        /// 功能:用于加载各个主控件的值（有绑定字段的控件）
        /// </summary>
        /// <param name="parentControl">要加载的控件</param>
        public void LoadChildControlValues(System.Web.UI.Control parentControl)
        {
            // Reads the award row for Prize_ID and hands the DataSet to SparkFunction2 to fill the
            // bound controls; an empty Prize_ID finds no row.
            string sql = "select * from pjpyqkb where prize_id = '" + SqlEscape(Prize_ID) + "'";
            DataSet pjpyData = UserInfo.SCICDB.ExeSqlForDataSet(sql, "pjpyqkb");
            SparkFunction2.LoadChildControlValuesFromDS(parentControl, pjpyData);
        }

        /// <summary>
        /// 功能:加载下拉框控件
        /// </summary>
        /// <param name="argDropDownList"></param>
        public void LoadDropDownListItems(DropDownList argDropDownList)
        {
            string query = string.Empty;
            // Only DROPDOWNLIST_CRED_DEPT, in any case, gets a query; other IDs pass an empty
            // query.
            switch (argDropDownList.ID.ToUpper())
            {
                case "DROPDOWNLIST_CRED_DEPT":
                    query = "select eval_nam from d_EvalDept";
                    break;
            }
            SparkFunction2.LoadDropDownListItems(query, argDropDownList, UserInfo.SCICDB);
        }

        /// <summary>
        /// 功能:实现修改或保存的功能
        /// </summary>
        /// <param name="parentControl">要保存的控件</param>
        public string SaveChildControlValues(System.Web.UI.Control parentControl)
        {
            string sql;
            string temp;
            // A new id is computed on every call, but only the insert branch uses it.
            string prize_id = GetPrizeId();
            DataRow dr;
            DataSet pjpyqkData = new DataSet();

            // A non-empty message from CheckNull is returned at once and nothing is saved.
            temp = SparkFunction2.CheckNull(parentControl);
            if (!temp.Equals(string.Empty))
            {
                return temp;
            }

            // An empty Prize_ID means a new record; any other value, including null, takes the
            // edit branch.
            if (Prize_ID == "")
            {
                //新增
                //pjpyqkb表
                sql = "select * from pjpyqkb where 1 = 2";
                // The 1 = 2 select returns the pjpyqkb columns with no rows, giving a schema for
                // NewRow.
                pjpyqkData = UserInfo.SCICDB.ExeSqlForDataSet(sql, "Table");
                dr = pjpyqkData.Tables["Table"].NewRow();
                SparkFunction2.SaveChildControlValuesToDR(parentControl, dr);
                dr["prize_id"] = prize_id;
                pjpyqkData.Tables[0].Rows.Add(dr);
                // Rows[0] is the row just added, since the select returned none; a new award
                // starts with issue_bz and sfgs_bz at 0.
                pjpyqkData.Tables[0].Rows[0]["issue_bz"] = 0;
                pjpyqkData.Tables[0].Rows[0]["sfgs_bz"] = 0;
                // Update writes the added row back through the same select text and table name.
                UserInfo.SCICDB.Update(sql, "Table", pjpyqkData);

                //prize_person表
                sql = "select * from prize_person where 1 = 2";
                // A second empty select supplies the prize_person schema for the link row that
                // pairs the new prize_id with PersonID.
                pjpyqkData = UserInfo.SCICDB.ExeSqlForDataSet(sql, "Table");
                dr = pjpyqkData.Tables["Table"].NewRow();
                dr["prize_id"] = prize_id;
                dr["Person_ID"] = PersonID;

                pjpyqkData.Tables[0].Rows.Add(dr);
                UserInfo.SCICDB.Update(sql, "Table", pjpyqkData);

                return "<script>alert(\"保存成功!\");</script>";

            }
            else
            {
                //修改
                sql = "select * from pjpyqkb where prize_id = '" + SqlEscape(Prize_ID) + "' ";
                pjpyqkData = UserInfo.SCICDB.ExeSqlForDataSet(sql, "Table");
                // Rows[0] requires an existing row for Prize_ID; the controls overwrite its fields
                // and Update writes the changes back.
                dr = pjpyqkData.Tables["Table"].Rows[0];
                SparkFunction2.SaveChildControlValuesToDR(parentControl, dr);
                UserInfo.SCICDB.Update(sql, "Table", pjpyqkData);
                return "<script>alert(\"保存成功!\");</script>";
            }
        }

        /// <summary>
        /// Sets HasVerifyRight for the current EnterpriseID: admins get it only when their role's
        /// right_verify for the enterprise's qyFl and QyType reads exactly "True", and every other
        /// login type gets false.
        /// </summary>
        public void SetDataGridItemAttribute()
        {
            //如果是企业用户登录，系统默认为其没有审核该项目的权限。
            if ((UserInfo.LoginType == "管理用户"))
            {
                //如果是管理人员登录，判断该用户对此项目是否有审核的权限。
                string sql_zz = "select qyFl from qyjbqkb where enterprise_ID = '" + SqlEscape(EnterpriseID) + "'";
                string qyfl_zz = UserInfo.SCICDB.ExeSqlForString(sql_zz);
                sql_zz = "select QyType from qyjbqkb where enterprise_ID = '" + SqlEscape(EnterpriseID) + "'";
                string qytype_zz = UserInfo.SCICDB.ExeSqlForString(sql_zz);
                sql_zz = "select right_verify from QyRy_RoleRights where RoleId in (select RoleId from UserRoles where loginID = '" + SqlEscape(UserInfo.LoginID) + "') and qyFl ='" + SqlEscape(qyfl_zz) + "' and qyType = '" + SqlEscape(qytype_zz) + "'";

                string hasVerifyRight_vp = UserInfo.WebPlatDB.ExeSqlForString(sql_zz);
                if (hasVerifyRight_vp == "True") HasVerifyRight = true; else HasVerifyRight = false;
            }
            else
            {
                HasVerifyRight = false;
            }
        }

        // 函数功能：根据DataGrid中单元格中的数据更新项目的审核状态
        public string VerifyItmStatusByGridCells(SkySword.Web.UI.PowerDataGrid MyDataGrid)
        {
            string sql = string.Empty;
            DataSet ds = new DataSet();

            int itmCount = MyDataGrid.Items.Count;
            if (itmCount <= 0)
            {
                return string.Empty;
            }

            for (int i = 0; i < itmCount; i++)
            {
                // Rows must hold _CheckBox_pjpy_bz; prize_id comes from cell 2, and Rows[0]
                // requires a pjpyqkb row for it.
                CheckBox cb = (CheckBox)MyDataGrid.Items[i].FindControl("_CheckBox_pjpy_bz");
                bool check_bz = cb.Checked;
                string prize_id = MyDataGrid.Items[i].Cells[2].Text;
                sql = "select issue_bz from pjpyqkb where prize_id='" + SqlEscape(prize_id) + "';";
                ds = userInfo.SCICDB.ExeSqlForDataSet(sql, "pjpyqkb");

                if (ds.Tables["pjpyqkb"].Rows[0]["issue_bz"].ToString() != check_bz.ToString())
                {


                    if (check_bz)
                    {
                        // Checking stores the user's LoginName and the current time, written as
                        // text in the current culture's date format.
                        sql = " update pjpyqkb set issue_bz = 1,check_man = '" + SqlEscape(UserInfo.LoginName) + "',check_date = '" + DateTime.Now + "' where prize_id='" + SqlEscape(prize_id) + "';";
                    }
                    else
                    {
                        // Unchecking also resets sfgs_bz, so an award that loses verification
                        // loses its sfgs_bz flag too.
                        sql = " update pjpyqkb set issue_bz = 0,sfgs_bz= 0 ,check_man = NULL,check_date = NULL where prize_id='" + SqlEscape(prize_id) + "';";
                    }
                    UserInfo.SCICDB.ExeSql(sql);
                }

            }

            return "<script>alert(\"更新审核状态操作完成！\");</script>";
        }

        #region Properties



        /// <summary>
        /// 企业的名字
        /// </summary>
        public string EnterpName
        {
            get
            {
                return m_enterpName;
            }
            set
            {
                m_enterpName = value;
            }
        }

        /// <summary>
        /// 企业的编号
        /// </summary>
        public string EnterpriseID
        {
            get
            {
                return m_enterpriseID;
            }
            set
            {
                m_enterpriseID = value;
            }
        }

        /// <summary>
        ///当前用户是否有编辑奖励信息的权限
        /// </summary>
        public bool HasEditRight
        {
            // Computed once by InitInfo during construction; it is not recomputed when
            // EnterpriseID changes later.
            get { return m_hasEditRight; }
            set { m_hasEditRight = value; }
        }

        /// <summary>
        ///当前用户是否有审核人员资料的权限
        /// </summary>
        public bool HasVerifyRight
        {
            get { return this.m_hasVerifyRight; }
            set { this.m_hasVerifyRight = value; }
        }

        /// <summary>
        /// 从QueryString传递进来的表示用户操作类型的变量值：Admin(编辑)或View(浏览)
        /// </summary>
        public string OperateType
        {
            get
            {
                return m_operateType;
            }
            set
            {
                m_operateType = value;
            }
        }

        /// <summary>
        /// 人员的编号
        /// </summary>
        public string PersonID
        {
            get { return m_personID; }
            set { m_personID = value; }
        }

        /// <summary>
        /// 人员的姓名
        /// </summary>
        public string PersonName
        {
            get { return m_personName; }
            set { m_personName = value; }
        }

        /// <summary>
        /// 奖励编号
        /// </summary>
        public string Prize_ID
        {
            get { return m_prize_Id; }
            // An empty value selects insert mode in SaveChildControlValues; otherwise it names the
            // row to load or edit.
            set { m_prize_Id = value; }
        }

        /// <summary>
        /// 人员类型
        /// </summary>
        public string RyType
        {
            get { return m_rylx; }
            set { m_rylx = value; }
        }

        /// <summary>
        /// 登陆用户的信息
        /// </summary>
        public QyAndRyUser UserInfo
        {
            get
            {
                return userInfo;
            }
            set
            {
                userInfo = value;
            }
        }

        #endregion

    }
}
