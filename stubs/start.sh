#!/usr/bin/env bash
# Starts WebHelper with the stand-ins it needs on this machine: builds the solution, starts the
# SQL Server stand-in and the web sites stand-in, waits until both listen, runs WebHelper.exe under
# Mono from run/ (which holds app.xml and the explorer.exe and Updater.exe stand-ins) with
# http_proxy pointing at the web stand-in, and stops the stand-ins when the program ends.
# Usage: bash stubs/start.sh   (needs an X display: DISPLAY=:99 after `Xvfb :99 &`)
set -euo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
cd "$root"
dotnet build WebHelper.sln -nologo -v q
run="$root/run"
mkdir -p "$run"
cp -r WebHelper/bin/Debug/net48/. "$run/"
cp stubs/Explorer/bin/Debug/net48/explorer.exe stubs/Updater/bin/Debug/net48/Updater.exe "$run/"

pids=()
trap 'kill "${pids[@]}" 2>/dev/null || true' EXIT
# start LOG COMMAND...: runs a stand-in in the background and waits for its "listening on" line.
start() {
  local log=$1; shift
  "$@" > "$log" 2>&1 &
  pids+=($!)
  for _ in $(seq 150); do
    grep -q "^listening on" "$log" && return 0
    sleep 0.2
  done
  echo "not started: $*"; cat "$log"; exit 1
}
start "$run/sqlserver.log" dotnet stubs/SqlServer/bin/Debug/net10.0/SqlServerStandIn.dll --port 1433 --db "$run/webhelper.db"
start "$run/websites.log" dotnet stubs/WebSites/bin/Debug/net10.0/WebSitesStandIn.dll --port 3128

cd "$run"
http_proxy=http://127.0.0.1:3128 no_proxy=127.0.0.1,localhost mono WebHelper.exe
