#!/usr/bin/env bash
# Builds and starts the program, with the sync stand-in of stubs/ on 127.0.0.1:8808 when none
# answers there, under $DISPLAY or a new Xvfb when there is none.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build src/DeskList.csproj -v q -nologo
mkdir -p ~/.mono/registry/CurrentUser/software/microsoft/windows/currentversion/run
if ! python3 -c 'import socket; socket.create_connection(("127.0.0.1", 8808), 1)' 2>/dev/null; then
    python3 stubs/sync_server.py --port 8808 &
    sleep 1
fi
if [ -z "${DISPLAY:-}" ]; then
    Xvfb :77 -screen 0 1280x1024x24 &
    export DISPLAY=:77
fi
cd src/bin/Debug/net48
http_proxy=http://127.0.0.1:8808 exec mono "To-Do DeskList.exe"
