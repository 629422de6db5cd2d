/*
 * Fills the city and area dropdowns from one SCIC connection that it opens itself. The constructor
 * decodes the ConnSCIC app setting, obtains a DBOperator from DBOperatorFactory and opens it, and
 * Dispose closes it. The four properties are plain holders for the page, and no method here reads
 * them.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using MQCN.Web.Help;

namespace EntPerson.QyAndRy.BLL
{
	/// <summary>
	/// 描述: 企业人员DetailBLL组件 
	/// 说明: 业务逻辑与UI隔离，一切数据编辑处理均通过该对象属性及方法提供
	/// 生成时间:2005-6-2
	/// </summary>
	public class RyDetailBLL
	{
		public RyDetailBLL()
		{
			string connSCIC = SparkFunction2.DecodeConnectionString(ConfigurationSettings.AppSettings["ConnSCIC"]);

			m_scic = DBOperatorFactory.GetDBOperator(connSCIC);
			m_scic.Open();
		}

		public void Dispose()
		{
			/* =================================================================================== *
			 *                                       主体框架代码
			 * =================================================================================== */

			m_scic.Close();
		}

		public void LoadDropDownListItems(System.Web.UI.WebControls.DropDownList argDropDownList)
		{
			string sql = string.Empty;
			switch(argDropDownList.ID.ToUpper())
			{
				case "NONULLDROPDOWNLIST_BELONGCITY":


					// The city list holds the entries whose parentnode ends in "0000".
					sql = "select NodeName from d_city where right(parentnode,4)='0000'";

					break;

				case "NONULLDROPDOWNLIST_BELONGAREA":

					// The area list holds the nodes whose nodeid starts with "3205" and whose
					// parent does not end in "0000". Any other dropdown ID leaves sql empty.
					sql = "select NodeName from d_city where left(nodeid,4)='3205' and right(parentnode,4)<>'0000'";
					break;
			}
			SparkFunction2.LoadDropDownListItems(sql,argDropDownList,m_scic);
		}

		//属性, 企业代码 数据类型: string
		public string EnterpriseID
		{
			get{ return m_enterpriseID;}
			set{ m_enterpriseID=value;}
		}

		//属性, 人员代码 数据类型: string
		public string PersonID
		{
			get{ return m_personID;}
			set{ m_personID=value;}
		}

		//属性, 用户姓名 数据类型: string
		public string UserName
		{
			get{ return m_userName;}
			set{ m_userName=value;}
		}

		//属性, 用户所属用户类型 数据类型: string
		public string UserType
		{
			get{ return m_userType;}
			set{ m_userType=value;}
		}

		private string m_enterpriseID;
		private string m_personID;
		private DBOperator m_scic;
		private string m_userName;
		private string m_userType;

	}
}
