#!/usr/bin/env bash
# Starts the sites: builds, starts a private MariaDB in Oracle mode (Oracle's stand-in), creates each
# site's database anew, starts ASP.NET under Mono (fastcgi-mono-server4) and nginx on 127.0.0.1:8080.
#   ./run.sh        prints the site URLs and stays in the foreground until stopped
#   ./run.sh test   runs the tests against the started sites, stops them, exits with the tests' status
# Everything it makes lies in .run/: db/ (data), *.log, the sockets and nginx.conf.
set -euo pipefail
cd "$(dirname "$0")"
ROOT=$PWD
RUN=$ROOT/.run
SQL="mariadb --no-defaults --default-character-set=utf8mb4 -S $RUN/mysqld.sock -uroot"

# folder, database (- for none), URL path, site root in the folder
SITES="BBS.PLSQLBBS bbs bbs src
BookExpressDelivery.BED.Web bed bed src
PopMusic popmusic popmusic src
BMUI bookmanage bm src
PAWeb pa pa src
StudentMS studentms studentms src
PFWeb pf pfweb src
WebControl - webcontrol example"

pids=()
stop() {
	local i
	for ((i = ${#pids[@]} - 1; i >= 0; i--)); do
		kill "${pids[i]}" 2>/dev/null || true
		wait "${pids[i]}" 2>/dev/null || true
	done
	pids=()
}
trap stop EXIT
trap 'exit 130' INT TERM

# waits until the command succeeds, while the last process started is alive
await() {
	local what=$1; shift
	for ((n = 0; n < 120; n++)); do
		"$@" >/dev/null 2>&1 && return 0
		kill -0 "${pids[-1]}" 2>/dev/null || { echo "run.sh: $what stopped; see .run/" >&2; exit 1; }
		sleep 1
	done
	echo "run.sh: $what does not answer" >&2
	exit 1
}

dotnet build Enterprise.slnx
mkdir -p "$RUN/nginx"

# MariaDB
# (without the test database, whose anonymous user ''@localhost would be taken for the sites' users)
if [ ! -d "$RUN/db/mysql" ]; then
	mariadb-install-db --no-defaults --user=root --lower-case-table-names=1 --skip-test-db --datadir="$RUN/db" >"$RUN/install-db.log"
fi
mariadbd --no-defaults --user=root --datadir="$RUN/db" --socket="$RUN/mysqld.sock" --pid-file="$RUN/mysqld.pid" \
	--bind-address=127.0.0.1 --port=3307 --lower-case-table-names=1 --sql-mode=ORACLE,EMPTY_STRING_IS_NULL,STRICT_ALL_TABLES,NO_BACKSLASH_ESCAPES \
	--character-set-server=utf8mb4 --collation-server=utf8mb4_general_ci --max-connections=1000 \
	>"$RUN/mysqld.log" 2>&1 &
pids+=($!)
await MariaDB $SQL -e 'select 1'

# each site's database: user = password = database name
while read -r folder db path dir; do
	[ "$db" != - ] && [ -f "$folder/sql/schema.sql" ] || continue
	$SQL -e "DROP DATABASE IF EXISTS $db; DROP USER IF EXISTS $db; CREATE DATABASE $db;
		CREATE USER $db IDENTIFIED BY '$db'; GRANT ALL ON $db.* TO $db;"
	$SQL "$db" <stubs/OracleClient/compat.sql
	$SQL "$db" <"$folder/sql/schema.sql" || echo "run.sh: $folder/sql/schema.sql failed" >&2
done <<<"$SITES"

# ASP.NET under Mono, every site in one list
apps=$(while read -r folder db path dir; do printf '/%s/:%s,' "$path" "$ROOT/$folder/$dir"; done <<<"$SITES")
rm -f "$RUN/fastcgi.sock"
MONO_IOMAP=all fastcgi-mono-server4 --applications="${apps%,}" --socket=unix --filename="$RUN/fastcgi.sock" \
	>"$RUN/host.log" 2>&1 &
pids+=($!)
await "fastcgi-mono-server4" test -S "$RUN/fastcgi.sock"

# nginx
sed "s|@RUN@|$RUN|g" host/nginx.conf >"$RUN/nginx.conf"
nginx -p "$RUN" -c "$RUN/nginx.conf" -e "$RUN/nginx-error.log" 2>>"$RUN/nginx-error.log" &
pids+=($!)
await nginx curl -s -o /dev/null http://127.0.0.1:8080/

# each site's first page (the first request to a site compiles it)
while read -r folder db path dir; do
	echo "http://127.0.0.1:8080/$path/ $(curl -s -o /dev/null -m 300 -w '%{http_code}' "http://127.0.0.1:8080/$path/")"
done <<<"$SITES"

if [ "${1:-}" = test ]; then
	status=0
	dotnet test tests || status=$?
	exit $status
fi
echo "run.sh: running; stop with Ctrl-C"
wait -n "${pids[@]}"
