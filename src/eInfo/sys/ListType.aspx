<%@ Page language="c#" Codebehind="ListInfoType.aspx.cs" AutoEventWireup="false" Inherits="eInfo.sys.ListInfoType" %>
<HTML>
	<HEAD>
		<title>类别管理</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<h4>类别管理</h4>
		<form method="get" action="ListType.aspx">
			关键字：<input type="text" name="keyword"> <input type="submit" value="查询">
		</form>
		<form id="Form1" method="post" runat="server">
			<asp:ImageButton id="imagebutton1" runat="server" ImageUrl="../../images/blank.gif" AlternateText="添加类别"></asp:ImageButton>
			<asp:DataGrid id="MyDataGrid" runat="server" AutoGenerateColumns="False" AllowSorting="True" AllowPaging="True" PageSize="10" CellPadding="3">
				<Columns>
					<asp:BoundColumn DataField="id" SortExpression="id" HeaderText="编号"></asp:BoundColumn>
					<asp:BoundColumn DataField="name" SortExpression="name" HeaderText="名称"></asp:BoundColumn>
					<asp:TemplateColumn>
						<ItemTemplate><asp:LinkButton id="ib_edit" runat="server" CommandName="Edit">编辑</asp:LinkButton></ItemTemplate>
					</asp:TemplateColumn>
					<asp:TemplateColumn HeaderText="删除">
						<ItemTemplate><asp:ImageButton id="ib_delete" runat="server" CommandName="Delete" ImageUrl="../../images/blank.gif" AlternateText="删除"></asp:ImageButton></ItemTemplate>
					</asp:TemplateColumn>
				</Columns>
			</asp:DataGrid>
		</form>
	</body>
</HTML>
