-- eInfo 数据库结构（PostgreSQL，经 stubs/SqlServer 供 SqlClient 使用）

create table tuser(userid varchar(50) primary key, name varchar(100), admin int, password varchar(100));
create table menu(menuid serial primary key, fatherid int, name varchar(100), seq int, menulink varchar(100));
create table infotype(id serial primary key, name varchar(100));
create table info(id serial primary key, name varchar(100), des varchar(500), filename varchar(100), type int,
	content bytea, filesize bigint, filedate timestamp);

-- 用户登录：reason 为 access、noUser 或 pError
create function Login(loginid varchar, password varchar, out name varchar, out reason varchar, out admin int) as $$
declare
	pwd varchar;
begin
	select u.name, u.admin, u.password into name, admin, pwd from tuser u where u.userid = loginid;
	if not found then
		reason := 'noUser';
	elsif pwd is distinct from password then
		reason := 'pError';
	else
		reason := 'access';
	end if;
end $$ language plpgsql;

-- 节点 ID 的所有子孙节点（不含其本身）：表名与列名由调用者给出
create function sp_getChild(TName varchar, IDName varchar, PIDName varchar, Name varchar, ID varchar)
returns table(nodeid int, parentid int, nodename varchar) as $$
begin
	return query execute format(
		'with recursive t(i, p, n) as (select %2$I, %3$I, %4$I::varchar from %1$I where %3$I = $1::int'
		' union all select c.%2$I, c.%3$I, c.%4$I::varchar from %1$I c join t on c.%3$I = t.i) select i, p, n from t',
		lower(TName), lower(IDName), lower(PIDName), lower(Name)) using ID;
end $$ language plpgsql;

create schema dbo;
create function dbo.return_ny(d timestamp) returns varchar as $$ select to_char(d, 'YYYY-MM-DD') $$ language sql;

insert into tuser(userid, name, admin, password) values('admin', '王经理', 0, 'admin');

insert into menu(menuid, fatherid, name, seq, menulink) values
	(1, -1, '电子信息', 1, ''),
	(2, 1, '信息管理', 1, ''),
	(3, 1, '系统管理', 2, ''),
	(4, 2, '上传文档', 1, 'sys/AddInfo.aspx'),
	(5, 2, '文档查询', 2, 'sys/SchInfo.aspx'),
	(6, 2, '文档维护', 3, 'sys/SchInfo.aspx?type=modify'),
	(7, 3, '类别管理', 1, 'sys/ListType.aspx'),
	(8, 3, '用户管理', 2, 'sys/ListUser.aspx'),
	(9, 3, '菜单管理', 3, 'sys/ListMenu.aspx'),
	(10, 3, '数据库恢复', 4, 'sys/DataBack.aspx');
select setval('menu_menuid_seq', 10);
