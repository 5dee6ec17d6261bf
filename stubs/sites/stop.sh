#!/usr/bin/env bash
# Stops the stand-in web started by start.sh (the process whose id is in stubs/sites/.run/sites.pid).
run="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)/.run"
pid="$(cat "$run/sites.pid" 2>/dev/null)"
[ -n "$pid" ] && kill "$pid" 2>/dev/null
rm -f "$run/sites.pid" "$run/port"
