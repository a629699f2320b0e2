<%@ Page language="c#" Codebehind="ListMenu.aspx.cs" AutoEventWireup="false" Inherits="eInfo.sys.ListMenu" %>
<HTML>
	<HEAD>
		<title>菜单管理</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<h4>菜单管理</h4>
			<asp:DataGrid id="MyDataGrid" runat="server" AutoGenerateColumns="False" CellPadding="3">
				<Columns>
					<asp:BoundColumn DataField="menuid" HeaderText="编号"></asp:BoundColumn>
					<asp:BoundColumn DataField="name" HeaderText="名称"></asp:BoundColumn>
					<asp:BoundColumn DataField="fatherid" HeaderText="上级编号"></asp:BoundColumn>
					<asp:BoundColumn DataField="seq" HeaderText="顺序"></asp:BoundColumn>
					<asp:BoundColumn DataField="menulink" HeaderText="链接"></asp:BoundColumn>
					<asp:HyperLinkColumn Text="编辑" DataNavigateUrlField="menuid" DataNavigateUrlFormatString="EditMenu.aspx?menuId={0}"></asp:HyperLinkColumn>
					<asp:TemplateColumn HeaderText="删除">
						<ItemTemplate><asp:ImageButton id="ib_delete" runat="server" CommandName="Delete" ImageUrl="../../images/blank.gif" AlternateText="删除"></asp:ImageButton></ItemTemplate>
					</asp:TemplateColumn>
				</Columns>
			</asp:DataGrid>
		</form>
	</body>
</HTML>
