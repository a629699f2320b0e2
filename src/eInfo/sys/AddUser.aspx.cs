/*
 * Adds a user account from the form's id, name, password and admin checkbox, using DB. It first
 * calls checkUserExist and only calls InsertUserInfo when the id is free. Success redirects to
 * ListUser.aspx, and every failure registers a startup alert script instead.
 */
namespace eInfo.sys{
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using eInfo.data;
	/// <summary>
	/// AddUser 的摘要说明。
	/// </summary>
	public class AddUser : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator2;
		protected System.Web.UI.WebControls.TextBox id;
		protected System.Web.UI.WebControls.TextBox password;
		protected System.Web.UI.WebControls.TextBox name;
		protected System.Web.UI.WebControls.CheckBox CheckBoxAdmin;
		protected System.Web.UI.WebControls.Button Submit;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
		}

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		///  修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.password.TextChanged += new System.EventHandler(this.password_TextChanged);
			this.Submit.Click += new System.EventHandler(this.Submit_Click);
			this.Load += new System.EventHandler(this.Page_Load);
	
		}
		#endregion

		private void Submit_Click(object sender, System.EventArgs e)
		{
			//获取表单中的用户名,用户姓名,用户密码和管理员标记并初始化后台数据库类DB
			string strId = id.Text.Trim() ;
			string strName = name.Text.Trim();
			string strPass = password.Text.Trim();
			// The admin flag is inverted: "0" is stored when the box is checked, and "1" when it
			// is not.
			string sAdmin="1";
			if (CheckBoxAdmin.Checked)
				sAdmin="0";
			DB mydb=new DB();
			//先检查该用户是否已经存在,如果已存在则返回Script提示用户
			if(mydb.checkUserExist(strId))
			{
				string js = "<script language=JavaScript> ";
				js += "alert('用户名已存在，请选择其他用户名！')";
				js += "</script>";
				// Both branches use the key "Script", and only one branch runs per click, so at
				// most one alert is registered.
				RegisterStartupScript("Script",js);
			}
			else
			{
				//用户名不存在则新建用户,如果新建成功,则返回列表页面,否则提示用户新建用户失败
				if(mydb.InsertUserInfo(strId,strName,strPass,sAdmin))
				{
					Response.Redirect("ListUser.aspx");
				}
				else
				{
					string js = "<script language=JavaScript> ";
					js += "alert('新建用户失败，请于管理员联系！')";
					js += "</script>";
					RegisterStartupScript("Script",js);
				}
			}
		}

		private void password_TextChanged(object sender, System.EventArgs e)
		{
			
		}
	}
}
