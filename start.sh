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
export MSBUILDDISABLENODEREUSE=1 DOTNET_CLI_TELEMETRY_OPTOUT=1 DOTNET_NOLOGO=1
for pidfile in "$RUN"/*.pid; do
  [ -f "$pidfile" ] || continue
  pid=$(cat "$pidfile")
  kill "$pid" 2>/dev/null || true
  for i in $(seq 100); do kill -0 "$pid" 2>/dev/null || break; sleep 0.2; done
  rm -f "$pidfile"
done

dotnet build src/WcfService1.csproj -c Release -nologo -v q --disable-build-servers
dotnet build stubs/SqlServer/SqlServer.csproj -c Release -nologo -v q --disable-build-servers

# the mail stand-in, with a certificate for localhost that Mono trusts (its own subject, so that Mono does not
# check it against the certificate of an earlier checkout)
mkdir -p "$RUN/mail"
if [ ! -f "$RUN/mail-cert.pem" ]; then
  openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "/O=mail stand-in $(date +%s%N)/CN=localhost" -addext subjectAltName=DNS:localhost \
    -keyout "$RUN/mail-key.pem" -out "$RUN/mail-cert.pem" 2>/dev/null
  cert-sync "$RUN/mail-cert.pem" >/dev/null
fi
nohup /usr/bin/python3 stubs/MailServer/mail_server.py "$RUN/mail-cert.pem" "$RUN/mail-key.pem" "$RUN/mail" \
  >"$RUN/mail.log" 2>&1 &
echo $! >"$RUN/mail.pid"

# MariaDB in its own data folder, with the schema loaded
[ -d "$RUN/mariadb" ] || mariadb-install-db --datadir="$RUN/mariadb" --user=root >"$RUN/mariadb-install.log" 2>&1
nohup mariadbd --no-defaults --datadir="$RUN/mariadb" --socket="$RUN/mariadb.sock" --port=3307 \
  --bind-address=127.0.0.1 --user=root --pid-file="$RUN/mariadb.pid" >"$RUN/mariadb.log" 2>&1 &
for i in $(seq 60); do mariadb-admin --socket="$RUN/mariadb.sock" ping >/dev/null 2>&1 && break; sleep 1; done
mariadb --socket="$RUN/mariadb.sock" <<SQL
CREATE DATABASE IF NOT EXISTS BACK_END;
CREATE USER IF NOT EXISTS 'backend'@'127.0.0.1' IDENTIFIED BY 'backend';
GRANT ALL ON BACK_END.* TO 'backend'@'127.0.0.1';
SQL
mariadb --socket="$RUN/mariadb.sock" BACK_END <db/schema.sql

# the SQL Server stand-in, at the port Web.config's DATABASE_DB names
SQL_PORT=$(grep -o 'Data Source=127.0.0.1,[0-9]*' src/Web.config | cut -d, -f2)
nohup dotnet stubs/SqlServer/bin/Release/net10.0/SqlServer.dll "$SQL_PORT" \
  "Server=127.0.0.1;Port=3307;User ID=backend;Password=backend;Database=BACK_END" >"$RUN/sqlserver.log" 2>&1 &
echo $! >"$RUN/sqlserver.pid"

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
for i in $(seq 90); do
  if curl -sf http://127.0.0.1:8080/Service1.svc/Get_STATE_Dropdown | grep -q '"CODE":"200"'; then
    echo "service up at http://127.0.0.1:8080/Service1.svc/"
    exit 0
  fi
  sleep 1
done
echo "the service did not come up; logs are in $RUN" >&2
exit 1
