<%@ Page language="c#" Codebehind="ListUser.aspx.cs" AutoEventWireup="false" Inherits="eInfo.sys.ListUser" %>
<HTML>
	<HEAD>
		<title>用户管理</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<h4>用户管理</h4>
			<a href="AddUser.aspx">新建用户</a>
			<asp:DataGrid id="MyDataGrid" runat="server" AutoGenerateColumns="False" DataKeyField="userid" CellPadding="3">
				<Columns>
					<asp:BoundColumn DataField="userid" HeaderText="用户名"></asp:BoundColumn>
					<asp:BoundColumn DataField="name" HeaderText="姓名"></asp:BoundColumn>
					<asp:TemplateColumn HeaderText="权限">
						<ItemTemplate><%# DataBinder.Eval(Container.DataItem,"admin").ToString()=="0"?"管理员":"普通用户" %></ItemTemplate>
					</asp:TemplateColumn>
					<asp:HyperLinkColumn Text="编辑" DataNavigateUrlField="userid" DataNavigateUrlFormatString="EditUser.aspx?userid={0}"></asp:HyperLinkColumn>
					<asp:TemplateColumn HeaderText="删除">
						<ItemTemplate><asp:ImageButton id="ib_delete" runat="server" CommandName="Delete" ImageUrl="../../images/blank.gif" AlternateText="删除"></asp:ImageButton></ItemTemplate>
					</asp:TemplateColumn>
				</Columns>
			</asp:DataGrid>
		</form>
	</body>
</HTML>
