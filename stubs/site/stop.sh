#!/usr/bin/env bash
# Stops what start.sh started (see README), by process id.
PORT=${PORT:-8080}
SITE_DIR=${SITE_DIR:-/tmp/ralbevik-site-$PORT}
for pid in "$SITE_DIR/nginx.pid" "$SITE_DIR/fastcgi.pid"; do
    if [ -f "$pid" ]; then
        id=$(cat "$pid")
        kill "$id" 2>/dev/null
        while kill -0 "$id" 2>/dev/null; do sleep 0.2; done
        rm -f "$pid"
    fi
done
exit 0
