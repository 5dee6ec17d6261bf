#!/usr/bin/env bash
# Builds the solution, starts the stand-in web (stubs/sites), points the app's traffic at it and runs the tests;
# stops the stand-in web at the end. Prints "N passed, N failed" last.
set -uo pipefail
cd "$(dirname "$0")"
dotnet build SymeLio.sln -nologo -v q "$@" || exit 1
source stubs/sites/start.sh || { echo "stand-in web did not start"; exit 1; }
trap 'bash stubs/sites/stop.sh >/dev/null 2>&1 || true' EXIT
log=$(mktemp)
dotnet test SymeLio.sln --no-build "$@" 2>&1 | tee "$log"
rc=${PIPESTATUS[0]}
grep -oE "(Passed|Failed): +[0-9]+" "$log" | awk '{n[$1]+=$2} END {print n["Passed:"]+0 " passed, " n["Failed:"]+0 " failed"}'
exit $rc
