#!/usr/bin/env bash
# ./run.sh build | test | start
#   build: builds every part into bin/ (and the stand-ins)
#   test:  builds, starts the stand-in servers and Xvfb, runs the tests, stops what it started
#   start: builds, lays out the run folder bin/ (pos.ini, config, seed data), starts the stand-ins and MainProject.exe
set -euo pipefail
cd "$(dirname "$0")"
ROOT=$PWD
export MONO_IOMAP=all
export SQL_PORT=${SQL_PORT:-14330} WEB_PORT=${WEB_PORT:-18080}
PIDS=()
stop_all() { for p in "${PIDS[@]}"; do kill "$p" 2>/dev/null || true; done; }
trap stop_all EXIT

build() {
  dotnet build Delivery.slnx -nologo -v q -clp:ErrorsOnly
  make -s -C stubs/native
  dotnet build stubs/WebBackend/WebBackend.csproj -nologo -v q -clp:ErrorsOnly
  dotnet build stubs/SqlServer/SqlServer.csproj -nologo -v q -clp:ErrorsOnly
}

# the run folder: settings and data the program reads next to MainProject.exe (kept once there)
layout() {
  for f in 001_MainProject/pos.ini 001_MainProject/UpdateList.xml; do
    [ -f "bin/$(basename "$f")" ] || cp "$f" bin/
  done
}

servers() {
  # the back end goes on from what was posted before (bin/web-data.json), like the database
  local data=$ROOT/stubs/WebBackend/data.json
  [ -n "${WEB_OUT:-}" ] || { WEB_OUT=$ROOT/bin/web-data.json; [ -f "$WEB_OUT" ] && data=$WEB_OUT; }
  WEB_DATA=${WEB_DATA:-$data} WEB_OUT=$WEB_OUT \
    dotnet stubs/WebBackend/bin/WebBackend.dll >bin/web-backend.log 2>&1 & PIDS+=($!)
  SQL_DB=${SQL_DB:-$ROOT/bin/pos.db} SQL_SEED=${SQL_SEED:-$ROOT/stubs/SqlServer/seed.sql} \
    dotnet stubs/SqlServer/bin/SqlServerStandIn.dll >bin/sql-server.log 2>&1 & PIDS+=($!)
  wait_port "$WEB_PORT"
  wait_port "$SQL_PORT"
}

wait_port() {
  for _ in $(seq 100); do
    (exec 3<>/dev/tcp/127.0.0.1/"$1") 2>/dev/null && return 0
    sleep 0.2
  done
  echo "port $1 did not open" >&2; return 1
}

display() {
  if [ -z "${DISPLAY:-}" ]; then
    # wide enough for the customer display beside the delivery screens; twm gives the keypads' SendKeys an active window
    Xvfb :77 -screen 0 2560x1024x24 >/dev/null 2>&1 & PIDS+=($!)
    export DISPLAY=:77
    sleep 1
    twm >/dev/null 2>&1 & PIDS+=($!)
  fi
}

case "${1:-}" in
  build) build ;;
  test)
    build
    make -s -C stubs/native BIN="$ROOT/tests/bin"
    export SQL_DB=$(mktemp -d)/pos.db WEB_OUT=$(mktemp -d)/web-data.json
    servers
    display
    timeout 20m dotnet test tests/Tests.csproj -nologo --no-build
    ;;
  start)
    build
    layout
    servers
    display
    # the version update reaches its two hosts through the back-end stand-in
    export http_proxy=http://127.0.0.1:$WEB_PORT/ no_proxy=127.0.0.1,localhost
    export SCALE_WEIGHT_FILE=${SCALE_WEIGHT_FILE:-$ROOT/bin/scale_weight}
    cd bin && mono MainProject.exe
    ;;
  *) echo "usage: $0 build|test|start" >&2; exit 2 ;;
esac
