#!/usr/bin/env bash
# Installs mono-devel and postgresql if missing, starts PostgreSQL on 127.0.0.1:5439 and loads src/schema.sql afresh.
set -e
B=/usr/lib/postgresql/15/bin D=/tmp/appdb
command -v mono >/dev/null && [ -x $B/initdb ] || { apt-get update && DEBIAN_FRONTEND=noninteractive apt-get install -y mono-devel postgresql; }
if ! $B/pg_isready -q -h 127.0.0.1 -p 5439; then
  rm -rf $D && mkdir $D && chown postgres $D
  su postgres -c "$B/initdb -A trust -D $D >/dev/null && $B/pg_ctl -w -D $D -l $D/log -o '-h 127.0.0.1 -p 5439 -k $D' start"
fi
$B/psql -q -h 127.0.0.1 -p 5439 -U postgres -v ON_ERROR_STOP=1 -f "$(dirname "$0")/src/schema.sql"
