#!/usr/bin/env bash
# Starts the SQL Server stand-in (Program.cs beside this file) on 127.0.0.1:1433 and waits until it answers.
#  - starts PostgreSQL (Debian's cluster) and makes the role `standin` the listener logs in with;
#  - creates the databases Meldevio, MeldevioDirect and any other a db/*.sql file names, if missing, and
#    applies setup.sql to each;
#  - applies every db/*.sql in name order through the stand-in's T-SQL rewrite. CREATE TABLE only creates
#    missing tables and ALTER TABLE ADD only missing columns, so rows seeded by hand or by tests stay;
#  - builds the listener if its sources are newer than its build, and starts it in the background
#    (log: bin/sqlserver.log, process id: bin/sqlserver.pid). If 1433 already answers, only the db/ files
#    are applied (the running listener may come from another worktree; stop it to run changed code).
# `start.sh --reset` drops the stand-in's databases first (every row is lost). Safe to run concurrently.
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
root="$(cd "$here/../.." && pwd)"
dll="$here/bin/Debug/SqlServer.dll"
exec 9>/tmp/meldevio-sqlserver.lock
flock 9   # processes started below get 9>&-, or they would hold the lock

answers() { (exec 3<>/dev/tcp/127.0.0.1/1433) 2>/dev/null; }
# from /, and files on standard input: the user postgres may not enter a private checkout
psql_su() { (cd / && runuser -u postgres -- psql -X -q -v ON_ERROR_STOP=1 "$@"); }

read -r version cluster _ < <(pg_lsclusters -h | head -n 1)
if ! pg_lsclusters -h | grep -q " online"; then pg_ctlcluster "$version" "$cluster" start 9>&-; fi
for _ in $(seq 50); do pg_isready -q -h 127.0.0.1 && break; sleep 0.2; done
psql_su -d postgres -c "DO \$\$ BEGIN IF NOT EXISTS (SELECT FROM pg_roles WHERE rolname = 'standin') THEN
  CREATE ROLE standin LOGIN SUPERUSER PASSWORD 'standin'; END IF; END \$\$;"

databases=$( (printf 'Meldevio\nMeldevioDirect\n'; sed -n '1s/^-- database: *//p' "$root"/db/*.sql) | tr -d '\r' | sort -u)
for db in $databases; do
  if [ "${1:-}" = "--reset" ]; then psql_su -d postgres -c "DROP DATABASE IF EXISTS \"$db\" WITH (FORCE)"; fi
  if [ -z "$(psql_su -d postgres -tA -c "SELECT 1 FROM pg_database WHERE datname = '$db'")" ]; then
    psql_su -d postgres -c "CREATE DATABASE \"$db\" OWNER standin"
  fi
  psql_su -d "$db" <"$here/setup.sql" >/dev/null
done

if [ ! -f "$dll" ] || [ -n "$(find "$here" -maxdepth 1 \( -name '*.cs' -o -name '*.csproj' \) -newer "$dll")" ]; then
  dotnet build "$here/SqlServer.csproj" -nologo -v q >/dev/null 9>&-
fi
dotnet "$dll" apply "$root"/db/*.sql >/dev/null
if answers; then exit 0; fi

setsid nohup dotnet "$dll" >"$here/bin/sqlserver.log" 2>&1 </dev/null 9>&- &
echo $! >"$here/bin/sqlserver.pid"
for _ in $(seq 150); do answers && exit 0; sleep 0.2; done
echo "SQL Server stand-in did not answer on 127.0.0.1:1433; see $here/bin/sqlserver.log" >&2
exit 1
