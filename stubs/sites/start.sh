#!/usr/bin/env bash
# Builds and starts a stand-in web (stubs/sites) in the background on the loopback address, waits until it
# listens, and sets the standard proxy environment that sends all of the app's traffic to it:
#   source stubs/sites/start.sh      exports HTTP_PROXY, HTTPS_PROXY (and lower-case forms), an empty NO_PROXY,
#                                    SSL_CERT_FILE (a bundle holding only the stand-in's own CA; .NET on Linux
#                                    and curl trust it, SSL_CERT_DIR with a hashed copy works too) and SITES_PID
#   bash stubs/sites/start.sh        prints those export lines; they are also in stubs/sites/.run/env
# Each call starts its own server (so parallel runs do not stop each other's); stubs/sites/stop.sh stops the one
# named by SITES_PID, else the last started. SITES_PORT chooses the port (default: a free one).
sites_start() {
  local here run inst pid port i
  here="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
  run="$here/.run"
  mkdir -p "$run"
  exec 9>"$run/lock"
  flock 9
  if [ ! -f "$run/bin/Sites.dll" ] || [ -n "$(find "$here" -maxdepth 1 \( -name '*.cs' -o -name '*.csproj' \) -newer "$run/bin/Sites.dll")" ]; then
    dotnet build "$here/Sites.csproj" -c Release -o "$run/bin" -nologo -v q >"$run/build.log" 2>&1 || { cat "$run/build.log" >&2; flock -u 9; exec 9>&-; return 1; }
  fi
  inst="$(mktemp -d "$run/server.XXXXXX")"
  nohup dotnet "$run/bin/Sites.dll" "$run" "$inst" ${SITES_PORT:-} >"$inst/sites.log" 2>&1 &
  pid=$!
  echo "$pid" >"$inst/pid"
  for i in $(seq 1 150); do
    port="$(cat "$inst/port" 2>/dev/null)"
    if [ -n "$port" ] && (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null; then break; fi
    kill -0 "$pid" 2>/dev/null || break
    port=""
    sleep 0.2
  done
  flock -u 9
  exec 9>&-
  [ -n "$port" ] || { cat "$inst/sites.log" >&2; echo "stand-in web did not start listening" >&2; return 1; }
  echo "$pid" >"$run/sites.pid"
  cat >"$run/env" <<ENV
export HTTP_PROXY=http://127.0.0.1:$port HTTPS_PROXY=http://127.0.0.1:$port
export http_proxy=http://127.0.0.1:$port https_proxy=http://127.0.0.1:$port
export NO_PROXY= no_proxy=
export SSL_CERT_FILE=$run/ca.pem SITES_PID=$pid
ENV
  . "$run/env"
}
if [ "${BASH_SOURCE[0]}" != "$0" ]; then
  sites_start
else
  sites_start && cat "$(cd "$(dirname "$0")" && pwd)/.run/env"
fi
