/*
 * Login page. The image button's click trims the entered name and password and asks DB.Login for a
 * result array. On success it stores the display name, admin flag and login name in session, then
 * issues the forms-authentication ticket. A wrong name or password is reported through a startup
 * alert script. Any exception in the sequence becomes a generic login-failed alert.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace eInfo
{
	/// <summary>
	/// login 的摘要说明。
	/// </summary>
	public class login : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox Username;
		protected System.Web.UI.WebControls.TextBox Password;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.ImageButton ImageButton1;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator2;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ImageButton1.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton1_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			try
			{
				
				string username=Username.Text.Trim();
				string password=this.Password.Text.Trim();

				eInfo.data.DB mydata=new eInfo.data.DB();
				string [] loginstate;
				// The result array is read by position: index 1 carries the error marker, index 0
				// the display name, and index 2 the admin flag.
				loginstate=mydata.Login(username,password);
				if (loginstate[1]=="用户名错误")
				{
					string strJS = "<script language=JavaScript> ";
					strJS += "alert('用户不存在,请重新输入！')</script>";
					RegisterStartupScript("Script", strJS);
					return;
				}
				if (loginstate[1]=="密码错误")
				{
					string strJS = "<script language=JavaScript> ";
					strJS += "alert('密码不正确，请重新输入！')</script>";
					RegisterStartupScript("Script", strJS);
					return;
				}

				// These session keys are read elsewhere: top.aspx builds its greeting from
				// username and admin, where admin "0" means administrator.
				Session["username"]=loginstate[0];
				Session["admin"]=loginstate[2];
				Session["userid"]=username;
				// Passing false makes the authentication cookie last only for the browser session,
				// not persist.
				System.Web.Security.FormsAuthentication.RedirectFromLoginPage(username,false);
				Response.Redirect("main.htm");
			}
			catch
			{
				string strJS = "<script language=JavaScript> ";
				strJS += "alert('登录失败，请与管理员联系！')</script>";
				RegisterStartupScript("Script", strJS);
			}

			
		}
	

	}
}
