/*
 * Edit page for one document record, identified by the id query parameter. On first load the name
 * comes from the Name parameter and the description and date from DB.GetInfo. The type list is
 * filled from the infotype table, preselecting the entry whose text equals the type parameter.
 * Submitting sends the trimmed fields and the selected type id to DB.UpdateInfo. On success it
 * returns to ListInfo.aspx; otherwise it shows an alert.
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
	/// EditInfo 的摘要说明。
	/// </summary>
	public class EditInfo : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox txbName;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.TextBox txtDes;
		protected System.Web.UI.WebControls.DropDownList DropDListType;
		protected System.Web.UI.WebControls.Button btnSubmit;
		protected System.Web.UI.WebControls.TextBox txtFileDate;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;

		/// <summary>
		/// Set from the query string on every request, postbacks included, because btnSubmit_Click
		/// needs it. Without an id parameter it stays null.
		/// </summary>
		public string id;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (Request.Params["id"]!=null)
			{
				id=Request.Params["id"];
			
				if (!IsPostBack)
				{
					
					// The Name and type parameters must be present whenever id is, because
					// ToString is called on them directly.
					this.txbName.Text=Request.Params["Name"].ToString();
					string type=Request.Params["type"].ToString();

					eInfo.data.DB mydata=new eInfo.data.DB();
					DataTable dt=mydata.GetInfo(id);
					// Expects GetInfo to return at least one row for this id.
					txtDes.Text=dt.Rows[0]["des"].ToString();
					txtFileDate.Text=dt.Rows[0]["date"].ToString();
					
					dt=mydata.SearchDT("select id,name from infotype order by id ");
					for (int i=0;i<dt.Rows.Count;i++)
					{
						System.Web.UI.WebControls.ListItem item=new System.Web.UI.WebControls.ListItem(dt.Rows[i][1].ToString() ,dt.Rows[i][0].ToString());
						DropDListType.Items.Add(item);
					}
					// Matching is by display text because the caller passes the type name, while
					// item values hold type ids. If no text matches, the list keeps its default
					// first item.
					System.Web.UI.WebControls.ListItem selectedItem=this.DropDListType.Items.FindByText(type);
					if (selectedItem!=null)
					{
						this.DropDListType.ClearSelection();
						selectedItem.Selected=true;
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
			this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void btnSubmit_Click(object sender, System.EventArgs e)
		{
			string name=this.txbName.Text.Trim();
			string des=this.txtDes.Text.Trim();
			// Takes Value, not Text, so the update receives the type id.
			string type=this.DropDListType.SelectedItem.Value;
			string fileDate=this.txtFileDate.Text.Trim();
			
			eInfo.data.DB mydata=new eInfo.data.DB();
			if (mydata.UpdateInfo(name,des,type,fileDate,id))
			{
				Response.Redirect("ListInfo.aspx");
			}
			else
			{
				string strJS = "<script language=JavaScript> ";
				strJS += "alert('修改失败，请于管理员联系！')</script>";
				RegisterStartupScript("Script", strJS);
			}
		}

	}
}
