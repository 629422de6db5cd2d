/*
 * Loads, checks and saves one construction-safety accident record of a project in table aqsgqkb.
 * The constructor opens the database connection held in m_scic, reads the project name and picks
 * add or edit mode from the accident ID. The page then fills its controls with
 * LoadDropDownListItems and LoadChildControlValues, saves with PostData, and must call Dispose to
 * close the connection. In add mode PostData also writes two rows to aqaccident_enterp and two to
 * aqaccident_person, taken from the project's company and person columns in cxxmjbqkb. In edit
 * mode it rewrites only the existing aqsgqkb row.
 */
using System;
using System.Configuration;
using System.Data;
using System.Web.UI;
using MQCN.Web.Help;

namespace EntPerson.Cxxm.BLL {
    /// <summary>
    /// 施工安全事故详细信息（编辑状态）逻辑层
    /// </summary>
    public class Aqsg_DetailEditBLL {
        #region 字段
        /// <summary>
        /// 安全事故编号
        /// </summary>
        private string m_accident_ID;

        /// <summary>
        /// 数据库连接字符串
        /// </summary>
        private string m_connectionString;

        /// <summary>
        /// 工程名称
        /// </summary>
        private string m_gcmc;

        /// <summary>
        /// 是否编辑状态
        /// </summary>
        private bool m_isEditState;

        /// <summary>
        /// 编码
        /// </summary>
        private string m_itm_Number;

        /// <summary>
        /// 登录类型
        /// </summary>
        private string m_loginType;

        /// <summary>
        /// 建设局数据库
        /// </summary>
        private DBOperator m_scic;

        /// <summary>
        /// 建设项目公共类对象
        /// </summary>
        private CxxmUser objCxxmUser;
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="argLoginName">包含登录各项信息的类对象</param>
        /// <param name="argItm_Number">项目编码</param>
        /// <param name="argAccident_ID">事故编号</param>
        public Aqsg_DetailEditBLL(object argLoginName, string argItm_Number, string argAccident_ID) {
            // Starts in add mode. The check at the end of the constructor switches to edit mode
            // when an accident ID is given.
            m_isEditState = false;
            this.objCxxmUser = new CxxmUser(argLoginName);
            this.m_loginType = this.objCxxmUser.LoginType;
            // The connection string comes from the AppSettings key ConnSCIC and passes through
            // DecodeConnectionString before use.
            this.m_connectionString = SparkFunction2.DecodeConnectionString(ConfigurationSettings
                .AppSettings["ConnSCIC"]);
            this.m_scic = DBOperatorFactory.GetDBOperator(this.m_connectionString);
            // The connection is opened here and stays open until Dispose, so every other method
            // expects an open connection.
            this.m_scic.Open();
            this.m_itm_Number = argItm_Number;
            this.m_accident_ID = argAccident_ID;
            // SqlText.Escape doubles single quotes, so a quote inside the project code stays
            // within the string literal.
            string zSql = "SELECT gcmc FROM cxxmjbqkb WHERE itm_number = '" + SqlText.Escape(this.m_itm_Number) + "'";
            this.m_gcmc = this.m_scic.ExeSqlForString(zSql);
            // Only "" counts as add mode. A null ID is not equal to "", so a null accident ID also
            // selects edit mode.
            if (this.m_accident_ID != "")
                this.m_isEditState = true;
        }
        #endregion

        #region 释放资源方法
        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose() {
            // The class does not implement IDisposable, so a using block cannot call this. The
            // caller must call Dispose itself to close the connection.
            this.m_scic.Close();
            this.objCxxmUser.Dispose();
        }
        #endregion

