/*
 * Lists information types in a sortable, paged grid with an optional keyword filter on the name.
 * Each request rebuilds the query into GetDSquery, and GridBind binds using the sort and page kept
 * in view state. The add button opens AddInfoType.aspx, and edit opens EditInfoType.aspx with the
 * row id. Delete calls DB.DelInfoTypeInfo and rebinds, and delete controls get a browser
 * confirmation as rows are created.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace eInfo.sys
{
	/// <summary>
	/// ListInfoType 的摘要说明。
	/// </summary>
	public class ListInfoType : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.ImageButton imagebutton1;
		protected System.Web.UI.WebControls.DataGrid MyDataGrid;
		/// <summary>
		/// Not kept between requests; Page_Load rebuilds it before any postback grid handler runs,
		/// so those handlers rely on that order.
		/// </summary>
		string GetDSquery;
		protected System.Web.UI.HtmlControls.HtmlForm Form1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			string strKeyword=Request.Params["keyword"];
			string strTj="";
			if ((strKeyword!=null)&&(strKeyword!=""))
			{
				// Quotes are doubled and the keyword is wrapped in % wildcards, so it matches
				// anywhere in the name.
				strTj=" where  name like '%"+strKeyword.Replace("'","''")+"%'";
				
			}
			GetDSquery="select id ,name from Infotype "+strTj+" order by id" ;
			if (!IsPostBack)
			{
				// First load only; later requests keep the user's sort and page from view state.
				this.ViewState["Sort"]="";
				this.ViewState["Page"]="0";
				this.GridBind();
			}
		}
	
		private void GridBind()
		{
			// 绑定数据源到DataGrid
			DataView aDataView;
			eInfo.data.DB mydata=new eInfo.data.DB();
			aDataView=mydata.SearchDV(GetDSquery);
		
			if(!Object.Equals(this.ViewState["Sort"],null))
				aDataView.Sort=this.ViewState["Sort"].ToString();
			this.MyDataGrid.DataSource =aDataView;
			if(!Object.Equals(this.ViewState["Page"],null))
				this.MyDataGrid.CurrentPageIndex=int.Parse(this.ViewState["Page"].ToString());

			try
			{
				this.MyDataGrid.DataBind();
			}
			catch
			{
				// When the saved page no longer exists, such as after deleting the last row of the
				// last page, binding fails and is retried on the last page.
				this.MyDataGrid.CurrentPageIndex=this.MyDataGrid.PageCount-1;
				this.MyDataGrid.DataBind();
			}

		}

		private void imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Response.Redirect("AddInfoType.aspx");
		}

		private void MyDataGrid_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// The same column twice gives descending order; a third click goes back to ascending.
			if (this.ViewState["Sort"].ToString()==e.SortExpression)
				this.ViewState["Sort"]=e.SortExpression+" desc";
			else
				this.ViewState["Sort"]=e.SortExpression;

			this.GridBind();
		}

		private void MyDataGrid_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			this.ViewState["Page"]=e.NewPageIndex.ToString();
			this.GridBind();
		}

		private void MyDataGrid_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Cell 0 holds the type id passed to the edit page.
			string strId= e.Item.Cells[0].Text.Trim();

			string strUrl="EditInfoType.aspx?id="+strId;
			Response.Redirect(strUrl);
		}

		private void MyDataGrid_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string strId= e.Item.Cells[0].Text.Trim();
			eInfo.data.DB mydata=new eInfo.data.DB();
			if (mydata.DelInfoTypeInfo(strId))
			{
				// Rebinding reruns the query so the deleted row disappears; GridBind moves back a
				// page if the current one became empty.
				this.GridBind();
			}
			else
			{
				string strJS = "<script language=JavaScript> ";
				strJS += "alert('删除信息失败！')</script>";
				RegisterStartupScript("Script", strJS);
			}	
		}

		

		private void MyDataGrid_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			// 表头和分页行没有删除按钮；在其中查找会使其排序、翻页按钮在回发时找不到
			if (e.Item.ItemType==ListItemType.Header || e.Item.ItemType==ListItemType.Pager)
				return;
			System.Web.UI.WebControls.Image ib=(System.Web.UI.WebControls.Image)e.Item.FindControl("ib_delete");
            
			if(!Object.Equals(ib,null))
			{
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
			this.imagebutton1.Click += new System.Web.UI.ImageClickEventHandler(this.imagebutton1_Click);
			this.MyDataGrid.ItemCreated += new DataGridItemEventHandler(this.MyDataGrid_ItemCreated);
			this.MyDataGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.MyDataGrid_PageIndexChanged);
			this.MyDataGrid.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.MyDataGrid_EditCommand);
			this.MyDataGrid.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.MyDataGrid_SortCommand);
			this.MyDataGrid.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.MyDataGrid_DeleteCommand);
			this.Load += new System.EventHandler(this.Page_Load);
			
		}
		#endregion
	}
}
