#!/usr/bin/env bash
# eInfo: ./run.sh start   builds, starts PostgreSQL, the SQL Server stand-in and the web host, stays until Ctrl-C
#        ./run.sh test    the same on a freshly created database, then runs the tests and stops
# Settings: WEB_PORT (8080), FCGI_PORT (9100), PG_PORT (54329); the stand-in's port is the one Web.config names.
set -eu
cd "$(dirname "$0")"
ROOT=$(pwd)
WEB_PORT=${WEB_PORT:-8080}
FCGI_PORT=${FCGI_PORT:-9100}
PG_PORT=${PG_PORT:-54329}
SQL_PORT=$(grep -o 'Data Source=127.0.0.1,[0-9]*' src/Web.config | grep -o '[0-9]*$')
RUN=/tmp/einfo-run
PGDATA=$RUN/pg
PGBIN=$(ls -d /usr/lib/postgresql/*/bin | sort -V | tail -n 1)
PSQL="$PGBIN/psql -h 127.0.0.1 -p $PG_PORT -U postgres -v ON_ERROR_STOP=1 -q"
PIDS=""

stop() {
	for p in $PIDS; do kill "$p" 2>/dev/null || true; done
	[ -f "$RUN/nginx.pid" ] && kill "$(cat "$RUN/nginx.pid")" 2>/dev/null || true
	runuser -u postgres -- "$PGBIN/pg_ctl" -D "$PGDATA" -m fast stop >/dev/null 2>&1 || true
}

wait_for() { # url, seconds
	for _ in $(seq "$2"); do curl -s -o /dev/null "$1" && return 0; sleep 1; done
	echo "not answering: $1" >&2
	return 1
}

build() {
	dotnet build src/eInfo.csproj -nologo -v q
	dotnet build stubs/SqlServer -nologo -v q
}

start_postgres() {
	mkdir -p "$RUN"
	if [ ! -f "$PGDATA/PG_VERSION" ]; then
		mkdir -p "$PGDATA" && chown postgres "$PGDATA"
		runuser -u postgres -- "$PGBIN/initdb" -D "$PGDATA" -A trust -U postgres -E UTF8 --no-locale >/dev/null
	fi
	runuser -u postgres -- "$PGBIN/pg_ctl" -D "$PGDATA" -l "$PGDATA/log" -w start \
		-o "-p $PG_PORT -k /tmp -c listen_addresses=127.0.0.1 -c max_connections=300" >/dev/null
}

create_database() { # fresh: drop it first
	[ "$1" = fresh ] && $PSQL -d postgres -c 'drop database if exists "eInfo"'
	if [ -z "$($PSQL -d postgres -tAc "select 1 from pg_database where datname='eInfo'")" ]; then
		$PSQL -d postgres -c 'create database "eInfo"'
		$PSQL -d eInfo -f src/eInfo/data/eInfo.sql >/dev/null
	fi
}

start_sqlserver() {
	dotnet stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll "$SQL_PORT" "Host=127.0.0.1;Port=$PG_PORT;Username=postgres" "$PGBIN" >"$RUN/sqlserver.log" 2>&1 &
	PIDS="$PIDS $!"
}

start_web() {
	mkdir -p "$RUN/nginx"
	cat >"$RUN/nginx.conf" <<EOF
user root;
worker_processes 1;
pid $RUN/nginx.pid;
error_log $RUN/nginx/error.log;
events {}
http {
	access_log off;
	client_max_body_size 110m;
	client_body_temp_path $RUN/nginx/body;
	fastcgi_temp_path $RUN/nginx/fastcgi;
	server {
		listen 127.0.0.1:$WEB_PORT;
		root $ROOT/src;
		location / {
			include /etc/nginx/fastcgi_params;
			fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
			fastcgi_param PATH_INFO "";
			fastcgi_read_timeout 600;
			fastcgi_pass 127.0.0.1:$FCGI_PORT;
		}
	}
}
EOF
	MONO_IOMAP=all fastcgi-mono-server4 --applications=/:"$ROOT/src" --socket=tcp:127.0.0.1:"$FCGI_PORT" >"$RUN/fastcgi.log" 2>&1 &
	PIDS="$PIDS $!"
	nginx -c "$RUN/nginx.conf"
	wait_for "http://127.0.0.1:$WEB_PORT/eInfo/login.aspx" 120
}

start_all() { # fresh | keep
	stop
	build
	start_postgres
	create_database "$1"
	start_sqlserver
	start_web
}

case "${1:-}" in
	start)
		trap stop EXIT
		start_all keep
		echo "eInfo: http://127.0.0.1:$WEB_PORT/eInfo/login.aspx (Ctrl-C stops)"
		trap 'exit 0' INT TERM
		while true; do sleep 3600 & wait $!; done
		;;
	test)
		trap stop EXIT
		start_all fresh
		dotnet build tests -nologo -v q
		XUNIT=$(dotnet nuget locals global-packages -l | sed 's/^[^/]*//')/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe
		set +e
		EINFO_URL="http://127.0.0.1:$WEB_PORT" mono "$XUNIT" tests/bin/eInfo.Tests.dll -parallel none | tee "$RUN/tests.log"
		rc=${PIPESTATUS[0]}
		# xunit's own closing line, in the plain form
		sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' "$RUN/tests.log" | tail -n 1 |
			awk '{ printf "tests: %d passed, %d failed, %d skipped\n", $1-$2-$3-$4, $2+$3, $4 }'
		exit "$rc"
		;;
	*)
		echo "usage: ./run.sh start | test" >&2
		exit 2
		;;
esac
