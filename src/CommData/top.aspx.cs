/*
 * Builds the greeting HTML for the top frame from session values set at login. It adds a role tag
 * chosen by Session["admin"], then the user's display name, and exposes the result through the
 * public user field for the page markup to print.
 */
namespace CommData
{
	using System;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		top 的摘要说明。
	/// </summary>
	public class top : System.Web.UI.Page
	{
		public string user;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			user="<font color=black>欢迎您：</font>";
			// Only the string "0" marks an administrator. A missing session value converts to an
			// empty string, so it gets the ordinary-user tag.
			if (Convert.ToString(Session["admin"])=="0")
			{
				user+="[<font color=red>管理员</font>]";
				
			}
			else
			{
				user+="[<font color=blue>普通用户</font>]";
			}
			user+="<font color=black>"+Convert.ToString(Session["username"])+"</font>";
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
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
