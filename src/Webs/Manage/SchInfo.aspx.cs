/*
 * Search form page that checks a begin and an end date, each typed as a year plus month and day
 * lists, then redirects to a listing page with the criteria in the query string. Page_Load fills
 * the category list from the infotype table on the first request only. It reads the type parameter
 * on every request, because Submit_Click runs on a postback and needs that value to choose between
 * EditListInfo.aspx and ListInfo.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using eInfo.common;
using eInfo.data;

namespace Webs.Manage
{
	public class SchInfo : System.Web.UI.Page
	{
		/// <summary>
		/// Controls declared in the page markup; ASP.NET binds each field to the element with the
		/// same ID.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtName;
		protected System.Web.UI.WebControls.DropDownList DropDListType;
		protected System.Web.UI.WebControls.TextBox txtBeginYear;
		protected System.Web.UI.WebControls.DropDownList dropBeginMonth;
		protected System.Web.UI.WebControls.DropDownList dropBeginDay;
		protected System.Web.UI.WebControls.RangeValidator RangeValidator1;
		protected System.Web.UI.WebControls.TextBox txtEndYear;
		protected System.Web.UI.WebControls.DropDownList dropEndMonth;
		protected System.Web.UI.WebControls.DropDownList dropEndDay;
		protected System.Web.UI.WebControls.RangeValidator Rangevalidator2;
		protected System.Web.UI.WebControls.Button Submit;
		protected System.Web.UI.WebControls.Label LblErr;

		/// <summary>
		/// Value of the type request parameter, set on every request by Page_Load; only the value
		/// modify changes the redirect target.
		/// </summary>
		private string type;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Read before the postback check so the field is set when Submit_Click runs on a
			// postback, since page fields do not survive between requests.
			type=Request.Params["type"];

			if (IsPostBack)
				return;
			// Runs on the first request only, so the list items are not added again on each
			// postback.
			DB MyDB=new DB();
			DataTable dt=MyDB.SearchDT("select id,name from infotype order by id ");

			for(int i=0;i<dt.Rows.Count;i++)
			{
				// Item text is the category name (column 1) and item value is its id (column 0),
				// so the redirect carries the id as Type.
				System.Web.UI.WebControls.ListItem myListItem =new System.Web.UI.WebControls.ListItem(dt.Rows[i][1].ToString(),dt.Rows[i][0].ToString());
				DropDListType.Items.Add(myListItem);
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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Submit.Click += new System.EventHandler(this.Submit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		//设置年份、月份和日期的有效性
		private bool IsValidEndDate()
		{
			string str = txtEndYear.Text.Trim();
			string smonth =dropEndMonth.SelectedItem.Value;
			string sday =dropEndDay.SelectedItem.Value;
			//利用工具类
            if(DateUtil.ValidDate(str,smonth,sday))
			{
				return true;
			}
			else
				return false;
		}
		//设置年份、月份和日期的有效性
		private bool IsValidBeginDate()
		{
			string str = txtBeginYear.Text.Trim();
			string smonth =dropBeginMonth.SelectedItem.Value;
			string sday =dropBeginDay.SelectedItem.Value;
			if(DateUtil.ValidDate(str,smonth,sday))
			{
				return true;
			}
			else
				return false;
		}

		private void Submit_Click(object sender, System.EventArgs e)
		{
			// The begin date is checked first and the end date only if it passes, so at most one
			// error message is shown per submit.
			bool SchFlag =IsValidBeginDate();
			if(SchFlag==false)
			{
				LblErr.Text="开始日期输入有误，请重新输入！";
			}
			else
			{
				SchFlag =IsValidEndDate();
				if(SchFlag==false)
				{
					LblErr.Text="结束日期输入有误，请重新输入！";
				}
				else
				{
					// The name is URL-encoded, so a name containing '&' or '=' stays one value.
					string  searchStr1="Name="+Server.UrlEncode(txtName.Text.Trim());
					string  searchStr3="&byear="+txtBeginYear.Text.Trim();
					string  searchStr4="&bmonth="+dropBeginMonth.SelectedItem.Value.Trim();
					string  searchStr5="&bday="+dropBeginDay.SelectedItem.Value.Trim();
					string  searchStr6="&eyear="+txtEndYear.Text.Trim();
					string  searchStr7="&emonth="+dropEndMonth.SelectedItem.Value.Trim();
					string  searchStr8="&eday="+dropEndDay.SelectedItem.Value.Trim();
					string  searchStr10="&Type="+DropDListType.SelectedItem.Value;
					string url;
                    // Only modify sends the criteria to EditListInfo.aspx; any other or missing
                    // type goes to ListInfo.aspx with the same query string.
                    if(type=="modify")
					{
						url="EditListInfo.aspx?"+searchStr1+searchStr3+searchStr4+searchStr5+searchStr6+searchStr7+searchStr8+searchStr10;
					}
					else
					{
						url="ListInfo.aspx?"+searchStr1+searchStr3+searchStr4+searchStr5+searchStr6+searchStr7+searchStr8+searchStr10;
					}

					// Redirect ends the current response by default, so nothing after it runs for
					// this request.
					Response.Redirect(url);
				}
			}
		}
	}
}
