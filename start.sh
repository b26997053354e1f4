#!/usr/bin/env bash
# Builds the app, starts the server stand-in on a loopback port and runs the app in the console device.
set -euo pipefail
cd "$(dirname "$0")"
PORT=${PORT:-5080}
dotnet build stubs/TimeTrackerServer/TimeTrackerServer.csproj -o .build/server -v q -nologo
dotnet build stubs/Device/Device.csproj -o .build/device -v q -nologo
TIMETRACKER_SERVER_STATE=${TIMETRACKER_SERVER_STATE:-$PWD/.build/server-state.json} dotnet .build/server/TimeTrackerServer.dll "$PORT" &
SERVER=$!
trap 'kill $SERVER' EXIT
sleep 1
TIMETRACKER_SERVER="http://127.0.0.1:$PORT/" dotnet .build/device/Device.dll
