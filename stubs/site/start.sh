#!/usr/bin/env bash
# Starts the example site (see README): builds if needed, copies the module's content into the
# site, starts fastcgi-mono-server4 and nginx on 127.0.0.1:$PORT (default 8080).
set -e
REPO=$(cd "$(dirname "$0")/../.." && pwd)
PORT=${PORT:-8080}
SITE_DIR=${SITE_DIR:-/tmp/ralbevik-site-$PORT}
BIN="$REPO/src/bin/Debug/net48"
if [ -z "$NO_BUILD" ]; then
    flock /tmp/ralbevik-build.lock dotnet build "$REPO/src" -nologo -v q
fi
bash "$(dirname "$0")/stop.sh" 2>/dev/null || true
rm -rf "$SITE_DIR/bin" "$SITE_DIR/DesktopModules"
mkdir -p "$SITE_DIR/bin" "$SITE_DIR/DesktopModules/RalbeVik" "$SITE_DIR/tmp" "$SITE_DIR/App_Data/mail" "$SITE_DIR/Portals/0"
cp -r "$REPO/stubs/site/Default.aspx" "$REPO/stubs/site/controls" "$SITE_DIR/"
sed "s/127.0.0.1:8080/127.0.0.1:$PORT/" "$REPO/stubs/site/web.config" > "$SITE_DIR/web.config"
sed "s#SITE_DIR#$SITE_DIR#g; s/FASTCGI_PORT/$((PORT + 1000))/; s/PORT/$PORT/" "$REPO/stubs/site/nginx.conf" > "$SITE_DIR/nginx.conf"
cp "$BIN"/*.dll "$SITE_DIR/bin/"
cp -r "$REPO/src/Content/." "$SITE_DIR/DesktopModules/RalbeVik/"
cd "$SITE_DIR"
nohup fastcgi-mono-server4 /applications=/:"$SITE_DIR" /socket=tcp:127.0.0.1:$((PORT + 1000)) > "$SITE_DIR/fastcgi.log" 2>&1 &
echo $! > "$SITE_DIR/fastcgi.pid"
nginx -c "$SITE_DIR/nginx.conf" -p "$SITE_DIR"
for i in $(seq 1 120); do
    curl -s -o /dev/null -w "%{http_code}" "http://127.0.0.1:$PORT/Default.aspx" | grep -q "^200" && break
    [ "$i" = 120 ] && { echo "The site did not start: see $SITE_DIR/fastcgi.log"; exit 1; }
    sleep 1
done
echo "Jobs: http://127.0.0.1:$PORT/Default.aspx?tabid=51"
echo "Job:  http://127.0.0.1:$PORT/Default.aspx?tabid=52&lid=1"
echo "Home: http://127.0.0.1:$PORT/Default.aspx?tabid=53"
