#!/usr/bin/env bash
# Starts everything the portal needs on this machine: PostgreSQL (system cluster),
# a local SMTP sink, fastcgi-mono-server4 (after building the site) and nginx.
# Idempotent: what already runs is left as it is. State, pids and logs go to .run/ (git-ignored).
#   ZENRINO_FRESH_DB=1  drop and recreate the two databases (then load the SQL files)
#   ZENRINO_SKIP_DB=1   leave PostgreSQL alone (host checks without a database)
set -euo pipefail

ROOT="$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)"
WEB_ROOT="${WEB_ROOT:-$ROOT/src}"
RUN="${RUN_DIR:-$ROOT/.run}"
SITE_PORT="${SITE_PORT:-8090}"
FCGI_PORT="${FCGI_PORT:-9091}"
SMTP_PORT="${SMTP_PORT:-2525}"
PG_VERSION="${PG_VERSION:-15}"
PG_CLUSTER="${PG_CLUSTER:-main}"
PG_PORT="${PG_PORT:-5432}"
DB_USER=zenrino
DB_PASS=zenrino
SITE_URL="http://127.0.0.1:$SITE_PORT/"

mkdir -p "$RUN" "$RUN/nginx-temp"

alive() { [ -f "$1" ] && kill -0 "$(cat "$1")" 2>/dev/null; }
log() { echo "[start] $*"; }

# --- Windows zone name "India Standard Time" for Mono -------------------------
mkdir -p "$RUN/zoneinfo"
ln -sfn /usr/share/zoneinfo/Asia/Kolkata "$RUN/zoneinfo/India Standard Time"
export TZDIR="$RUN/zoneinfo"

# --- PostgreSQL ---------------------------------------------------------------
if [ "${ZENRINO_SKIP_DB:-0}" != 1 ]; then
as_postgres() {
    if [ "$(id -u)" = 0 ]; then runuser -u postgres -- "$@"; else sudo -u postgres "$@"; fi
}
pg_ready() { pg_isready -q -h 127.0.0.1 -p "$PG_PORT"; }

if ! pg_ready; then
    log "starting PostgreSQL $PG_VERSION/$PG_CLUSTER"
    if [ "$(id -u)" = 0 ]; then
        pg_ctlcluster "$PG_VERSION" "$PG_CLUSTER" start
    else
        sudo pg_ctlcluster "$PG_VERSION" "$PG_CLUSTER" start
    fi
    echo "$PG_VERSION $PG_CLUSTER" > "$RUN/pg.started"
    for _ in $(seq 1 30); do pg_ready && break; sleep 1; done
    pg_ready || { echo "PostgreSQL did not come up" >&2; exit 1; }
fi

psql_admin() { as_postgres psql -X -q -v ON_ERROR_STOP=1 -p "$PG_PORT" "$@"; }

if [ "$(psql_admin -tAc "SELECT 1 FROM pg_roles WHERE rolname='$DB_USER'")" != 1 ]; then
    log "creating role $DB_USER"
    psql_admin -c "CREATE ROLE $DB_USER LOGIN PASSWORD '$DB_PASS'"
fi

load_sql() { # db file
    if [ -f "$2" ]; then
        log "loading $(basename "$2") into $1"
        PGPASSWORD="$DB_PASS" psql -X -q -v ON_ERROR_STOP=1 -h 127.0.0.1 -p "$PG_PORT" \
            -U "$DB_USER" -d "$1" -f "$2" > "$RUN/psql-$1.log" 2>&1 || {
            cat "$RUN/psql-$1.log" >&2
            return 1
        }
    else
        log "skipping $(basename "$2") (not there yet)"
    fi
}

make_db() { # db files...
    local db="$1"; shift
    if [ "${ZENRINO_FRESH_DB:-0}" = 1 ]; then
        psql_admin -c "DROP DATABASE IF EXISTS $db WITH (FORCE)"
    fi
    if [ "$(psql_admin -tAc "SELECT 1 FROM pg_database WHERE datname='$db'")" != 1 ]; then
        log "creating database $db"
        psql_admin -c "CREATE DATABASE $db OWNER $DB_USER ENCODING 'UTF8' TEMPLATE template0"
        local f
        for f in "$@"; do
            if ! load_sql "$db" "$f"; then
                echo "loading $f failed; dropping $db so the next start retries" >&2
                psql_admin -c "DROP DATABASE IF EXISTS $db WITH (FORCE)"
                exit 1
            fi
        done
    fi
}

