#!/usr/bin/env bash
# Starts the program: the server stand-in (stubs/Backend) in the background, then the phone
# (stubs/Host) in the foreground, reading commands from standard input. The server stops with it.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build Selbetra.sln -v q -nologo >&2
url="${SELBETRA_BACKEND_URL:-http://127.0.0.1:5080}"
dotnet stubs/Backend/bin/Debug/net10.0/Backend.dll --urls "$url" >&2 &
backend=$!
trap 'kill $backend 2>/dev/null' EXIT
until curl -s -o /dev/null "$url/Precario/GetPrecoApp"; do sleep 0.2; done
SELBETRA_HOST="${SELBETRA_HOST:-$url/}" dotnet stubs/Host/bin/Debug/net10.0/Host.dll
