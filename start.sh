#!/bin/bash
# Builds, makes the database when absent, and serves the site on 127.0.0.1:$ETM_PORT (default 8080)
# with fastcgi-mono-server4 behind nginx, until stopped.
set -e
cd "$(dirname "$0")"
./build.sh
[ -f src/App_Data/eTimeMate.db ] || sqlite3 src/App_Data/eTimeMate.db < src/App_Data/eTimeMate.sql
PORT=${ETM_PORT:-8080}
FCGI_PORT=$(python3 -c 'import socket; s = socket.socket(); s.bind(("127.0.0.1", 0)); print(s.getsockname()[1])')
RUN=$(mktemp -d)
chmod 755 "$RUN"
cat > "$RUN/nginx.conf" <<CONF
daemon off;
pid $RUN/nginx.pid;
error_log $RUN/error.log;
events {}
http {
    access_log off;
    client_body_temp_path $RUN/body;
    fastcgi_temp_path $RUN/fastcgi;
    proxy_temp_path $RUN/proxy;
    uwsgi_temp_path $RUN/uwsgi;
    scgi_temp_path $RUN/scgi;
    server {
        listen 127.0.0.1:$PORT;
        root $PWD/src;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_pass 127.0.0.1:$FCGI_PORT;
        }
    }
}
CONF
trap 'kill $(jobs -p) 2>/dev/null; rm -rf "$RUN"' EXIT
trap 'exit 0' INT TERM
fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=tcp:127.0.0.1:$FCGI_PORT > "$RUN/fastcgi.log" 2>&1 &
nginx -c "$RUN/nginx.conf" -e "$RUN/error.log" &
echo "eTimeMate: http://127.0.0.1:$PORT/Reports/CustomizeReport.aspx"
wait
