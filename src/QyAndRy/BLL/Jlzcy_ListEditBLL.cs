/*
 * Edits one project row in jlqyxmb and lists or deletes its member rows in jlzcyb, all keyed by
 * RecID. A non-empty RecID at construction selects edit mode; an empty one selects add mode. In
 * add mode, PostData inserts a project for the enterprise with issue_bz 0. In edit mode, it
 * rewrites the existing row. Dispose closes the single connection opened in the constructor.
 */
using System;
using System.Configuration;
using System.Data;
using System.Web;
using MQCN.Web.Help;
using System.Web.UI;
using System.Web.UI.WebControls;
using EntPerson.Cxxm.BLL;

namespace EntPerson.QyAndRy.BLL
{
	/// <summary>
	/// 项目情况详细BLL。
	/// </summary>
	public class Jlzcy_ListEditBLL
	{
		#region 字段
		private string m_connectionString;
		private string m_enterprise_ID;
		private bool m_isEditState;
		private string m_loginType;
		private string m_recID;
		private DBOperator m_scic;
		private EntPerson.Cxxm.BLL.CxxmUser objCxxmUser;
		#endregion

		#region 构造
		public Jlzcy_ListEditBLL(object argLoginName,string argEnterprise_ID,string argRecID)
		{
			//设置初始状态
			this.m_isEditState = false;

			//取得用户信息
			this.objCxxmUser = new EntPerson.Cxxm.BLL.CxxmUser(argLoginName);
			this.m_loginType = objCxxmUser.LoginType;

			//建立数据库连接
			this.m_connectionString = SparkFunction2.DecodeConnectionString(ConfigurationSettings.AppSettings["ConnSCIC"]);
			this.m_scic = DBOperatorFactory.GetDBOperator(this.m_connectionString);
			m_scic.Open();

			//取得其他参数
			this.m_enterprise_ID = argEnterprise_ID;
			this.m_recID = argRecID;

			//使用传递过来的索引判断是否处于编辑状态
			if(this.m_recID != "")
				this.m_isEditState = true;
		}
		#endregion

		#region 方法
		public void DeleteJlzcyByInnerNo(string argInnerNo)
		{
			string sql;

			//删除项目
			sql = "DELETE FROM jlzcyb WHERE InnerNo = '" + EscapeSql(argInnerNo) + "';";
			this.m_scic.ExeSql(sql);
		}
		public void Dispose()
		{
			this.m_scic.Close();
			this.objCxxmUser.Dispose();
		}
		private static string EscapeSql(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}
		public string GetQueryString()
		{
			// Member list for the current project; in add mode RecID is empty, so the condition
			// becomes RecID = ''.
			return("SELECT * FROM jlzcyb WHERE RecID = '" + EscapeSql(this.m_recID) + "'");
		}
		public void LoadChildControlValues(Control parentControl)
		{
			//初始化数据集
			string qs = "SELECT * FROM jlqyxmb WHERE RecID = '" + EscapeSql(m_recID)+"'";
			DataSet table = this.m_scic.ExeSqlForDataSet(qs,"Table");

			//载入控件
			SparkFunction2.LoadChildControlValuesFromDS(parentControl,table);
		}
		public void LoadDropDownListItems(Control parentControl)
		{
			SparkFunction2.LoadDropDownListItems(parentControl,this.m_scic);
		}
		public string PostData(Control parentControl)
		{
			//首先检查必须输入的控件是否齐全
			string returnStr;
			returnStr = SparkFunction2.CheckNull(parentControl);
			// Validation failures return CheckNull's message unchanged, and nothing is written.
			if(returnStr != string.Empty)
				return(returnStr);

			if(this.m_isEditState == false)
			{
				///添加
				//到记录集特定的行，重新写入
				string selectStr = "SELECT * FROM jlqyxmb WHERE 1 = 2";
				DataSet ds = this.m_scic.ExeSqlForDataSet(selectStr,"Table");

				//在记录集中添加新记录
				DataRow dr = ds.Tables["Table"].NewRow();
				SparkFunction2.SaveChildControlValuesToDR(parentControl,dr);
				// Assigned after the control copy so they override any bound values. A new project
				// starts unissued, and the view query in Jlqyxm_ListEditBLL hides it until the
				// issue flag is set to 1.
				dr["Enterprise_ID"] = this.m_enterprise_ID;
				dr["issue_bz"] = 0;
				ds.Tables["Table"].Rows.Add(dr);

				//保存到数据库
				this.m_scic.Update(selectStr,"Table",ds);


				///信息/消息框
				return("<script>alert(\"保存成功！请点击编辑添加监理组其他成员！\");</script>");

			}
			else
			{
				///修改
				//确定修改的字段
				string selectStr = "SELECT * FROM jlqyxmb WHERE RecID = '" + EscapeSql(m_recID) + "'";
				DataSet ds = this.m_scic.ExeSqlForDataSet(selectStr,"Table");

				//到记录集特定的行，重新写入
				SparkFunction2.SaveChildControlValuesToDR(parentControl,ds.Tables["Table"].Rows[0]);

				//保存到数据库 
				this.m_scic.Update(selectStr,"Table",ds);

				///信息/消息框
				return("<script>alert(\"保存成功！\");</script>");
			}
		}
		#endregion

		#region 属性
		public string ConnectionString
		{
			get
			{
				return m_connectionString;
			}
			set
			{
				m_connectionString = value;
			}
		}
		public string Enterprise_ID
		{
			get
			{
				return m_enterprise_ID;
			}
			set
			{
				m_enterprise_ID = value;
			}
		}
		public bool IsEditState
		{
			get
			{
				return m_isEditState;
			}
			set
			{
				m_isEditState = value;
			}
		}
		public string LoginType
		{
			get
			{
				return m_loginType;
			}
			set
			{
				m_loginType = value;
			}
		}
		public string RecID
		{
			get
			{
				return m_recID;
			}
			set
			{
				m_recID = value;
			}
		}
		#endregion
	}
}
