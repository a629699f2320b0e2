/*
 * Edit page for one information type, selected by the id query parameter. First load shows its
 * name from DB.GetInfoTypeInfo. Submitting saves the trimmed name with DB.UpdateInfoTypeInfo and
 * returns to ListType.aspx. A null table from the lookup is shown as a connection-failure alert
 * with an empty name.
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
	/// EditInfoType 的摘要说明。
	/// </summary>
	public class EditInfoType : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox name;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.Button Submit;
		/// <summary>
		/// A plain field does not survive postbacks, so Page_Load sets it again on every request
		/// before Submit_Click reads it.
		/// </summary>
		private string id;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (Request.Params["id"]!=null)
			{
				id=Request.Params["id"];
				if (!IsPostBack)
				{
					eInfo.data.DB mydata=new eInfo.data.DB();
					DataTable dt=mydata.GetInfoTypeInfo(id);
					if (dt!=null)
					{
						// A non-null table is expected to hold at least one row for this id.
						this.name.Text=dt.Rows[0]["name"].ToString();
					}
					else
					{
						this.name.Text="";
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
			string strname=this.name.Text.Trim();
			eInfo.data.DB mydata=new eInfo.data.DB();
			if (mydata.UpdateInfoTypeInfo(strname,id))
			{
				Response.Redirect("ListType.aspx");
			}
			else
			{
				string strJS = "<script language=JavaScript> ";
				strJS += "alert('添加失败！')</script>";
				RegisterStartupScript("Script", strJS);
			}
		}

	}
}
