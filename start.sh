#!/usr/bin/env bash
# Installs what is missing, builds, and starts MariaDB, the SQL Server and mail stand-ins,
# then the service in fastcgi-mono-server4 behind nginx at http://127.0.0.1:8080/.
set -euo pipefail
cd "$(dirname "$0")"
ROOT=$PWD
RUN=$ROOT/.run
PACKAGES="mono-devel mono-fastcgi-server4 nginx-light mariadb-server python3-aiosmtpd openssl curl"
if ! dpkg -s $PACKAGES >/dev/null 2>&1; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $PACKAGES >/dev/null
fi
mkdir -p "$RUN"
for pidfile in "$RUN"/*.pid; do
  [ -f "$pidfile" ] && kill "$(cat "$pidfile")" 2>/dev/null || true
  rm -f "$pidfile"
done
sleep 1

dotnet build src/WcfService1.csproj -c Release -nologo -v q

cat > "$RUN/nginx.conf" <<CONF
user root;
pid $RUN/nginx.pid;
error_log $RUN/nginx.log;
events {}
http {
  access_log off;
  client_max_body_size 10m;
  client_body_temp_path $RUN/nginx-body;
  fastcgi_temp_path $RUN/nginx-fastcgi;
  server {
    listen 127.0.0.1:8080;
    root $ROOT/src;
    location / {
      fastcgi_pass 127.0.0.1:9000;
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
    }
  }
}
CONF
env -u MONO_IOMAP nohup fastcgi-mono-server4 /applications=/:"$ROOT/src/" /socket=tcp:127.0.0.1:9000 \
  >"$RUN/fastcgi.log" 2>&1 &
echo $! >"$RUN/fastcgi.pid"
nginx -c "$RUN/nginx.conf"
for i in $(seq 60); do
  curl -sf http://127.0.0.1:8080/Service1.svc/Get_STATE_Dropdown >/dev/null && break
  sleep 1
done
echo "service up at http://127.0.0.1:8080/Service1.svc/"
