<%@ Page language="c#" Codebehind="left.aspx.cs" AutoEventWireup="false" Inherits="eInfo.left" %>
<HTML>
	<HEAD>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<%=menu%>
	</body>
</HTML>
