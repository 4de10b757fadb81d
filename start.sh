#!/usr/bin/env bash
# Builds the screen, then starts the SQL Server stand-in (stubs/TdsServer) and Apache with
# mod_mono serving the site on 127.0.0.1:$PORT (default 8080). Apache's workers run as www-data,
# so the site is served from a copy under $RUN_DIR (default /var/tmp/import-screen) that
# www-data owns (App_Data, for the log and customer code's files, included), wherever this
# checkout lies. Stop both with ./stop.sh.
set -euo pipefail
cd "$(dirname "$0")"
ROOT=$PWD
PORT=${PORT:-8080}
RUN=${RUN_DIR:-/var/tmp/import-screen}
SITE=$RUN/site
# The stand-in listens on the port that the site's connection string names.
SQL_PORT=$(grep -o 'Data Source=127.0.0.1,[0-9]*' Web_Root/web.config | cut -d, -f2)

dotnet build src/ImportScreen.csproj -nologo -v q
dotnet build stubs/TdsServer/TdsServer.csproj -nologo -v q -o "$RUN/tds"

mkdir -p "$SITE/App_Data" "$RUN/home"
cp -a Web_Root/. "$SITE/"
chown -R www-data:www-data "$SITE" "$RUN/home"

if ! (exec 3<>/dev/tcp/127.0.0.1/"$SQL_PORT") 2>/dev/null; then
  nohup dotnet "$RUN/tds/TdsServer.dll" --port "$SQL_PORT" --database "$RUN/import_app.db" \
    --scripts "$ROOT/db" > "$RUN/tds.log" 2>&1 &
  echo $! > "$RUN/tds.pid"
  for _ in $(seq 60); do (exec 3<>/dev/tcp/127.0.0.1/"$SQL_PORT") 2>/dev/null && break; sleep 0.5; done
fi

# Mono's OleDbConnection (the page's Excel path) throws from its finalizer, which would end the
# hosting server; a copy of it runs with the legacy policy that lets the process go on.
mkdir -p "$RUN/server"
cp /usr/lib/mono/4.5/mod-mono-server4.exe "$RUN/server/"
echo '<configuration><runtime><legacyUnhandledExceptionPolicy enabled="1" /></runtime></configuration>' \
  > "$RUN/server/mod-mono-server4.exe.config"
printf '#!/bin/sh\nexec /usr/bin/mono "%s" "$@"\n' "$RUN/server/mod-mono-server4.exe" > "$RUN/server/mod-mono-server4"
chmod 755 "$RUN/server" "$RUN/server/mod-mono-server4"

M=/usr/lib/apache2/modules
cat > "$RUN/httpd.conf" <<CONF
ServerRoot "$RUN"
LoadModule mpm_prefork_module $M/mod_mpm_prefork.so
LoadModule authz_core_module $M/mod_authz_core.so
LoadModule mime_module $M/mod_mime.so
LoadModule mono_module $M/mod_mono.so
User www-data
Group www-data
Listen 127.0.0.1:$PORT
ServerName 127.0.0.1
PidFile "$RUN/httpd.pid"
ErrorLog "$RUN/apache-error.log"
TypesConfig /etc/mime.types
DocumentRoot "$SITE"
<Directory "$SITE">
    Require all granted
</Directory>
MonoServerPath import "$RUN/server/mod-mono-server4"
MonoApplications import "/:$SITE"
MonoUnixSocket import "$RUN/home/mod-mono-server"
MonoSetEnv import MONO_IOMAP=all;HOME=$RUN/home
<Location />
    MonoSetServerAlias import
    SetHandler mono
</Location>
CONF
/usr/sbin/apache2 -f "$RUN/httpd.conf" -k start
for _ in $(seq 120); do
  curl -s -o /dev/null "http://127.0.0.1:$PORT/signin.aspx" && break; sleep 1
done
echo "import screen: http://127.0.0.1:$PORT/signin.aspx"
