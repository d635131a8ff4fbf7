#!/usr/bin/env bash
# Builds src, starts PostgreSQL, fastcgi-mono-server4 and nginx in the background, and prints the address.
# Run again, it replaces what it started before.
set -e
cd "$(dirname "$0")"
root=$(pwd)
run=/tmp/dravelin
mkdir -p "$run"

dotnet build src -nologo -v q

service postgresql start >/dev/null
until su postgres -c "pg_isready -q"; do sleep 1; done
if [ -z "$(su postgres -c "psql -tAc \"SELECT 1 FROM pg_roles WHERE rolname='mobi'\"")" ]; then
    su postgres -c "psql -c \"CREATE ROLE mobi LOGIN PASSWORD 'mobi'\""
fi
if [ -z "$(su postgres -c "psql -tAc \"SELECT 1 FROM pg_database WHERE datname='mobidb'\"")" ]; then
    su postgres -c "createdb -O mobi mobidb"
fi

[ -f "$run/nginx.pid" ] && kill "$(cat "$run/nginx.pid")" 2>/dev/null || true
[ -f "$run/mono.pid" ] && kill "$(cat "$run/mono.pid")" 2>/dev/null || true
sleep 1

cat > "$run/nginx.conf" <<CONF
pid $run/nginx.pid;
error_log $run/nginx-error.log;
events {}
http {
    access_log off;
    server {
        listen 8080;
        root $root/src;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
            fastcgi_pass 127.0.0.1:9000;
        }
    }
}
CONF

nohup fastcgi-mono-server4 /applications=/:"$root/src" /socket=tcp:127.0.0.1:9000 > "$run/mono.log" 2>&1 &
echo $! > "$run/mono.pid"
nginx -c "$run/nginx.conf"

for i in $(seq 60); do
    curl -sf -o /dev/null http://localhost:8080/Home/Login && break
    sleep 1
done
echo "Running at http://localhost:8080/"
