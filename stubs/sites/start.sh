#!/usr/bin/env bash
# Builds and starts the stand-in web (stubs/sites) in the background on the loopback address, waits until it
# listens, and sets the standard proxy environment that sends all of the app's traffic to it:
#   source stubs/sites/start.sh      exports HTTP_PROXY, HTTPS_PROXY (and lower-case forms), an empty NO_PROXY,
#                                    and SSL_CERT_FILE (a bundle holding only the stand-in's own CA)
#   bash stubs/sites/start.sh        prints those export lines; they are also in stubs/sites/.run/env
# Stop it with stubs/sites/stop.sh. Optional: SITES_PORT chooses the port (default: a free one).
sites_start() {
  local here run pid port i
  here="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
  run="$here/.run"
  mkdir -p "$run"
  pid="$(cat "$run/sites.pid" 2>/dev/null)"
  if [ -z "$pid" ] || ! kill -0 "$pid" 2>/dev/null; then
    dotnet build "$here/Sites.csproj" -c Release -o "$run/bin" -nologo -v q >"$run/build.log" 2>&1 || { cat "$run/build.log" >&2; return 1; }
    rm -f "$run/port"
    nohup dotnet "$run/bin/Sites.dll" "$run" ${SITES_PORT:-} >"$run/sites.log" 2>&1 &
    pid=$!
    echo "$pid" >"$run/sites.pid"
  fi
  for i in $(seq 1 150); do
    port="$(cat "$run/port" 2>/dev/null)"
    if [ -n "$port" ] && (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null; then break; fi
    kill -0 "$pid" 2>/dev/null || { cat "$run/sites.log" >&2; return 1; }
    port=""
    sleep 0.2
  done
  [ -n "$port" ] || { echo "stand-in web did not start listening" >&2; return 1; }
  cat >"$run/env" <<ENV
export HTTP_PROXY=http://127.0.0.1:$port HTTPS_PROXY=http://127.0.0.1:$port
export http_proxy=http://127.0.0.1:$port https_proxy=http://127.0.0.1:$port
export NO_PROXY= no_proxy=
export SSL_CERT_FILE=$run/ca.pem
ENV
  . "$run/env"
}
if [ "${BASH_SOURCE[0]}" != "$0" ]; then
  sites_start
else
  sites_start && cat "$(cd "$(dirname "$0")" && pwd)/.run/env"
fi
