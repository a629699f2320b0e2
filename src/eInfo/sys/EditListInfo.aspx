<%@ Page language="c#" Codebehind="EditListInfo.aspx.cs" AutoEventWireup="false" Inherits="eInfo.sys.EditListInfo" %>
<HTML>
	<HEAD>
		<title>文档维护</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<h4>文档维护</h4>
			<asp:Label id="lblSearch" runat="server"></asp:Label>
			<asp:DataGrid id="MyDataGrid" runat="server" AutoGenerateColumns="False" AllowSorting="True" AllowPaging="True" PageSize="10" CellPadding="3">
				<Columns>
					<asp:BoundColumn DataField="id" SortExpression="id" HeaderText="编号"></asp:BoundColumn>
					<asp:BoundColumn DataField="type" SortExpression="type" HeaderText="类别"></asp:BoundColumn>
					<asp:BoundColumn DataField="name" SortExpression="name" HeaderText="名称"></asp:BoundColumn>
					<asp:BoundColumn DataField="des" HeaderText="描述"></asp:BoundColumn>
					<asp:BoundColumn DataField="filesize" SortExpression="filesize" HeaderText="大小"></asp:BoundColumn>
					<asp:BoundColumn DataField="filedate" SortExpression="filedate" HeaderText="日期"></asp:BoundColumn>
					<asp:TemplateColumn>
						<ItemTemplate><asp:LinkButton id="ib_update" runat="server" CommandName="Update">修改</asp:LinkButton></ItemTemplate>
					</asp:TemplateColumn>
					<asp:TemplateColumn HeaderText="删除">
						<ItemTemplate><asp:ImageButton id="ib_delete" runat="server" CommandName="Delete" ImageUrl="../../images/blank.gif" AlternateText="删除"></asp:ImageButton></ItemTemplate>
					</asp:TemplateColumn>
				</Columns>
			</asp:DataGrid>
		</form>
	</body>
</HTML>
