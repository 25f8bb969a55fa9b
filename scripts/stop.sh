#!/usr/bin/env bash
# Stops, by pid, what scripts/start.sh started. Idempotent.
set -uo pipefail

ROOT="$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)"
RUN="${RUN_DIR:-$ROOT/.run}"

stop_pid() { # name pidfile
    local f="$2" pid
    [ -f "$f" ] || return 0
    pid="$(cat "$f")"
    if kill -0 "$pid" 2>/dev/null; then
        echo "[stop] $1 (pid $pid)"
        kill "$pid" 2>/dev/null || true
        for _ in $(seq 1 20); do kill -0 "$pid" 2>/dev/null || break; sleep 0.5; done
        kill -0 "$pid" 2>/dev/null && kill -9 "$pid" 2>/dev/null || true
    fi
    rm -f "$f"
}

# nginx: the master's pid; it ends its workers on SIGQUIT
if [ -f "$RUN/nginx.pid" ]; then
    pid="$(cat "$RUN/nginx.pid")"
    if kill -0 "$pid" 2>/dev/null; then
        echo "[stop] nginx (pid $pid)"
        kill -QUIT "$pid" 2>/dev/null || true
        for _ in $(seq 1 20); do kill -0 "$pid" 2>/dev/null || break; sleep 0.5; done
        kill -0 "$pid" 2>/dev/null && kill -9 "$pid" 2>/dev/null || true
    fi
    rm -f "$RUN/nginx.pid"
fi

stop_pid fastcgi-mono-server4 "$RUN/fastcgi.pid"
stop_pid "SMTP sink" "$RUN/smtp.pid"

if [ -f "$RUN/pg.started" ]; then
    read -r ver cluster < "$RUN/pg.started"
    echo "[stop] PostgreSQL $ver/$cluster"
    if [ "$(id -u)" = 0 ]; then
        pg_ctlcluster "$ver" "$cluster" stop || true
    else
        sudo pg_ctlcluster "$ver" "$cluster" stop || true
    fi
    rm -f "$RUN/pg.started"
fi
