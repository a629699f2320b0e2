/*
 * Edit page for one user, keyed by the userid query parameter. First load fills id, name, password
 * and the admin box from DB.GetUserInfo. Submitting saves them through DB.UpdateUserInfo and also
 * passes the original id, so the login id itself can change. Admin is stored as "0" and ordinary
 * as "1", the same flag top.aspx reads from session.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace eInfo.sys
{
	/// <summary>
	/// EditUser 的摘要说明。
	/// </summary>
	public class EditUser : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox id;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.TextBox name;
		protected System.Web.UI.WebControls.TextBox password;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator2;
		protected System.Web.UI.WebControls.CheckBox CheckBoxAdmin;
		protected System.Web.UI.WebControls.Button Submit;

		private string userid;
		/// <summary>
		/// The id as it was before editing. It decides whether a clash check is needed and lets the
		/// update find the existing row.
		/// </summary>
		private string olduserid;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			eInfo.data.DB mydata=new eInfo.data.DB();
			if (Request.Params["userid"]!=null)
			{
				userid=Request.Params["userid"];
				olduserid=userid;
				if (!IsPostBack)
				{
					DataTable dt=mydata.GetUserInfo(userid);
					if (dt!=null)
					{
						this.id.Text=userid;
						this.name.Text=dt.Rows[0]["name"].ToString();
						this.password.Text=dt.Rows[0]["password"].ToString();
						// Only "0" means admin; any other value leaves the box unchecked.
						if (dt.Rows[0]["admin"].ToString()=="0")
							this.CheckBoxAdmin.Checked=true;
					}
					else
					{
						this.id.Text="";
						this.name.Text="";
						this.password.Text="";
						string strJS = "<script language=JavaScript> ";
						strJS += "alert('数据库连接失败，请与管理员联系！')</script>";
						RegisterStartupScript("Script", strJS);

					}
				}
			}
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
			this.Submit.Click += new System.EventHandler(this.Submit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Submit_Click(object sender, System.EventArgs e)
		{
			string strid=this.id.Text.Trim();
			string strname=this.name.Text.Trim();
			string strpassword=this.password.Text.Trim();
			// "1" is the ordinary-user flag; a checked box switches it to the admin flag "0".
			string straction="1";
			if (this.CheckBoxAdmin.Checked)
				straction="0";
			
			eInfo.data.DB mydata=new eInfo.data.DB();
			// Only a changed id is checked against existing users, so keeping the same id does not
			// report a clash with the user's own row.
			if (olduserid!=strid)
			{
				if (mydata.checkUserExist(strid))
				{
					string strJS = "<script language=JavaScript> ";
					strJS += "alert('用户名已存在，请选择其他用户名！')</script>";
					RegisterStartupScript("Script", strJS);
					return;
				}
			}
			if (mydata.UpdateUserInfo(strid,strname,strpassword,straction,olduserid))
			{
				Response.Redirect("ListUser.aspx");
			}
			else
			{
				string strJS = "<script language=JavaScript> ";
				strJS += "alert('修改用户失败，请于管理员联系！')</script>";
				RegisterStartupScript("Script", strJS);
			}

		}

	}
}
