#!/usr/bin/env bash
# Serves site/ with fastcgi-mono-server4 behind nginx on 127.0.0.1:${FT_PORT:-8080}.
set -euo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
run="$root/.run"
port=${FT_PORT:-8080}
fastcgi_port=${FT_FASTCGI_PORT:-9000}
mkdir -p "$run/nginx"

stop() {
    [ -f "$run/nginx.pid" ] && kill "$(cat "$run/nginx.pid")" 2>/dev/null || true
    [ -f "$run/fastcgi.pid" ] && kill "$(cat "$run/fastcgi.pid")" 2>/dev/null || true
    rm -f "$run/nginx.pid" "$run/fastcgi.pid"
}

start() {
    stop
    cat > "$run/nginx.conf" <<CONF
worker_processes 1;
pid $run/nginx.pid;
error_log $run/nginx/error.log;
daemon on;
events { worker_connections 64; }
http {
    access_log $run/nginx/access.log;
    client_body_temp_path $run/nginx;
    fastcgi_temp_path $run/nginx;
    proxy_temp_path $run/nginx;
    uwsgi_temp_path $run/nginx;
    scgi_temp_path $run/nginx;
    include /etc/nginx/mime.types;
    server {
        listen 127.0.0.1:$port;
        root $root/site;
        location / {
            index Default.aspx;
            fastcgi_index Default.aspx;
            fastcgi_pass 127.0.0.1:$fastcgi_port;
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
        }
    }
}
CONF
    MONO_IOMAP=all nohup fastcgi-mono-server4 /applications=/:"$root/site/" /socket=tcp:127.0.0.1:$fastcgi_port \
        > "$run/fastcgi.log" 2>&1 &
    echo $! > "$run/fastcgi.pid"
    nginx -c "$run/nginx.conf"
    for i in $(seq 1 120); do
        curl -sf -o /dev/null "http://127.0.0.1:$port/Default.aspx" && return 0
        sleep 1
    done
    echo "the site did not answer; see $run/fastcgi.log" >&2
    return 1
}

"$1"
