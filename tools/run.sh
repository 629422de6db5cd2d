#!/usr/bin/env bash
# Builds EntPerson and starts it on 127.0.0.1: MariaDB (fresh data folder loaded from db/),
# fastcgi-mono-server4 and nginx.  Usage: tools/run.sh serve | test
#   serve: keeps the site running until Ctrl-C.   test: runs tests/ and stops what it started.
set -euo pipefail
mode=${1:-serve}
root=$(cd "$(dirname "$0")/.." && pwd)
run=$root/.run
DB_PORT=3407 FCGI_PORT=9407 WEB_PORT=8407   # DB_PORT is also in src/web.config

need=()
command -v mono >/dev/null || need+=(mono-devel)
command -v fastcgi-mono-server4 >/dev/null || need+=(mono-fastcgi-server4)
command -v nginx >/dev/null || need+=(nginx-light)
command -v mariadbd >/dev/null || need+=(mariadb-server)
if [ ${#need[@]} -gt 0 ]; then
	apt-get update -qq
	DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${need[@]}" >/dev/null
fi

dotnet build "$root/src/EntPerson.csproj" -nologo -v q

stop() {
	for p in nginx fastcgi mariadb; do
		[ -f "$run/$p.pid" ] && kill "$(cat "$run/$p.pid")" 2>/dev/null || true
	done
	sleep 1
}
stop
rm -rf "$run"; mkdir -p "$run"
trap stop EXIT

mariadb-install-db --user=root --datadir="$run/data" --auth-root-authentication-method=normal \
	--lower-case-table-names=1 >"$run/mariadb-install.log" 2>&1
mariadbd --user=root --datadir="$run/data" --port=$DB_PORT --bind-address=127.0.0.1 \
	--socket="$run/mariadb.sock" --pid-file="$run/mariadb.pid" --lower-case-table-names=1 \
	>"$run/mariadb.log" 2>&1 &
for i in $(seq 60); do [ -S "$run/mariadb.sock" ] && break; sleep 1; done
for f in "$root"/db/*.sql; do mariadb -uroot --socket="$run/mariadb.sock" <"$f"; done

MONO_IOMAP=all fastcgi-mono-server4 /applications=/:"$root/src/" /socket=tcp:127.0.0.1:$FCGI_PORT \
	>"$run/fastcgi.log" 2>&1 &
echo $! >"$run/fastcgi.pid"
sed -e "s|@RUN@|$run|g" -e "s|@SRC@|$root/src|g" -e "s|@WEB_PORT@|$WEB_PORT|g" \
	-e "s|@FCGI_PORT@|$FCGI_PORT|g" "$root/tools/nginx.conf" >"$run/nginx.conf"
nginx -c "$run/nginx.conf" -p "$run"

url=http://127.0.0.1:$WEB_PORT/
for i in $(seq 120); do
	curl -fs -o /dev/null "${url}PublicLogin.aspx" && break; sleep 1
done

if [ "$mode" = test ]; then
	ENTPERSON_URL=$url ENTPERSON_DB="Server=127.0.0.1;Port=$DB_PORT;User ID=root;Password=;CharSet=utf8mb4" \
		dotnet test "$root/tests/EntPerson.Tests.csproj" -nologo
else
	echo "EntPerson is running at $url  (Ctrl-C stops it)"
	while true; do sleep 3600; done
fi
