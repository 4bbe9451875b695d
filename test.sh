#!/usr/bin/env bash
# Builds the library and runs its tests against a private PostgreSQL 15 cluster, which it starts in a
# temporary folder on 127.0.0.1:55432 (the port that tests/Sellerix.Tests/App.config names) and stops.
set -euo pipefail
cd "$(dirname "$0")"
bin=/usr/lib/postgresql/15/bin
port=55432
data=$(mktemp -d)
as_postgres() { if [ "$(id -u)" = 0 ]; then runuser -u postgres -- "$@"; else "$@"; fi; }
[ "$(id -u)" = 0 ] && chown postgres "$data"
as_postgres "$bin/initdb" -D "$data/db" -A trust -U postgres >/dev/null
as_postgres "$bin/pg_ctl" -D "$data/db" -o "-h 127.0.0.1 -p $port -k $data" -l "$data/log" -w start >/dev/null
trap 'as_postgres "$bin/pg_ctl" -D "$data/db" -m fast stop >/dev/null; rm -rf "$data"' EXIT
as_postgres "$bin/createdb" -h 127.0.0.1 -p $port -U postgres sellerix
dotnet test tests/Sellerix.Tests "$@"
