#!/usr/bin/env bash
# Stops a stand-in web started by start.sh: the one SITES_PID names (set by sourcing start.sh), else the last started.
run="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)/.run"
pid="${SITES_PID:-$(cat "$run/sites.pid" 2>/dev/null)}"
[ -n "$pid" ] || exit 0
for inst in "$run"/server.*; do
  if [ "$(cat "$inst/pid" 2>/dev/null)" = "$pid" ]; then
    kill "$pid" 2>/dev/null
    rm -rf "$inst"
  fi
done
