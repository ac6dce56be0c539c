#!/usr/bin/env bash
# Starts SE with its stand-ins, all on loopback ports (the same as in src/Web.config):
#   SQL Server stand-in 14330 (stubs/SqlServer, database run/SEDB.db, schema src/App_Data/SEDB.sql when new),
#   mail server 2525 (aiosmtpd, messages in run/mail), mono FastCGI 9001 serving / (src) and /Sso (stubs/Sso),
#   nginx 8080 in front.   Usage: bash run.sh [--no-build] | bash run.sh stop
#   SE_RUN names another folder for run/ (the database, mail, logs and pids): the tests set it.
set -eu
root=$(cd "$(dirname "$0")" && pwd)
run="${SE_RUN:-$root/run}"
mkdir -p "$run/mail/tmp" "$run/mail/new" "$run/mail/cur" "$run/nginx"

stop() {
  for p in nginx fastcgi smtp sql; do
    if [ -f "$run/$p.pid" ]; then
      pid=$(cat "$run/$p.pid"); kill "$pid" 2>/dev/null || true; rm -f "$run/$p.pid"
      # the ports are free only once the server has ended
      for _ in $(seq 1 50); do kill -0 "$pid" 2>/dev/null || break; sleep 0.2; done
    fi
  done
}
if [ "${1:-}" = "stop" ]; then stop; exit 0; fi
[ "${1:-}" = "--no-build" ] || dotnet build "$root/SE.slnx" -v q -nologo
stop

wait_port() { for _ in $(seq 1 120); do (exec 3<>/dev/tcp/127.0.0.1/$1) 2>/dev/null && return 0; sleep 0.5; done; echo "port $1 did not open" >&2; return 1; }

dotnet "$root/stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll" --port 14330 --db "$run/SEDB.db" \
  --schema "$root/src/App_Data/SEDB.sql" > "$run/sql.log" 2>&1 &
echo $! > "$run/sql.pid"
# aiosmtpd refuses lines over 1,000 bytes, which a company mail server takes (the report mail's table is one line).
/usr/bin/python3 -c 'import aiosmtpd.smtp, aiosmtpd.main; aiosmtpd.smtp.SMTP.line_length_limit = 1 << 20; aiosmtpd.main.main()' \
  -n -l 127.0.0.1:2525 -c aiosmtpd.handlers.Mailbox "$run/mail" > "$run/smtp.log" 2>&1 &
echo $! > "$run/smtp.pid"
MONO_IOMAP=all fastcgi-mono-server4 "/applications=/:$root/src/,/Sso:$root/stubs/Sso/" \
  /socket=tcp:127.0.0.1:9001 > "$run/fastcgi.log" 2>&1 &
echo $! > "$run/fastcgi.pid"
cat > "$run/nginx.conf" <<CONF
daemon off;
worker_processes 1;
pid $run/nginx/nginx.pid;
error_log $run/nginx/error.log;
events { worker_connections 64; }
http {
  access_log off;
  client_body_temp_path $run/nginx/body;
  fastcgi_temp_path $run/nginx/fastcgi;
  proxy_temp_path $run/nginx/proxy;
  uwsgi_temp_path $run/nginx/uwsgi;
  scgi_temp_path $run/nginx/scgi;
  client_max_body_size 50m;
  server {
    listen 127.0.0.1:8080;
    # Mono's FastCGI server sends text/html without the charset that Web.config's globalization asks for.
    charset utf-8;
    root $root/src;
    location / {
      fastcgi_pass 127.0.0.1:9001;
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
    }
  }
}
CONF
nginx -c "$run/nginx.conf" > "$run/nginx.log" 2>&1 &
echo $! > "$run/nginx.pid"
wait_port 14330; wait_port 2525; wait_port 9001; wait_port 8080
echo "SE is running: open http://127.0.0.1:8080/ (sign in as admin); stop with: bash run.sh stop"
