/*
 * Backs a page that lists, edits and deletes one person's administrative-penalty records in
 * xzcfqkb. The constructor opens both databases of a QyAndRyUser, then loads the enterprise and
 * person names and the edit right, and every later method reuses that open user and the stored
 * IDs. The grid handlers read each row's penalty_id from cell 2 and write sfgs_bz or issue_bz back
 * only when the checkbox differs from the stored value. Saving either inserts a new xzcfqkb row
 * plus its penalty_person link, or overwrites the row named by Penalty_ID.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;

using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using SkySword.Web.UI;

using MQCN.Web.Help;
namespace EntPerson.QyAndRy.BLL
{
	/// <summary>
	///  人员行政处罚详细信息c#后台类。
	/// </summary>
	public class Ryxzcf_DetailBLL
	{
        /// <summary>
        /// RyType is set first, and the user is built from the login name and the literal "ADMIN"
        /// before any query runs.
        /// </summary>
        public Ryxzcf_DetailBLL(string loginNameStr,string enterpriseIDStr,string personIDStr,string penalty_id,string ryType)
        {
            RyType = ryType;

            UserInfo = new QyAndRyUser(loginNameStr,"ADMIN");
            // InitInfo queries SCICDB, and through GetHasEditRight also WebPlatDB, so both
            // connections must be open before it is called.
            UserInfo.SCICDB.Open();
            UserInfo.WebPlatDB.Open();
            this.InitInfo(enterpriseIDStr,personIDStr,penalty_id);
        }
        #region 成员变量
        private QyAndRyUser userInfo;
        public QyAndRyUser UserInfo //用户基本信息类的实例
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

        private string m_rylx;//人员类型  
        public string RyType//人员类型
        {
            get
            {
                return m_rylx;
            }
            set
            {
                m_rylx = value;
            }
        }
        private string m_enterpriseID;
        public string EnterpriseID   //本企业的ID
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

        private string m_enterpName;
        public string EnterpName   //本企业名字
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

        private string m_operateType;
        public string OperateType  //对本页面的操作类型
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

        private string m_personID;
        public string PersonID   //人员ID
        {
            get
            {
                return m_personID;
            }
            set
            {
                m_personID = value;
            }
        }
        
        private string m_personName;
        public string PersonName   //人员名字
        {
            get
            {
                return m_personName;
            }
            set
            {
                m_personName = value;
            }
        }

        private string m_penalty_Id;
        public string Penalty_ID   //处罚编号
        {
            get
            {
                return m_penalty_Id;
            }
            set
            {
                m_penalty_Id = value;
            }
        }

        /// <summary>
        /// Set only by GetHasEditRight during construction; it stays false for any login type other
        /// than 管理用户.
        /// </summary>
        private bool m_hasEditRight;
        public bool HasEditRight  //对本页面是否有编辑权限
        {
            get
            {
                return m_hasEditRight;
            }
            set
            {
                m_hasEditRight = value;
            }
        }

        /// <summary>
        /// The constructor never sets this, so it keeps the default false until
        /// SetDataGridItemAttribute runs.
        /// </summary>
        private bool m_hasVerifyRight;
        public bool HasVerifyRight  //对本页面是否有审核权限
        {
            get
            {
                return m_hasVerifyRight;
            }
            set
            {
                m_hasVerifyRight = value;
            }
        }
        #endregion

        #region Public子过程

        /// <summary>
        /// Syncs xzcfqkb.sfgs_bz with each row's _CheckBox_sfgs_bz and returns a script that shows
        /// an alert.
        /// </summary>
        public string GsItmStatusByGridCells(PowerDataGrid MyDataGrid)
        {
            string SQL = string.Empty;
            DataSet DS = new DataSet();
            //DataGrid的行数
            int ChildItemsCount = MyDataGrid.Items.Count;
            // An empty grid touches nothing and returns an empty string instead of the alert
            // script.
            if (ChildItemsCount <= 0) return string.Empty;
            for (int i = 0; i < ChildItemsCount; i++)
            {
                CheckBox NewCheckBox = (CheckBox)MyDataGrid.Items[i].FindControl("_CheckBox_sfgs_bz");
                //如果公示状态与数据库中一致，则不进行操作
                bool b_tempgs = NewCheckBox.Checked;
                // Cell 2 must hold the penalty_id, so this index has to match the grid's column
                // layout.
                string xzcf_bh = MyDataGrid.Items[i].Cells[2].Text;
                SQL = "select sfgs_bz from xzcfqkb where penalty_id='" + SqlText(xzcf_bh) + "';";
                DS = userInfo.SCICDB.ExeSqlForDataSet(SQL, "xzcfqkb");
                // A row for this penalty_id must exist, since Rows[0] is read directly. The stored
                // value and bool.ToString() are compared as text, so an update runs only when they
                // differ: if the column reads back "True" and the box is checked, nothing is
                // written; if it reads "False" and the box is checked, 1 is written.
                if (DS.Tables["xzcfqkb"].Rows[0]["sfgs_bz"].ToString() != b_tempgs.ToString())
                {
                    if (b_tempgs)
                        SQL = " update xzcfqkb set sfgs_bz = 1  where penalty_id='" + SqlText(xzcf_bh) + "';";
                    else
                        SQL = " update xzcfqkb set sfgs_bz = 0 where penalty_id='" + SqlText(xzcf_bh) + "';";
                    UserInfo.SCICDB.ExeSql(SQL);
                }
            }

            return "<script>alert(\"更新公示状态操作完成！\");</script>";
        }

        /// <summary>
        /// Same row-by-row sync as GsItmStatusByGridCells, but for issue_bz from _CheckBox_xzcf_bz.
        /// </summary>
        public string VerifyItmStatusByGridCells(PowerDataGrid MyDataGrid)
        {
            string SQL = string.Empty;
            DataSet DS = new DataSet();
            //DataGrid的行数
            int ChildItemsCount = MyDataGrid.Items.Count;
            if (ChildItemsCount <= 0) return string.Empty;
            for (int i = 0; i < ChildItemsCount; i++)
            {
                CheckBox NewCheckBox = (CheckBox)MyDataGrid.Items[i].FindControl("_CheckBox_xzcf_bz");
                //如果是审核且已经审核，则不进行操作，如果是不要审核且已经不审核，也不进行操作
                bool b_tempsh = NewCheckBox.Checked;
                string xzcf_bh = MyDataGrid.Items[i].Cells[2].Text;
                SQL = "select issue_bz from xzcfqkb where penalty_id='" + SqlText(xzcf_bh) + "';";
                DS = userInfo.SCICDB.ExeSqlForDataSet(SQL, "xzcfqkb");
                if (DS.Tables["xzcfqkb"].Rows[0]["issue_bz"].ToString() != b_tempsh.ToString())
                {
                    // Checking records the login name and DateTime.Now, formatted for the current
                    // culture, as check_man and check_date. Unchecking nulls both and also resets
                    // sfgs_bz to 0, so clearing issue_bz here clears sfgs_bz with it.
                    if (b_tempsh)
                        SQL = " update xzcfqkb set issue_bz = 1,check_man = '" + SqlText(UserInfo.LoginName) + "',check_date = '" + DateTime.Now + "' where penalty_id='" + SqlText(xzcf_bh) + "';";
                    else
                        SQL = " update xzcfqkb set issue_bz = 0,sfgs_bz = 0,check_man = NULL,check_date = NULL where penalty_id='" + SqlText(xzcf_bh) + "';";
                    UserInfo.SCICDB.ExeSql(SQL);
                }
            }

            return "<script>alert(\"更新审核状态操作完成！\");</script>";

        }

        /// <summary>
        /// The grid query joins xzcfqkb to penalty_person for PersonID and keeps only rows whose
        /// itm_number is empty or NULL. A penalty without a penalty_person link never appears.
        /// </summary>
        public string GetBindSql()
        {
            return "select xzcfqkb.* from xzcfqkb,penalty_person where xzcfqkb.penalty_id = penalty_person.penalty_id and (xzcfqkb.itm_number=''or xzcfqkb.itm_number is null )"
                + "and penalty_person.Person_ID = '" + SqlText(PersonID) + "'";
        }
        /// <summary>
        ///  设置DataGrid的每行控件属性
        /// </summary>
        public void SetDataGridItemAttribute()
        {
            // The verify right is read from QyRy_RoleRights in WebPlatDB for any of the user's
            // roles whose qyFl and QyType match the enterprise's values in SCICDB. Unlike
            // GetHasEditRight, it matches on qyFl rather than BelongArea, and only an exact "True"
            // result grants it.
            if (UserInfo.LoginType == "管理用户")
            {
                string strSql = "select qyFl from qyjbqkb where enterprise_ID = '" + SqlText(EnterpriseID) + "'";
                string queryResult = UserInfo.SCICDB.ExeSqlForString(strSql);
                strSql = "select QyType from qyjbqkb where enterprise_ID = '" + SqlText(EnterpriseID) + "'";
                string QyType = UserInfo.SCICDB.ExeSqlForString(strSql);
                // queryResult is reused: it holds qyFl as a filter here and receives the
                // right_verify value on the next line.
                strSql = "select right_verify from QyRy_RoleRights where RoleId in (select RoleId from UserRoles where loginID = '" + SqlText(UserInfo.LoginID) + "') and qyFl ='" + SqlText(queryResult) + "' and qyType = '" + SqlText(QyType) + "'";
                queryResult = UserInfo.WebPlatDB.ExeSqlForString(strSql);
                if (queryResult == "True")
                    HasVerifyRight = true;
                else
                    HasVerifyRight = false;
            }
            else
                HasVerifyRight = false;
        }
        /// <summary>
        ///  载入DropDownList内容
        /// </summary>
        /// <param name="argDropDownList"></param>
        public void LoadDropDownListItems(DropDownList argDropDownList)
        {
            string strSql = string.Empty;
            // The list's ID picks the lookup query and is upper-cased first, so its casing does
            // not matter. Any other ID leaves strSql empty, and that empty string is still passed
            // on.
            switch(argDropDownList.ID.ToUpper())
            {
                case "NONULLDROPDOWNLIST_WFZL":    //违法种类
                    strSql = "select wfzl from d_wfzl";
                    break;
                case "DROPDOWNLIST_CFBM":    //处罚部门
                    strSql = "select eval_nam from d_EvalDept";
                    break;
            }
            SparkFunction2.LoadDropDownListItems(strSql,argDropDownList,UserInfo.SCICDB);
        }
         /// <summary>
        /// 得到应该要插入的下一个处罚编号
        /// </summary>
        /// <returns>Penalty_id</returns>
        private string GetPenaltyId()
        {
            // The next id is MAX(penalty_id) + 1 as an int: a max of "41" gives "42", and an empty
            // or NULL result gives "1". Any other max must parse as an int, or int.Parse throws.
            string strSql = "select Max(penalty_id) as MaxPenaltyID from xzcfqkb";
            string maxPenaltyId = SparkFunction2.CheckNullToEmpty(UserInfo.SCICDB.ExeSqlForString(strSql));
            if (maxPenaltyId == "")
                return "1";
            else
                return Convert.ToString(int.Parse(maxPenaltyId) + 1);
        }
        /// <summary>
        /// 载入有关本页面的控件的显示值
        /// </summary>
        /// <param name="parentControl"></param>
        public void LoadChildControlValues(Control parentControl)
        {
            // Fills the controls from the xzcfqkb row for Penalty_ID, loaded into a table named
            // "pjpyqkb". With an empty Penalty_ID no row matches.
            string strSql = "select * from xzcfqkb where penalty_id = '" + SqlText(Penalty_ID) + "'";
            DataSet DS =  UserInfo.SCICDB.ExeSqlForDataSet(strSql,"pjpyqkb");
            SparkFunction2.LoadChildControlValuesFromDS(parentControl, DS);
        }
        /// <summary>
        ///  删除行政处罚记录
        /// </summary>
        /// <param name="e"></param>
        /// <param name="i">字段的序列值</param>

        public void DeleteClick(DataGridCommandEventArgs e,int i)
        {
            // Deletes the penalty row and its penalty_person links in one batch of two statements,
            // keyed by the text of cell i of the clicked row.
            string SQL = " delete from xzcfqkb where penalty_id ='"
                + SqlText(e.Item.Cells[i].Text) + "';"
                + "delete from penalty_person where penalty_id = '"
                + SqlText(e.Item.Cells[i].Text) + "' ";
            UserInfo.SCICDB.ExeSql(SQL);
        }
        #endregion

        #region Private子过程
        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlText(string value)
        {
            // Doubles each single quote so the value stays inside a quoted SQL literal; for
            // example, a'b becomes a''b. A null input is returned as null, which string
            // concatenation turns into an empty literal.
            if (value == null)
                return null;
            return value.Replace("'", "''");
        }

        /// <summary>
        /// 得到本页面的编辑权限
        /// </summary>
        private void GetHasEditRight()
        {
            // The right starts false and becomes true if either right_verify or right_edit reads
            // exactly "True". Both are read for the user's roles that match the enterprise's
            // BelongArea and QyType.
            HasEditRight = false;
            if (UserInfo.LoginType == "管理用户")
            {
                string strSql = "select BelongArea from qyjbqkb where Enterprise_ID = '" + SqlText(EnterpriseID) + "'";
                string BelongArea = UserInfo.SCICDB.ExeSqlForString(strSql);
                strSql = "select QyType from qyjbqkb where Enterprise_ID = '" + SqlText(EnterpriseID) + "'";
                string QyType = UserInfo.SCICDB.ExeSqlForString(strSql);
                strSql = "select right_verify from QyRy_RoleRights where RoleId in (select RoleId from UserRoles where loginID = '" + SqlText(UserInfo.LoginID) + "') and BelongArea ='" + SqlText(BelongArea) + "' and qyType = '" + SqlText(QyType) + "'";
                string queryResult = UserInfo.WebPlatDB.ExeSqlForString(strSql);
                strSql = "select right_edit from QyRy_RoleRights where RoleId in (select RoleId from UserRoles where loginID = '" + SqlText(UserInfo.LoginID) + "') and BelongArea ='" + SqlText(BelongArea) + "' and qyType = '" + SqlText(QyType) + "'";
                string queryResult2 = UserInfo.WebPlatDB.ExeSqlForString(strSql);
                //determine right
                if (queryResult == "True" || queryResult2 == "True")
                    HasEditRight = true;
            }
        }
 
        /// <summary>
        /// 保存子窗口控件的值到数据库
        /// </summary>
        /// <param name="parentControl"></param>
        /// <returns>保存返回值</returns>
        public string SaveChildControlValues(Control parentControl)
        {
            // If CheckNull returns a non-empty message, that message is returned unchanged and
            // nothing is saved. Otherwise an empty Penalty_ID means insert, and any other value
            // means edit the existing row.
            string strSql;
            DataSet DS = new DataSet();
            DataRow DR;
             //验证是否都输入了名称,没有输入则不保存，给出提示
            string CheckResult = string.Empty;
            string newpenalty_id = GetPenaltyId();
            CheckResult = SparkFunction2.CheckNull(parentControl);
            if (!CheckResult.Equals(string.Empty)) return CheckResult;
            if (Penalty_ID=="")//增加操作
            {
                 // The 1 = 2 filter returns no rows but still yields a table with xzcfqkb's
                 // schema, so NewRow has every column and Update can insert it.
                 strSql = "select * from xzcfqkb where 1 = 2";
                 DS = UserInfo.SCICDB.ExeSqlForDataSet(strSql, "Table");
                 DR =DS.Tables["Table"].NewRow();
                 SparkFunction2.SaveChildControlValuesToDR(parentControl,DR);
                 DR["penalty_id"] = newpenalty_id;
                 DS.Tables[0].Rows.Add(DR);
                 // Both flags are set after SaveChildControlValuesToDR, so a new penalty starts
                 // with issue_bz and sfgs_bz at 0 whatever the controls held.
                 DS.Tables[0].Rows[0]["issue_bz"] = 0;
                 DS.Tables[0].Rows[0]["sfgs_bz"] = 0;
                 UserInfo.SCICDB.Update(strSql, "Table", DS);
                 // A second empty-schema table adds the penalty_person row linking the new
                 // penalty_id to PersonID. GetBindSql finds penalties only through this link.
                 strSql = "select * from penalty_person where 1 = 2";
                 DS = UserInfo.SCICDB.ExeSqlForDataSet(strSql,"Table");
                 DR = DS.Tables["Table"].NewRow();
                 DR["penalty_id"] = newpenalty_id;
                 DR["Person_ID"] = PersonID;
                 DS.Tables[0].Rows.Add(DR);
                 UserInfo.SCICDB.Update(strSql,"Table",DS);
                 return "<script>alert(\"保存成功!\");</script>";
            }
            else //编辑操作
            {
                strSql = "select * from xzcfqkb where penalty_id = '" + SqlText(Penalty_ID) + "' ";
                DS = UserInfo.SCICDB.ExeSqlForDataSet(strSql, "Table");
                // Rows[0] requires the penalty to exist. Editing overwrites that row in place and
                // leaves penalty_person untouched.
                DR = DS.Tables["Table"].Rows[0];
                SparkFunction2.SaveChildControlValuesToDR(parentControl, DR);
                UserInfo.SCICDB.Update(strSql, "Table", DS);
                return "<script>alert(\"保存成功!\");</script>";
            }
        }
        /// <summary>
        /// 初始化企业、人员及处罚信息
        /// </summary>
        /// <param name="enterpriseIDStr"></param>
        /// <param name="personIDStr"></param>
        /// <param name="penalty_id"></param>
        private void InitInfo(string enterpriseIDStr,string personIDStr,string penalty_id)
        {
            // EnterpriseID must be set before GetHasEditRight runs, because its queries filter on
            // it.
            EnterpriseID = enterpriseIDStr;
            Penalty_ID = penalty_id;
            string strSql = "select enterp_nam from qyjbqkb where Enterprise_ID = '" + SqlText(EnterpriseID) + "'";
            EnterpName = UserInfo.SCICDB.ExeSqlForString(strSql);

            PersonID = personIDStr;
            strSql = "select name from ryjbqkb where Person_ID = '" + SqlText(PersonID) + "'";
            PersonName = UserInfo.SCICDB.ExeSqlForString(strSql);
          
            GetHasEditRight();
        }
     
        /// <summary>
        /// 获取用户对本页面的操作类型
        /// </summary>
        private void GetOperateType()
        {
            OperateType = "ADMIN";
        }
        #endregion
    }
}
