#!/usr/bin/env bash
# Stops what ./start.sh started: Apache (with its mod-mono-server) and the SQL Server stand-in.
cd "$(dirname "$0")"
RUN=${RUN_DIR:-/var/tmp/import-screen}
if [ -f "$RUN/httpd.pid" ]; then
  /usr/sbin/apache2 -f "$RUN/httpd.conf" -k stop
  for _ in $(seq 20); do [ -f "$RUN/httpd.pid" ] || break; sleep 0.5; done
fi
pkill -f "mod-mono-server4.exe --filename $RUN/home/mod-mono-server" || true
if [ -f "$RUN/tds.pid" ]; then
  pid=$(cat "$RUN/tds.pid")
  kill "$pid" 2>/dev/null
  for _ in $(seq 20); do kill -0 "$pid" 2>/dev/null || break; sleep 0.5; done
fi
rm -f "$RUN/tds.pid"
exit 0