make_db zenrino_vend "$WEB_ROOT/App_Data/schema-vend.sql" "$WEB_ROOT/App_Data/seed.sql" "$WEB_ROOT/App_Data/seed-admin.sql"
make_db zenrino_main "$WEB_ROOT/App_Data/schema-main.sql" "$WEB_ROOT/App_Data/seed-main.sql"
fi

# --- SMTP sink ----------------------------------------------------------------
if ! alive "$RUN/smtp.pid"; then
    PY=/usr/bin/python3; [ -x "$PY" ] || PY=python3
    log "starting SMTP sink on 127.0.0.1:$SMTP_PORT (log $RUN/mail.log)"
    touch "$RUN/mail.log"
    setsid "$PY" "$ROOT/scripts/smtp_sink.py" "$SMTP_PORT" "$RUN/mail.log" \
        > "$RUN/smtp.out" 2>&1 < /dev/null &
    echo $! > "$RUN/smtp.pid"
fi

# --- Upload folders the controllers write to ----------------------------------
for d in upload/popayment upload/adminexcel upload/employee upload/enqexcel \
         upload/images upload/poexcel upload/poreqinvoice upload/posrcexcel upload/postockout \
         upload/poupload upload/srcexcel upload/vendor/doc upload/vendor/logo upload/veninvoice \
         Quotations; do
    mkdir -p "$WEB_ROOT/Content/$d"
done

# --- fastcgi-mono-server4 -----------------------------------------------------
if ! alive "$RUN/fastcgi.pid"; then
    log "building src/Vendor_Zenrino.csproj"
    dotnet build "$WEB_ROOT/Vendor_Zenrino.csproj"
    log "starting fastcgi-mono-server4 on 127.0.0.1:$FCGI_PORT for $WEB_ROOT"
    (
        export MONO_IOMAP=all TZDIR
        cd "$WEB_ROOT"
        exec setsid fastcgi-mono-server4 "/applications=/:$WEB_ROOT" \
            "/socket=tcp:127.0.0.1:$FCGI_PORT" "/logfile=$RUN/fastcgi.log" /loglevels=Standard \
            > "$RUN/fastcgi.out" 2>&1 < /dev/null
    ) &
    echo $! > "$RUN/fastcgi.pid"
fi

# --- nginx --------------------------------------------------------------------
if ! alive "$RUN/nginx.pid"; then
    log "starting nginx on 127.0.0.1:$SITE_PORT"
    {
        [ "$(id -u)" = 0 ] && echo "user root;"
        cat <<NGINX
worker_processes 1;
pid $RUN/nginx.pid;
error_log $RUN/nginx-error.log;
events { worker_connections 256; }
http {
    access_log $RUN/nginx-access.log;
    client_body_temp_path $RUN/nginx-temp/body;
    proxy_temp_path $RUN/nginx-temp/proxy;
    fastcgi_temp_path $RUN/nginx-temp/fastcgi;
    uwsgi_temp_path $RUN/nginx-temp/uwsgi;
    scgi_temp_path $RUN/nginx-temp/scgi;
    client_max_body_size 50m;
    fastcgi_read_timeout 300s;
    server {
        listen 127.0.0.1:$SITE_PORT;
        server_name localhost;
        root $WEB_ROOT;
        location / {
            fastcgi_pass 127.0.0.1:$FCGI_PORT;
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
        }
    }
}
NGINX
    } > "$RUN/nginx.conf"
    nginx -c "$RUN/nginx.conf" -p "$RUN" -g "daemon on;" 2>> "$RUN/nginx-error.log"
fi

# --- wait for the site (Mono compiles at the first hit) -------------------------
log "waiting for $SITE_URL"
deadline=$((SECONDS + ${START_TIMEOUT:-180}))
code=000
while [ $SECONDS -lt $deadline ]; do
    code=$(curl -s -o /dev/null -w '%{http_code}' --max-time 120 "$SITE_URL" || true)
    case "$code" in
        000|502|503|504) sleep 2 ;;
        *) break ;;
    esac
done
case "$code" in
    000|502|503|504)
        echo "site did not answer (last status $code); see $RUN/fastcgi.out, $RUN/nginx-error.log" >&2
        exit 1 ;;
esac
log "site answers ($code)"
echo "$SITE_URL"
