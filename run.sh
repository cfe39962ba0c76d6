#!/usr/bin/env bash
# Builds BoostMic7 and starts it under Mono with the stand-ins of stubs/ (see README.md).
set -eu
cd "$(dirname "$0")"
here=$PWD
port=${BOOSTMIC7_PORT:-8765}
dotnet build -nologo -v q boostmic7.csproj
# The program's folder bin/run: Mono's runtime under the program's name, linked there, so that the program
# sees its own name as on Windows (an upgrade replaces the link, the runtime stays to start the new file).
mkdir -p bin/run/runtime
cp -p "$(command -v mono-sgen)" bin/run/runtime/boostmic7.exe
ln -sfn runtime/boostmic7.exe bin/run/boostmic7.exe
ln -sfn ../Debug/net48/devices bin/run/devices
python3 stubs/server/server.py "$port" 2>> bin/server.log &
trap 'kill $!' EXIT
cd bin/run
export FONTCONFIG_FILE=$here/stubs/fonts.conf PATH=$here/stubs/bin:$PATH MONO_PATH=$here/bin/Debug/net48
export http_proxy=http://127.0.0.1:$port NETSH_RULES=${NETSH_RULES:-$HOME/.netsh-rules}
if [ -n "${DISPLAY:-}" ]; then x=(); else x=(xvfb-run -a); fi
"${x[@]}" ./boostmic7.exe "$here/bin/Debug/net48/boostmic7.exe"
# An upgrade starts the new file and closes: keep the server for it.
while pgrep -x boostmic7.exe > /dev/null; do sleep 1; done
