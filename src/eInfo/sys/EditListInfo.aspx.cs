/*
 * Searchable, sortable, paged grid of documents with edit and delete actions. Each request
 * rebuilds a SQL query from the Type, Name and begin/end date parameters and stores it in
 * GetDSquery. A four-character flag string, set through StringUtil.Set, records which of four
 * conditions apply. GridBind runs the stored query, applies the sort and page kept in view state,
 * and binds. The grid events update view state or the database and rebind, or redirect to
 * EditInfo.aspx.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using eInfo.data;
using eInfo.common;

namespace eInfo.sys
{
	/// <summary>
	/// EditListInfo 的摘要说明。
	/// </summary>
	public class EditListInfo : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblSearch;
		protected System.Web.UI.WebControls.DataGrid MyDataGrid;

		/// <summary>
		/// Briefly holds the type name for the summary, then the full query; it is rebuilt in
		/// Page_Load before any grid event handler uses it.
		/// </summary>
		string GetDSquery;
			
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			
			try
			{
				string Type= Request.Params["Type"];
				string Name=Request.Params["Name"];
				string kssjY=Request.Params["byear"];
				string kssjM=Request.Params["bmonth"];
				string kssjD=Request.Params["bday"];
				string jssjY=Request.Params["eyear"];
				string jssjM=Request.Params["emonth"];
				string jssjD=Request.Params["eday"];

				string strTj="";
				// Position 0 to 3 turns to '1' when the matching strCon entry is used: type, name,
				// start date, end date. Example: type plus end date gives "1001".
				string strConState="0000";
				string [] strCon=new string [4]; 
				string strSearch="";
				strCon[0]="b.id="+Type+" ";
				
			
				DB mydata=new DB();
				DataTable dt=mydata.GetInfoTypeInfo(Type);
				if (dt==null)
				{
					this.GetDSquery="";
				}
				else
				{
					// Column 1 of the type row is taken as the type name for the summary. The type
					// condition is switched on only when Type also parses as an integer.
					this.GetDSquery=dt.Rows[0][1].ToString();
					int typeId;
					if (int.TryParse(Type,out typeId))
						strConState=StringUtil.Set(strConState,0);
				}
				
				strSearch=strSearch+"类型："+GetDSquery+"；";
				if ((Name!="")&&(Name!=null))
				{
					// Single quotes are doubled inside the literal, and the name is wrapped in %
					// wildcards so it matches anywhere.
					strCon[1]=" a.name like '%"+Name.Replace("'","''")+"%' ";
					strSearch=strSearch+"文档名称："+Server.HtmlEncode(Name)+"；";
					strConState=StringUtil.Set(strConState,1);
				}
				if ((kssjY!="")&&(kssjY!=null))
				{
					// Parts are joined year-month-day with dashes. A missing month or day leaves
					// an empty segment between dashes.
					strTj=kssjY+"-"+kssjM+"-"+kssjD;
					// The comparisons are strict, so documents dated exactly on the start or end
					// value are left out.
					strCon[2]=" a.filedate > '"+strTj.Replace("'","''")+"' ";
					strConState=StringUtil.Set(strConState,2);
					strSearch=strSearch+"开始时间："+Server.HtmlEncode(strTj)+"；";
				}
				if ((jssjY!="")&&(jssjY!=null))
				{
					string jssjall=jssjY+"-"+jssjM+"-"+jssjD;
					strCon[3]=" a.filedate < '"+jssjall.Replace("'","''")+"' ";
					strConState=StringUtil.Set(strConState,3);
					strSearch=strSearch+"结束时间："+Server.HtmlEncode(jssjall)+"；";
				}
				lblSearch.Text=strSearch;
				
				// Each chosen condition is followed by " and ", which the join b.id=a.type
				// appended next completes. With no conditions the WHERE clause holds only that
				// join. Example: "1001" gives where b.id=T and a.filedate < '…' and b.id=a.type.
				if (strConState!="0000")
				{
					strTj=" where ";
					for(int i=0;i<strCon.Length;i++)
					{
						if (strConState[i].ToString()=="1")
							strTj=strTj+strCon[i]+" and ";
					}
				}
				else
					strTj=" where ";
				// filedate is passed through dbo.return_ny but keeps its column name, so sorting
				// by filedate still works; rows come newest first.
				GetDSquery="select a.id,a.name ,a.des,a.filesize,dbo.return_ny(a.filedate) as filedate ,b.name as type";
				GetDSquery=GetDSquery+" from info  a,infotype b"+strTj+" b.id=a.type order  by a.filedate desc";

				if (!IsPostBack)
				{
					try
					{
						// Sort and page live in view state so they survive postbacks; they are
						// reset only on the first load.
						this.ViewState["Sort"]="";
						this.ViewState["Page"]="0";
						this.GridBind();
					}
					catch(Exception ee1)
					{
						string strJS = "<script language=JavaScript> ";
						strJS += "alert('"+ee1.Message+"')</script>";
						RegisterStartupScript("Script", strJS);
					}					
				}
			}
			catch(Exception ee)
			{
				string strJS = "<script language=JavaScript> ";
				strJS += "alert('"+ee.Message+"')</script>";
				RegisterStartupScript("Script", strJS);
			}
		}

		private void GridBind()
		{
			// 绑定数据源到DataGrid
			DataView aDataView;
			DB mydata=new DB();
			aDataView=mydata.SearchDV(GetDSquery);
		
			// A non-empty sort string overrides the query's date order; an empty string leaves
			// rows as returned.
			if(!Object.Equals(this.ViewState["Sort"],null))
				aDataView.Sort=this.ViewState["Sort"].ToString();
			this.MyDataGrid.DataSource =aDataView;
			if(!Object.Equals(this.ViewState["Page"],null))
				this.MyDataGrid.CurrentPageIndex=int.Parse(this.ViewState["Page"].ToString());

			// DataBind throws when the stored page index is past the last page, such as after
			// deleting the only row on that page. The retry binds to the last page.
			try
			{
				this.MyDataGrid.DataBind();
			}
			catch
			{
				this.MyDataGrid.CurrentPageIndex=this.MyDataGrid.PageCount-1;
				this.MyDataGrid.DataBind();
			}

		}

		private void MyDataGrid_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Cell 0 is taken as the record id, so the grid's first column must stay the id.
			string strId= e.Item.Cells[0].Text.Trim();

			DB mydata=new DB();
			if (mydata.DelInfo(strId))
			{
				this.GridBind();
			}
			else
			{
				string strJS = "<script language=JavaScript> ";
				strJS += "alert('删除失败！')</script>";
				RegisterStartupScript("Script", strJS);
			}	
		}

		private void MyDataGrid_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column twice switches to descending. A third click returns to
			// ascending, because "x desc" no longer equals "x".
			if (this.ViewState["Sort"].ToString()==e.SortExpression)
				this.ViewState["Sort"]=e.SortExpression+" desc";
			else
				this.ViewState["Sort"]=e.SortExpression;

			this.GridBind();
		}

		private void MyDataGrid_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Only view state changes here; GridBind copies it into CurrentPageIndex.
			this.ViewState["Page"]=e.NewPageIndex.ToString();
			this.GridBind();
		}

		private void MyDataGrid_UpdateCommand(object source, DataGridCommandEventArgs e)
		{
			string id= e.Item.Cells[0].Text.Trim();
			// EditInfo shows the Name parameter (from cell 2 here) as the name and matches the
			// type text from cell 1 against its list. It loads the description and date itself by
			// id.
			string des=e.Item.Cells[2].Text.Trim();
			string filedate=e.Item.Cells[5].Text.Trim();
			string type=e.Item.Cells[1].Text.Trim();

			string str="EditInfo.aspx?type="+Server.UrlEncode(type)+"&Name="+Server.UrlEncode(des)+"&fileDate="+Server.UrlEncode(filedate)+"&id="+id;
			Response.Redirect(str);
		}

		private void MyDataGrid_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			// 表头和分页行没有删除按钮；在其中查找会使其排序、翻页按钮在回发时找不到
			if (e.Item.ItemType==ListItemType.Header || e.Item.ItemType==ListItemType.Pager)
				return;
			// The confirm script makes the browser send the delete postback only when the user
			// accepts.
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
			this.Load += new System.EventHandler(this.Page_Load);
			this.MyDataGrid.ItemCreated += new DataGridItemEventHandler(this.MyDataGrid_ItemCreated);
			this.MyDataGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.MyDataGrid_PageIndexChanged);
			this.MyDataGrid.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.MyDataGrid_SortCommand);		
			this.MyDataGrid.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.MyDataGrid_UpdateCommand);
			this.MyDataGrid.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.MyDataGrid_DeleteCommand);


		}
		#endregion
	
	}
}
