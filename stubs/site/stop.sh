#!/usr/bin/env bash
# Stops what start.sh started (see README), by process id.
PORT=${PORT:-8080}
SITE_DIR=${SITE_DIR:-/tmp/ralbevik-site-$PORT}
for pid in "$SITE_DIR/nginx.pid" "$SITE_DIR/fastcgi.pid"; do
    [ -f "$pid" ] && kill "$(cat "$pid")" 2>/dev/null
    rm -f "$pid"
done
exit 0
