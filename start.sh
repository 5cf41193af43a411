#!/usr/bin/env bash
set -e
cd "$(dirname "$0")"
ROOT="$PWD"
mkdir -p run
for f in run/nginx.pid run/fastcgi.pid; do
	if [ -f $f ]; then
		p=$(cat $f)
		kill $p 2>/dev/null || true
		while kill -0 $p 2>/dev/null; do sleep 0.2; done
		rm -f $f
	fi
done
dotnet build src/UID02606A.csproj
[ -f src/App_Data/ixlelin.db ] || sqlite3 src/App_Data/ixlelin.db < src/App_Data/ixlelin.sql
nohup fastcgi-mono-server4 /applications=/:"$ROOT/src" /socket=tcp:127.0.0.1:9000 > run/fastcgi.log 2>&1 &
echo $! > run/fastcgi.pid
nginx -p "$ROOT/" -c nginx.conf
echo "http://127.0.0.1:8080/UID02606A.aspx?ZZLiveBlock=ADMIN-LIVE"
