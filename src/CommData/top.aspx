<%@ Page language="c#" Codebehind="top.aspx.cs" AutoEventWireup="false" Inherits="CommData.top" %>
<HTML>
	<HEAD>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<table width="100%"><tr><td><b>电子信息系统</b></td><td align="right"><%=user%></td></tr></table>
	</body>
</HTML>
