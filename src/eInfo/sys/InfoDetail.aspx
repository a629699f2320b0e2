<%@ Page language="c#" Codebehind="InfoDetail.aspx.cs" AutoEventWireup="false" Inherits="eInfo.sys.InfoDetail" %>
<HTML>
	<HEAD>
		<title>文档详细信息</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<h4>文档详细信息</h4>
			<table>
				<tr><td>文档名称：</td><td><asp:Label id="LbName" runat="server"></asp:Label></td></tr>
				<tr><td>文档类别：</td><td><asp:Label id="LbType" runat="server"></asp:Label></td></tr>
				<tr><td>文档日期：</td><td><asp:Label id="LbDate" runat="server"></asp:Label></td></tr>
				<tr><td>文档大小：</td><td><asp:Label id="LbSize" runat="server"></asp:Label></td></tr>
				<tr><td>文档描述：</td><td><asp:TextBox id="TextBox1" runat="server" TextMode="MultiLine" Rows="4" Columns="40" ReadOnly="True"></asp:TextBox></td></tr>
				<tr><td>文档下载：</td><td><%=url%></td></tr>
			</table>
		</form>
	</body>
</HTML>
