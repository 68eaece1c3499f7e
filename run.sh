#!/bin/bash
# Builds the site and serves it at http://127.0.0.1:8080/Default.aspx until stopped.
# ./run.sh SERIAL also starts the reader stand-in with that serial number (14 hex digits).
cd "$(dirname "$0")" || exit 1
dotnet build src || exit 1
gcc -shared -fPIC -o src/bin/libCFNetApi.so stubs/CFNetApi.c || exit 1
trap 'kill $(jobs -p) 2>/dev/null' EXIT
trap exit INT TERM
if [ -n "$1" ]; then python3 stubs/reader.py 60000 "$1" & fi
LD_LIBRARY_PATH="$PWD/src/bin" fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=tcp:127.0.0.1:9000 &
nginx -p "$PWD/" -c nginx.conf &
wait
