/*
 * Database restore page. On first load it fills a drop-down with database names from the server's
 * sp_helpdb procedure. Picking a database fills the file box with "<name>.bak". Submitting passes
 * that file, taken from inside the DBBACKUP folder, and the chosen database name to DB.DBRestore,
 * and the label reports success or failure.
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
	/// DataBack 的摘要说明。
	/// </summary>
	public class DataBack : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DropDownList dbDropDownList;
		protected System.Web.UI.WebControls.TextBox file;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator2;
		protected System.Web.UI.WebControls.Button Submit;
		protected System.Web.UI.WebControls.Label infoLabel;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!IsPostBack)
			{
				string sqls="sp_helpdb";
				eInfo.data.DB mydata=new eInfo.data.DB();
				DataTable dt=mydata.SearchDT(sqls);
				this.dbDropDownList.Items.Clear();
				for (int i=0;i<dt.Rows.Count;i++)
				{
					// Column 0 of each sp_helpdb row is used as both the item text and its value.
					System.Web.UI.WebControls.ListItem ltp=new ListItem(dt.Rows[i][0].ToString(),dt.Rows[i][0].ToString());
					dbDropDownList.Items.Add(ltp);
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
			this.dbDropDownList.SelectedIndexChanged += new System.EventHandler(this.dbDropDownList_SelectedIndexChanged);
			this.Submit.Click += new System.EventHandler(this.Submit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Submit_Click(object sender, System.EventArgs e)
		{
			string strPath = Server.MapPath("../DBBACKUP/");
			// Path.GetFileName drops any directory parts typed in the box, so "x\y\a.bak" becomes
			// "a.bak" under DBBACKUP.
			string strFilename=strPath+System.IO.Path.GetFileName(this.file.Text);

			string dbname=this.dbDropDownList.SelectedValue;
			eInfo.data.DB mydata=new eInfo.data.DB();
			if (mydata.DBRestore(strFilename,dbname))
				this.infoLabel.Text="数据库恢复成功！";
			else
				this.infoLabel.Text="数据库恢复失败！";
		}

		private void dbDropDownList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Suggests a backup name from the selected database; the user can still edit it before
			// submitting.
			this.file.Text=dbDropDownList.SelectedValue+".bak";
		}
	}
}
