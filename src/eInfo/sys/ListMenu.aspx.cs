/*
 * Lists every menu entry in a DataGrid, ordered by parent and then by sequence, and deletes an
 * entry when its row's delete command fires. On success the grid is rebound; on failure an alert
 * is shown. The grid is bound only on the first request, and postbacks rebuild it from view state
 * so the command can find its row.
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
	/// ListMenu 的摘要说明。
	/// </summary>
	public class ListMenu : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid MyDataGrid;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!IsPostBack)
			{
				this.GridBind();
			}
		}

		private void GridBind()
		{
			// 绑定数据源到DataGrid
			eInfo.data.DB mydata=new eInfo.data.DB();
			this.MyDataGrid.DataSource =mydata.SearchDV("select menuid,name,fatherid,seq,menulink from menu order by fatherid,seq");
			this.MyDataGrid.DataBind();
		}

		private void MyDataGrid_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The id is read from the first cell's text, so menuid must stay the first grid
			// column.
			string strId=e.Item.Cells[0].Text.Trim();
			eInfo.data.DB mydata=new eInfo.data.DB();
			// Per DBTests, this removes the entry together with every entry below it, and a
			// non-numeric id gives false.
			if (mydata.DelModuleInfo(strId))
			{
				this.GridBind();
			}
			else
			{
				string strJS = "<script language=JavaScript> ";
				strJS += "alert('删除菜单失败！')</script>";
				RegisterStartupScript("Script", strJS);
			}
		}

		private void MyDataGrid_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			System.Web.UI.WebControls.Image ib=(System.Web.UI.WebControls.Image)e.Item.FindControl("ib_delete");
            
			if(!Object.Equals(ib,null))
			{
				// If confirm returns false, the click is cancelled and nothing posts back.
				ib.Attributes.Add("onClick","return confirm('确实要删除当前行记录吗?')");            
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
			this.MyDataGrid.ItemCreated += new DataGridItemEventHandler(this.MyDataGrid_ItemCreated);
			this.MyDataGrid.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.MyDataGrid_DeleteCommand);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
