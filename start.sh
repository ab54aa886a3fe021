#!/bin/bash
# Starts the school management site: builds if needed, makes the database from
# App_Data/Schema.sql when it is missing, starts the SMS gateway stand-in, then
# fastcgi-mono-server4 behind nginx on 127.0.0.1. Ctrl-C stops it all.
#   ./start.sh [site folder, default src]    PORT (8080) and FCGI_PORT (9000) may be set.
set -e
ROOT="$(cd "$(dirname "$0")" && pwd)"
APP="$(cd "${1:-$ROOT/src}" && pwd)"
PORT="${PORT:-8080}"
FCGI_PORT="${FCGI_PORT:-9000}"
SMS_PORT="$(sed -n 's|.*key="SmsGatewayUrl" value="http://127.0.0.1:\([0-9]*\)/.*|\1|p' "$APP/Web.config")"

DLL="$APP/bin/SchoolManagementSystem.dll"
if [ ! -f "$DLL" ] || [ -n "$(find "$ROOT/src" "$ROOT/stubs" \( -name '*.cs' -o -name '*.csproj' -o -name '*.edmx' \) -newer "$DLL" | head -1)" ]; then
    dotnet build "$ROOT/src/SchoolManagementSystem.csproj" -nologo -v q
    [ "$APP" = "$ROOT/src" ] || cp "$ROOT/src/bin/"*.dll "$APP/bin/"
fi
if [ ! -f "$APP/App_Data/School.db" ]; then
    sqlite3 "$APP/App_Data/School.db" < "$APP/App_Data/Schema.sql"
fi

RUN="$(mktemp -d)"
mkdir -p "$RUN/body" "$RUN/fastcgi" "$RUN/proxy" "$RUN/uwsgi" "$RUN/scgi"
sed -e "s|@RUN@|$RUN|g" -e "s|@APP@|$APP|g" -e "s|@PORT@|$PORT|g" -e "s|@FCGI@|$FCGI_PORT|g" "$ROOT/nginx.conf" > "$RUN/nginx.conf"

pids=()
stop() { kill "${pids[@]}" 2>/dev/null; wait 2>/dev/null; rm -rf "$RUN"; }
trap 'stop; exit 0' INT TERM
trap stop EXIT

python3 "$ROOT/stubs/sms_gateway.py" "$SMS_PORT" "$APP/App_Data/Sms.txt" & pids+=($!)
fastcgi-mono-server4 /applications=/:"$APP"/ /socket=tcp:127.0.0.1:"$FCGI_PORT" > "$RUN/fastcgi.log" 2>&1 & pids+=($!)
nginx -c "$RUN/nginx.conf" -p "$RUN" & pids+=($!)
echo "School management system: http://127.0.0.1:$PORT/ (sign in as admin / admin; Ctrl-C stops)"
wait
