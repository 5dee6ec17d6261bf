#!/usr/bin/env bash
# Builds the solution and runs its tests against the stand-in web (stubs/sites), which it starts first
# when present and stops at the end. Prints "N passed, N failed" last.
set -uo pipefail
cd "$(dirname "$0")"
if [ -f stubs/sites/start.sh ]; then
  source stubs/sites/start.sh || { echo "stand-in web did not start"; exit 1; }
  trap 'bash stubs/sites/stop.sh >/dev/null 2>&1 || true' EXIT
fi
log=$(mktemp)
dotnet test SymeLio.sln "$@" 2>&1 | tee "$log"
rc=${PIPESTATUS[0]}
grep -oE "(Passed|Failed): +[0-9]+" "$log" | awk '{n[$1]+=$2} END {print n["Passed:"]+0 " passed, " n["Failed:"]+0 " failed"}' 
exit $rc
