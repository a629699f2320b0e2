<%@ Page language="c#" Codebehind="select.aspx.cs" AutoEventWireup="false" Inherits="eInfo.sys.select" %>
<HTML>
	<HEAD>
		<title>选择上级菜单</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
		<script language="javascript">
		// allNodes: "id,name,parentid;" per node, a parent not always before its children
		var allNodes="<%=HttpUtility.JavaScriptStringEncode(allNodes)%>";
		function choose(id,name)
		{
			opener.document.getElementById("fatherId").value=id;
			opener.document.getElementById("fatherName").value=name;
			window.close();
		}
		function draw(nodes,parent,into)
		{
			var ul=document.createElement("ul");
			for (var i=0;i<nodes.length;i++)
			{
				if (nodes[i].parent!=parent) continue;
				var li=document.createElement("li"),a=document.createElement("a");
				a.href="#";
				a.appendChild(document.createTextNode(nodes[i].name));
				a.onclick=(function(n){return function(){choose(n.id,n.name);return false;};})(nodes[i]);
				li.appendChild(a);
				draw(nodes,nodes[i].id,li);
				ul.appendChild(li);
			}
			if (ul.childNodes.length>0) into.appendChild(ul);
		}
		window.onload=function()
		{
			var nodes=[],ids={},drawn={};
			var items=allNodes.split(";");
			for (var i=0;i<items.length;i++)
			{
				var f=items[i].split(",");
				if (f.length<3) continue;
				nodes.push({id:f[0],name:f[1],parent:f[2]});
				ids[f[0]]=true;
			}
			// 从上级不在树中的节点开始画
			for (var i=0;i<nodes.length;i++)
			{
				if (ids[nodes[i].parent] || drawn[nodes[i].parent]) continue;
				drawn[nodes[i].parent]=true;
				draw(nodes,nodes[i].parent,document.getElementById("tree"));
			}
		}
		</script>
	</HEAD>
	<body>
		<div id="tree"></div>
	</body>
</HTML>