        #region 取得安全事故编号
        /// <summary>
        /// 取得安全事故编号
        /// </summary>
        /// <returns>安全事故编号</returns>
        private string GetAccident_ID() {
            long zAccident_ID;
            // The new ID is the current maximum plus one. For example, a stored maximum of 41
            // gives "42".
            string zSql = "SELECT MAX(accident_id) FROM aqsgqkb";
            string zMaxValue = this.m_scic.ExeSqlForString(zSql);
            // An empty result means the table has no rows, so numbering starts at 1. A maximum
            // that is not numeric makes Convert.ToInt64 throw.
            if (zMaxValue == "")
                zAccident_ID = 1;
            else
                zAccident_ID = Convert.ToInt64(zMaxValue) + 1;
            return zAccident_ID.ToString();
        }
        #endregion

        #region 读取子控件值方法
        /// <summary>
        /// 读取子控件值
        /// </summary>
        /// <param name="parentControl">父级控件</param>
        public void LoadChildControlValues(Control parentControl) {
            // In add mode m_accident_ID is "", so the query looks for an empty accident_id. The
            // filled data set reaches the controls as table AqsgDetail.
            string zSql = "SELECT * FROM aqsgqkb WHERE accident_id = '" + SqlText.Escape(this.m_accident_ID) + "'";
            DataSet zDataSet = this.m_scic.ExeSqlForDataSet(zSql, "AqsgDetail");
            SparkFunction2.LoadChildControlValuesFromDS(parentControl, zDataSet);
        }
        #endregion

        #region 从数据库加载下拉控件的列表项方法
        /// <summary>
        /// 从数据库加载下拉控件的列表项
        /// </summary>
        /// <param name="parentControl">父级控件</param>
        public void LoadDropDownListItems(Control parentControl) {
            SparkFunction2.LoadDropDownListItems(parentControl, this.m_scic);
        }

        #endregion

