#!/bin/bash
# Starts the site on http://127.0.0.1:8080/ (run as root): MariaDB (database timeattendance, user ta/ta,
# loaded from db/schema.sql and db/seed.sql when empty), the build into web/bin/, fastcgi-mono-server4 on
# 127.0.0.1:9000 and nginx on 127.0.0.1:8080. Logs and pid files are in .run/.
#   bash start.sh         start (or restart the web server)
#   bash start.sh fresh   the same on a freshly loaded database
#   bash start.sh stop    stop the web server and the server stand-ins it started (MariaDB stays up)
# The stand-ins for the outside servers (stubs/servers/, Python 3): the mail sink on 127.0.0.1:2525 (mails kept
# in .run/mail/), the SMS gateway on :8091 (.run/sms/sms.log), the licence server on :8092 (refuses), the
# directory (LDAP) on :10389 (knows no user) and the FTP receiver on :2121 (files kept in .run/ftp/).
set -e
cd "$(dirname "$0")"
# Open files of the caller (e.g. the lock of `flock /tmp/ta-build.lock bash start.sh`) must not pass on to the
# servers started below: they would hold the lock for as long as they run.
for fd in $(ls /proc/$$/fd); do [ "$fd" -gt 2 ] && [ "$fd" -ne 255 ] && eval "exec $fd>&-"; done
ROOT=$(pwd) RUN=$(pwd)/.run
SERVERS="smtp_sink sms_gateway licence_server ldap_server ftp_receiver"
export PATH=$PATH:/usr/sbin:/sbin MONO_IOMAP=all DEBIAN_FRONTEND=noninteractive

stop_web() {
  for name in nginx fastcgi $SERVERS; do
    [ -f "$RUN/$name.pid" ] || continue
    pid=$(cat "$RUN/$name.pid")
    kill "$pid" 2>/dev/null && for i in $(seq 50); do kill -0 "$pid" 2>/dev/null || break; sleep 0.2; done
    kill -9 "$pid" 2>/dev/null || true
    rm -f "$RUN/$name.pid"
  done
}
if [ "$1" = stop ]; then stop_web; exit 0; fi
start_servers() {
  PY=/usr/bin/python3; [ -x $PY ] || PY=python3
  while read -r name args; do
    setsid nohup $PY "stubs/servers/$name.py" $args >"$RUN/$name.log" 2>&1 </dev/null &
    echo $! >"$RUN/$name.pid"
  done <<LIST
smtp_sink 2525 .run/mail
sms_gateway 8091 .run/sms
licence_server 8092
ldap_server 10389
ftp_receiver 2121 .run/ftp
LIST
}

# Packages, only when something is missing.
for cmd in mono mcs fastcgi-mono-server4 nginx mysqld_safe mariadb python3; do
  command -v $cmd >/dev/null || missing=1
done
if [ -n "$missing" ]; then
  apt-get update
  apt-get install -y mono-devel mono-fastcgi-server4 nginx-light mariadb-server python3
fi

# MariaDB.
if ! mariadb-admin ping --silent >/dev/null 2>&1; then
  service mariadb start >/dev/null 2>&1 || { mkdir -p /run/mysqld; chown mysql:mysql /run/mysqld; (setsid mysqld_safe >/dev/null 2>&1 &); }
  for i in $(seq 60); do mariadb-admin ping --silent >/dev/null 2>&1 && break; sleep 1; done
  mariadb-admin ping --silent >/dev/null || { echo "MariaDB does not answer"; exit 1; }
fi
[ "$1" = fresh ] && mariadb -e "DROP DATABASE IF EXISTS timeattendance"
mariadb -e "CREATE DATABASE IF NOT EXISTS timeattendance CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci;
  CREATE USER IF NOT EXISTS 'ta'@'localhost' IDENTIFIED BY 'ta';
  CREATE USER IF NOT EXISTS 'ta'@'127.0.0.1' IDENTIFIED BY 'ta';
  GRANT ALL ON timeattendance.* TO 'ta'@'localhost', 'ta'@'127.0.0.1';"
tables=$(mariadb -N -e "SELECT COUNT(*) FROM information_schema.tables WHERE table_schema='timeattendance'")
if [ "$tables" = 0 ]; then
  for f in db/schema.sql db/seed.sql; do
    if [ -f $f ]; then echo "loading $f"; mariadb --default-character-set=utf8mb4 timeattendance < $f; else echo "warning: $f is missing"; fi
  done
fi

# Build, then (re)start the web server and the server stand-ins.
stop_web
mkdir -p "$RUN"
start_servers
dotnet build TimeAttendance.csproj -c Release -nologo -v q
mkdir -p "$RUN/tmp"
setsid nohup fastcgi-mono-server4 --applications="/:$ROOT/web" --socket=tcp:127.0.0.1:9000 \
  --logfile="$RUN/fastcgi.log" --loglevels=Standard >"$RUN/fastcgi.out" 2>&1 </dev/null &
echo $! >"$RUN/fastcgi.pid"
cat >"$RUN/nginx.conf" <<EOF
user root;
worker_processes 2;
pid "$RUN/nginx.pid";
error_log "$RUN/nginx-error.log";
events { worker_connections 256; }
http {
  access_log "$RUN/nginx-access.log";
  client_body_temp_path "$RUN/tmp/body";
  fastcgi_temp_path "$RUN/tmp/fastcgi";
  proxy_temp_path "$RUN/tmp/proxy";
  uwsgi_temp_path "$RUN/tmp/uwsgi";
  scgi_temp_path "$RUN/tmp/scgi";
  client_max_body_size 50m;
  server {
    listen 127.0.0.1:8080;
    root "$ROOT/web";
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
      fastcgi_pass 127.0.0.1:9000;
      fastcgi_read_timeout 600s;
    }
  }
}
EOF
nginx -e "$RUN/nginx-error.log" -c "$RUN/nginx.conf"

# The first request compiles markup: wait for it.
echo "waiting for http://127.0.0.1:8080/Index.aspx (the first request compiles, allow a few minutes)"
for i in $(seq 300); do
  code=$(curl -s -o /dev/null -w '%{http_code}' --max-time 600 http://127.0.0.1:8080/Index.aspx || true)
  case $code in 000|502|503|504) sleep 1 ;; *) break ;; esac
done
case $code in
  200) echo "site running at http://127.0.0.1:8080/Index.aspx (logs in $RUN/)" ;;
  000|502|503|504) echo "the site did not answer (HTTP $code): see $RUN/fastcgi.out and $RUN/nginx-error.log"; exit 1 ;;
  *) echo "warning: http://127.0.0.1:8080/Index.aspx answered HTTP $code: see $RUN/fastcgi.out" ;;
esac
