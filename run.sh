#!/usr/bin/env bash
# Builds BoostMic7 and starts it under Mono with the stand-ins of stubs/ (see README.md).
set -eu
cd "$(dirname "$0")"
here=$PWD
dotnet build -nologo -v q boostmic7.csproj
. stubs/start.sh bin/run "${BOOSTMIC7_PORT:-8765}" bin/server.log
ln -sfn ../Debug/net48/devices bin/run/devices
cd bin/run
export MONO_PATH=$here/bin/Debug/net48 NETSH_RULES=${NETSH_RULES:-$HOME/.netsh-rules}
if [ -n "${DISPLAY:-}" ]; then x=(); else x=(xvfb-run -a); fi
"${x[@]}" ./boostmic7.exe "$here/bin/Debug/net48/boostmic7.exe"
# An upgrade starts the new file and closes: keep the server for it.
while pgrep -x boostmic7.exe > /dev/null; do sleep 1; done
