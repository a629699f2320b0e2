/*
 * Builds the left-hand menu as an HTML string in the public field menu. Each top-level entry the
 * DB returns for the session's admin value becomes a bold heading, followed by links to the
 * entries below it, opened in the main frame.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using eInfo.data;

namespace eInfo
{
	/// <summary>
	/// 左侧菜单：当前用户可见的一级菜单及其下的子菜单。
	/// </summary>
	public class left : System.Web.UI.Page
	{
		public string menu="";

		private void Page_Load(object sender, System.EventArgs e)
		{
			DB mydata=new DB();
			DataTable dt=mydata.getFirstMenu(Session["admin"]==null?null:Session["admin"].ToString());
			if (dt==null)
				return;
			for (int i=0;i<dt.Rows.Count;i++)
			{
				menu+="<p><b>"+Server.HtmlEncode(dt.Rows[i]["name"].ToString())+"</b><br>";
				DataTable child=mydata.getChild(dt.Rows[i]["menuid"].ToString());
				for (int j=0;child!=null && j<child.Rows.Count;j++)
				{
					// Column 0 of a child row is its id, which is looked up again to get the link;
					// column 2 supplies the link text.
					DataTable node=mydata.GetModuleInfo(child.Rows[j][0].ToString());
					string link=node.Rows[0]["menulink"].ToString();
					menu+="&nbsp;&nbsp;<a href=\""+Server.HtmlEncode(link)+"\" target=\"main\">"+Server.HtmlEncode(child.Rows[j][2].ToString())+"</a><br>";
				}
				menu+="</p>";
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