        #region 提交数据方法
        /// <summary>
        /// 提交数据
        /// </summary>
        /// <param name="parentControl">父级控件</param>
        /// <returns>提交结果</returns>
        public string PostData(Control parentControl) {
            // A non-empty result is returned to the caller as it is, and nothing is written.
            string zCheckResult = SparkFunction2.CheckNull(parentControl);
            if (zCheckResult != string.Empty)
                return zCheckResult;
            string zSql;
            DataSet zDataSet;
            if (!this.m_isEditState) {
                // The condition 1 = 2 returns no rows but does return the column schema, so NewRow
                // has every column of aqsgqkb. The same SQL text is passed to Update later.
                zSql = "SELECT * FROM aqsgqkb WHERE 1 = 2";
                zDataSet = this.m_scic.ExeSqlForDataSet(zSql, "Table");
                DataRow zDataRow = zDataSet.Tables["Table"].NewRow();
                // Control values are copied first. The key and flag columns set next overwrite
                // anything the controls put there.
                SparkFunction2.SaveChildControlValuesToDR(parentControl, zDataRow);
                string zAccident_ID = this.GetAccident_ID();
                zDataRow["itm_number"] = this.m_itm_Number;
                zDataRow["accident_id"] = zAccident_ID;
                // New records start with both flags at 0. Aqsg_ListEditBLL.PostVerifyResult is
                // where issue_bz and sfgs_bz get set to other values.
                zDataRow["issue_bz"] = 0;
                zDataRow["sfgs_bz"] = 0;
                zDataSet.Tables["Table"].Rows.Add(zDataRow);

                // Reads the project's construction company (sgdwid), project manager (xmjlid),
                // supervising company (jldwid) and supervising engineer (jlgcsid). Rows[0] below
                // throws if the project code matches no row.
                string zCxxmSql = "SELECT sgdwid, xmjlid, jldwid, jlgcsid FROM cxxmjbqkb WHERE itm_number = '"
                    + SqlText.Escape(this.m_itm_Number) + "'";
                DataSet zEnterpPersonDataSet = this.m_scic.ExeSqlForDataSet(zCxxmSql, "Cxxm");

                string zEnterpSql = "SELECT * FROM aqaccident_enterp WHERE 1 = 2";
                DataSet zEnterpDataSet = this.m_scic.ExeSqlForDataSet(zEnterpSql, "Table");
                // This adds two enterprise links for the accident, the construction company first
                // and then the supervising company.
                zDataRow = zEnterpDataSet.Tables["Table"].NewRow();
                zDataRow["accident_id"] = zAccident_ID;
                zDataRow["Enterprise_ID"] = zEnterpPersonDataSet.Tables["Cxxm"].Rows[0]["sgdwid"].ToString();
                zEnterpDataSet.Tables["Table"].Rows.Add(zDataRow);
                zDataRow = zEnterpDataSet.Tables["Table"].NewRow();
                zDataRow["accident_id"] = zAccident_ID;
                zDataRow["Enterprise_ID"] = zEnterpPersonDataSet.Tables["Cxxm"].Rows[0]["jldwid"].ToString();
                zEnterpDataSet.Tables["Table"].Rows.Add(zDataRow);

                string zPersonSql = "SELECT * FROM aqaccident_person WHERE 1 = 2";
                DataSet zPersonDataSet = this.m_scic.ExeSqlForDataSet(zPersonSql, "Table");
                // This adds two person links for the accident, the project manager and then the
                // supervising engineer.
                zDataRow = zPersonDataSet.Tables["Table"].NewRow();
                zDataRow["accident_id"] = zAccident_ID;
                zDataRow["Person_ID"] = zEnterpPersonDataSet.Tables["Cxxm"].Rows[0]["xmjlid"].ToString();
                zPersonDataSet.Tables["Table"].Rows.Add(zDataRow);
                zDataRow = zPersonDataSet.Tables["Table"].NewRow();
                zDataRow["accident_id"] = zAccident_ID;
                zDataRow["Person_ID"] = zEnterpPersonDataSet.Tables["Cxxm"].Rows[0]["jlgcsid"].ToString();
                zPersonDataSet.Tables["Table"].Rows.Add(zDataRow);

                // The three writes run as separate calls in this order: accident, then
                // enterprises, then persons. No transaction is shown, so if a later call fails the
                // earlier rows stay written.
                this.m_scic.Update(zSql, "Table", zDataSet);
                this.m_scic.Update(zEnterpSql, "Table", zEnterpDataSet);
                this.m_scic.Update(zPersonSql, "Table", zPersonDataSet);
            } else {
                zSql = "SELECT * FROM aqsgqkb WHERE accident_id = '" + SqlText.Escape(this.m_accident_ID) + "'";
                zDataSet = this.m_scic.ExeSqlForDataSet(zSql, "Table");
                // Rows[0] expects the record to still exist. If another user deleted it, this
                // throws.
                SparkFunction2.SaveChildControlValuesToDR(parentControl, zDataSet.Tables["Table"].Rows[0]);
                this.m_scic.Update(zSql, "Table", zDataSet);
            }
            // The caller gets either CheckNull's message or this alert script through the same
            // return value.
            return "<script>alert(\"保存成功！\");</script>";
        }
        #endregion

        #region 属性
        /// <summary>
        /// 安全事故编号
        /// </summary>
        public string Accident_ID {
            get { return this.m_accident_ID; }
            // Setting Accident_ID does not change IsEditState. The mode stays as the constructor
            // set it unless IsEditState is set as well.
            set { this.m_accident_ID = value; }
        }

        /// <summary>
        /// 数据库连接字符串
        /// </summary>
        public string ConnectionString {
            get { return this.m_connectionString; }
            set { this.m_connectionString = value; }
        }

        /// <summary>
        /// 工程名称
        /// </summary>
        public string Gcmc {
            get { return this.m_gcmc; }
            set { this.m_gcmc = value; }
        }

        /// <summary>
        /// 是否编辑状态
        /// </summary>
        public bool IsEditState {
            get { return this.m_isEditState; }
            set { this.m_isEditState = value; }
        }

        /// <summary>
        /// 编码
        /// </summary>
        public string Itm_Number {
            get { return this.m_itm_Number; }
            set { this.m_itm_Number = value; }
        }

        /// <summary>
        /// 登录类型
        /// </summary>
        public string LoginType {
            get { return this.m_loginType; }
            set { this.m_loginType = value; }
        }
        #endregion
    }
}
