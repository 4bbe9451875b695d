#!/usr/bin/env bash
# Runs a command beside a private PostgreSQL 15 cluster, which it starts in a temporary folder on
# 127.0.0.1:55432 with the database "sellerix" (what the App.config files name) and stops afterwards.
# Tests: ./with-postgres.sh dotnet test tests/Sellerix.Tests
set -euo pipefail
cd "$(dirname "$0")"
bin=/usr/lib/postgresql/15/bin
port=55432
data=$(mktemp -d)
as_postgres() { if [ "$(id -u)" = 0 ]; then runuser -u postgres -- "$@"; else "$@"; fi; }
if [ "$(id -u)" = 0 ]; then chown postgres "$data"; fi
as_postgres "$bin/initdb" -D "$data/db" -A trust -U postgres >/dev/null
as_postgres "$bin/pg_ctl" -D "$data/db" -o "-h 127.0.0.1 -p $port -k $data" -l "$data/log" -w start >/dev/null
trap 'as_postgres "$bin/pg_ctl" -D "$data/db" -m fast stop >/dev/null; rm -rf "$data"' EXIT
as_postgres "$bin/createdb" -h 127.0.0.1 -p $port -U postgres sellerix
"$@"
