#!/usr/bin/env bash
# Starts or stops the database side of FentaTix:
#   MariaDB (data in $ROOT/.run/mariadb, 127.0.0.1:${FT_DB_PORT:-3307}) holding database `fentatix`
#   with every part's SQL file loaded, and the SQL Server stand-in (stubs/SqlServer) on
#   127.0.0.1:${FT_SQL_PORT:-1433}, which speaks TDS to SqlClient and hands each call to MariaDB.
# Usage: scripts/db.sh start|stop|restart
#   FT_FRESH=1 scripts/db.sh start   drops and reloads the database from the parts' SQL files.
# Logs and pid files are kept in $ROOT/.run.
set -euo pipefail
export LC_COLLATE=C

ROOT="$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)"
RUN="$ROOT/.run"
DATA="$RUN/mariadb"
SOCK="$RUN/mariadb.sock"
DB_PORT="${FT_DB_PORT:-3307}"
SQL_PORT="${FT_SQL_PORT:-1433}"
DB_NAME=fentatix
DB_USER=fentatix
DB_PASS=fentatix
STUB="$ROOT/stubs/SqlServer"
STUB_DLL="$STUB/bin/Release/net10.0/SqlServer.dll"

say() { echo "db.sh: $*" >&2; }

alive() { # alive PIDFILE
    [ -f "$1" ] && kill -0 "$(cat "$1")" 2>/dev/null
}

port_open() { # port_open PORT
    (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null
}

wait_for() { # wait_for PORT PIDFILE NAME LOG
    for _ in $(seq 1 120); do
        if port_open "$1"; then return 0; fi
        if ! alive "$2"; then say "$3 died; see $4"; tail -n 20 "$4" >&2 || true; return 1; fi
        sleep 0.5
    done
    say "$3 does not answer on port $1; see $4"
    return 1
}

sql() { # run SQL as root over the socket
    mariadb --no-defaults --socket="$SOCK" -uroot "$@"
}

stop_pid() { # stop_pid PIDFILE NAME
    if alive "$1"; then
        local pid
        pid="$(cat "$1")"
        kill "$pid" 2>/dev/null || true
        for _ in $(seq 1 60); do
            kill -0 "$pid" 2>/dev/null || break
            sleep 0.5
        done
        if kill -0 "$pid" 2>/dev/null; then kill -9 "$pid" 2>/dev/null || true; fi
        say "stopped $2"
    fi
    rm -f "$1"
}

start_mariadb() {
    mkdir -p "$RUN"
    if [ ! -d "$DATA/mysql" ]; then
        say "making MariaDB data folder $DATA"
        rm -rf "$DATA"
        mariadb-install-db --no-defaults --datadir="$DATA" --user=root \
            --auth-root-authentication-method=normal --skip-test-db \
            --lower-case-table-names=1 >"$RUN/mariadb-install.log" 2>&1 \
            || { say "mariadb-install-db failed; see $RUN/mariadb-install.log"; exit 1; }
    fi
    if ! alive "$RUN/mariadb.pid"; then
        if port_open "$DB_PORT"; then say "port $DB_PORT is taken by another program"; exit 1; fi
        say "starting MariaDB on 127.0.0.1:$DB_PORT"
        setsid mariadbd --no-defaults --datadir="$DATA" --user=root \
            --bind-address=127.0.0.1 --port="$DB_PORT" --socket="$SOCK" \
            --pid-file="$RUN/mariadbd.pid" --log-error="$RUN/mariadb.log" \
            --lower-case-table-names=1 --skip-name-resolve \
            --character-set-server=utf8mb4 --collation-server=utf8mb4_unicode_ci \
            </dev/null >>"$RUN/mariadb.log" 2>&1 &
        echo $! >"$RUN/mariadb.pid"
    fi
    wait_for "$DB_PORT" "$RUN/mariadb.pid" MariaDB "$RUN/mariadb.log"
    for _ in $(seq 1 60); do
        sql -e "SELECT 1" >/dev/null 2>&1 && break
        sleep 0.5
    done
}

load_database() {
    local exists=""
    exists="$(sql -N -e "SHOW DATABASES LIKE '$DB_NAME'")"
    if [ "${FT_FRESH:-0}" = 1 ] && [ -n "$exists" ]; then
        say "dropping database $DB_NAME (FT_FRESH=1)"
        sql -e "DROP DATABASE \`$DB_NAME\`"
        exists=""
    fi
    sql -e "CREATE USER IF NOT EXISTS '$DB_USER'@'%' IDENTIFIED BY '$DB_PASS';
            GRANT ALL PRIVILEGES ON \`$DB_NAME\`.* TO '$DB_USER'@'%';"
    if [ -z "$exists" ]; then
        say "creating database $DB_NAME"
        sql -e "CREATE DATABASE \`$DB_NAME\` CHARACTER SET utf8mb4 COLLATE utf8mb4_unicode_ci"
        local f
        for f in "$ROOT"/0*/*.sql; do
            [ -f "$f" ] || continue
            say "loading ${f#"$ROOT"/}"
            if ! sql --default-character-set=utf8mb4 "$DB_NAME" <"$f"; then
                say "loading $f failed; dropping $DB_NAME so the next start loads it again"
                sql -e "DROP DATABASE \`$DB_NAME\`"
                exit 1
            fi
        done
    fi
}

start_stub() {
    say "building the SQL Server stand-in"
    dotnet build "$STUB/SqlServer.csproj" -c Release -nologo -v q -clp:ErrorsOnly \
        >"$RUN/sqlserver-build.log" 2>&1 \
        || { cat "$RUN/sqlserver-build.log" >&2; say "build of stubs/SqlServer failed"; exit 1; }
    # It runs from a copy in .run, so that a later build never writes over the running files.
    if alive "$RUN/sqlserver.pid" && [ "$STUB_DLL" -nt "$RUN/sqlserver/SqlServer.dll" ]; then
        stop_pid "$RUN/sqlserver.pid" "SQL Server stand-in (its build changed)"
    fi
    if ! alive "$RUN/sqlserver.pid"; then
        if port_open "$SQL_PORT"; then say "port $SQL_PORT is taken by another program"; exit 1; fi
        rm -rf "$RUN/sqlserver"
        cp -r "$(dirname "$STUB_DLL")" "$RUN/sqlserver"
        say "starting the SQL Server stand-in on 127.0.0.1:$SQL_PORT"
        FT_SQL_PORT="$SQL_PORT" \
        FT_MARIADB="Server=127.0.0.1;Port=$DB_PORT;User ID=$DB_USER;Password=$DB_PASS;Database=$DB_NAME" \
            setsid dotnet "$RUN/sqlserver/SqlServer.dll" </dev/null >>"$RUN/sqlserver.log" 2>&1 &
        echo $! >"$RUN/sqlserver.pid"
    fi
    wait_for "$SQL_PORT" "$RUN/sqlserver.pid" "SQL Server stand-in" "$RUN/sqlserver.log"
}

case "${1:-}" in
    start)
        start_mariadb
        load_database
        start_stub
        say "MariaDB on 127.0.0.1:$DB_PORT, SQL Server stand-in on 127.0.0.1:$SQL_PORT"
        ;;
    stop)
        stop_pid "$RUN/sqlserver.pid" "SQL Server stand-in"
        stop_pid "$RUN/mariadb.pid" MariaDB
        ;;
    restart)
        "$0" stop
        "$0" start
        ;;
    *)
        echo "usage: $0 start|stop|restart" >&2
        exit 2
        ;;
esac
