#!/usr/bin/env bash
# Serves src/ with fastcgi-mono-server4 behind nginx on 127.0.0.1:${PORT:-8080} until stopped (Ctrl-C).
set -euo pipefail
cd "$(dirname "$0")"
PORT=${PORT:-8080}
FCGI_PORT=${FCGI_PORT:-9001}
SITE=$(pwd)/src
RUN=${RUN:-$(pwd)/.run}
export MONO_IOMAP=all
if [ ! -f src/bin/Welririx.CDR.TradeLicense.dll ] || [ -n "$(find src stubs -name '*.cs' -newer src/bin/Welririx.CDR.TradeLicense.dll -print -quit)" ]; then
    flock "${TMPDIR:-/tmp}/tradelicense-build.lock" dotnet build src/Welririx.CDR.TradeLicense.csproj -nologo -v q
fi
mkdir -p "$RUN"
cat > "$RUN/nginx.conf" <<CONF
worker_processes 1; pid $RUN/nginx.pid; error_log $RUN/nginx-error.log; events { worker_connections 64; }
http { include /etc/nginx/mime.types; access_log $RUN/nginx-access.log;
  client_body_temp_path $RUN/tmp-body; fastcgi_temp_path $RUN/tmp-fcgi; proxy_temp_path $RUN/tmp-proxy;
  uwsgi_temp_path $RUN/tmp-uwsgi; scgi_temp_path $RUN/tmp-scgi;
  server { listen 127.0.0.1:$PORT; root $SITE;
    location / { index Default.aspx; fastcgi_index Default.aspx; fastcgi_pass 127.0.0.1:$FCGI_PORT;
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name; fastcgi_param PATH_INFO ""; } } }
CONF
fastcgi-mono-server4 /socket=tcp:127.0.0.1:$FCGI_PORT /applications=/:$SITE /root=$SITE > "$RUN/fcgi.log" 2>&1 < /dev/null &
FCGI=$!
nginx -c "$RUN/nginx.conf" -p "$RUN/"
stop() { kill -QUIT "$(cat "$RUN/nginx.pid")" 2>/dev/null || true; kill "$FCGI" 2>/dev/null || true; }
trap stop EXIT INT TERM
echo "Serving http://127.0.0.1:$PORT/ (Ctrl-C stops)"
wait "$FCGI"
