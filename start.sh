#!/usr/bin/env bash
# Serves the built site (src/, or the folder given) on http://127.0.0.1:$PORT (8080 unless set)
# through nginx and Mono's FastCGI server, both on loopback, until stopped; then ends both.
set -u
site=$(cd "${1:-$(dirname "$0")/src}" && pwd)
port=${PORT:-8080}
run=$(mktemp -d)
cat > "$run/nginx.conf" <<CONF
daemon off;
pid $run/nginx.pid;
events {}
http {
    access_log off;
    client_body_temp_path $run;
    fastcgi_temp_path $run;
    server {
        listen 127.0.0.1:$port;
        root $site;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
            fastcgi_pass 127.0.0.1:$((port + 1));
        }
    }
}
CONF
fastcgi-mono-server4 /applications=/:"$site" /socket=tcp:127.0.0.1:$((port + 1)) &
mono=$!
nginx -e "$run/error.log" -c "$run/nginx.conf" &
web=$!
trap 'kill $web $mono 2>/dev/null' INT TERM
wait -n
kill $web $mono 2>/dev/null
wait
rm -rf "$run"
