#!/usr/bin/env bash
# Starts the stand-in web (stubs/sites) and the host (stubs/host) with SymeLio's MainActivity.
# Options go to the host: [--device tv|tablet|phone] [--data <folder>]; commands are read from standard input.
set -uo pipefail
cd "$(dirname "$0")"
dotnet build stubs/host/Host.csproj -nologo -v q >/dev/null || exit 1
source stubs/sites/start.sh || { echo "stand-in web did not start"; exit 1; }
trap 'bash stubs/sites/stop.sh >/dev/null 2>&1 || true' EXIT
dotnet run --no-build --project stubs/host -- "$@"
