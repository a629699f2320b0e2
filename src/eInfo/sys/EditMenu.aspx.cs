/*
 * Edit page for one menu module, keyed by the menuId query parameter. First load fills the order
 * list with 1 to 19. It then shows the name, parent id, order and URL from DB.GetModuleInfo, and
 * the parent's name from DB.GetFName. Submitting writes the trimmed values back with
 * DB.UpdateModuleInfo and always redirects to ListMenu.aspx, whatever the update returns.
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
	/// EditMenu 的摘要说明。
	/// </summary>
	public class EditMenu : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox MenuName;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.TextBox url;
		protected System.Web.UI.WebControls.TextBox fatherName;
		protected System.Web.UI.WebControls.TextBox fatherId;
		protected System.Web.UI.WebControls.DropDownList Seq;
		protected System.Web.UI.WebControls.Button Submit;
		
		/// <summary>
		/// Set again from the query string on each request so Submit_Click still has it after the
		/// postback.
		/// </summary>
		private string menuId;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (Request.Params["menuId"]!=null)
			{
				menuId=Request.Params["menuId"];
				if (!IsPostBack)
				{
					// Order values run 1 through 19. A stored order outside this range makes
					// setting SelectedValue throw.
					for (int i=1;i<20;i++)
						Seq.Items.Add(i.ToString());
					eInfo.data.DB mydata=new eInfo.data.DB();
					DataTable dt = mydata.GetModuleInfo(menuId);
					// Columns are read by position, so the first row must hold name, parent id,
					// order and URL in that order.
					MenuName.Text=dt.Rows[0][0].ToString();
					fatherId.Text=dt.Rows[0][1].ToString();
					Seq.SelectedValue=dt.Rows[0][2].ToString();
					url.Text=dt.Rows[0][3].ToString();

					fatherName.Text=mydata.GetFName(menuId);
										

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
			eInfo.data.DB mydata=new eInfo.data.DB();
			string strName=this.MenuName.Text.Trim();
			string strfatherId=fatherId.Text.Trim();
			string strurl=this.url.Text.Trim();
			string strseq=Seq.SelectedValue;
		
			mydata.UpdateModuleInfo(menuId,strfatherId,strseq,strName,strurl);
			Response.Redirect("ListMenu.aspx");
		}

	}
}
