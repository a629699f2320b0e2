<%@ Page language="c#" Codebehind="EditListInfo.aspx.cs" AutoEventWireup="false" Inherits="eInfo.sys.EditListInfo" %>
<HTML>
	<HEAD>
		<title>文档列表</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<h4>文档列表</h4>
			<asp:Label id="lblSearch" runat="server"></asp:Label>
			<asp:DataGrid id="MyDataGrid" runat="server" AutoGenerateColumns="False" AllowSorting="True" AllowPaging="True" PageSize="10" CellPadding="3">
				<Columns>
					<asp:BoundColumn DataField="id" SortExpression="id" HeaderText="编号"></asp:BoundColumn>
					<asp:BoundColumn DataField="type" SortExpression="type" HeaderText="类别"></asp:BoundColumn>
					<asp:HyperLinkColumn DataTextField="name" SortExpression="name" HeaderText="名称" DataNavigateUrlField="id" DataNavigateUrlFormatString="InfoDetail.aspx?id={0}"></asp:HyperLinkColumn>
					<asp:BoundColumn DataField="des" HeaderText="描述"></asp:BoundColumn>
					<asp:BoundColumn DataField="filesize" SortExpression="filesize" HeaderText="大小"></asp:BoundColumn>
					<asp:BoundColumn DataField="filedate" SortExpression="filedate" HeaderText="日期"></asp:BoundColumn>
				</Columns>
			</asp:DataGrid>
		</form>
	</body>
</HTML>
