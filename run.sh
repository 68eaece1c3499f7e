#!/bin/bash
# Builds the site and serves it at http://127.0.0.1:8080/Default.aspx until stopped.
cd "$(dirname "$0")" || exit 1
dotnet build src || exit 1
trap 'kill $(jobs -p) 2>/dev/null' EXIT
trap exit INT TERM
fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=tcp:127.0.0.1:9000 &
nginx -p "$PWD/" -c nginx.conf &
wait
