#!/usr/bin/env bash
# Builds BoostMic7 and its tests and runs them under Mono in Xvfb, with the stand-ins of stubs/ (see README.md).
set -eu
cd "$(dirname "$0")/.."
here=$PWD
port=${BOOSTMIC7_TEST_PORT:-8766}
dotnet build -nologo -v q tests/boostmic7.tests.csproj
# A scratch folder as the program's folder: Mono's runtime under the program's name, linked as on a start.
scratch=bin/tests-run
rm -rf "$scratch"
mkdir -p "$scratch/runtime"
cp -p "$(command -v mono-sgen)" "$scratch/runtime/boostmic7.exe"
ln -s runtime/boostmic7.exe "$scratch/boostmic7.exe"
python3 stubs/server/server.py "$port" 2> "$scratch/server.log" &
trap 'kill $!' EXIT
cd "$scratch"
export FONTCONFIG_FILE=$here/stubs/fonts.conf PATH=$here/stubs/bin:$PATH SERVER_DIR=$here/stubs/server
export http_proxy=http://127.0.0.1:$port NETSH_RULES=$PWD/netsh-rules PROGRAM_DIR=$PWD
xvfb-run -a ./boostmic7.exe "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
  "$here/tests/bin/Debug/net48/boostmic7.tests.exe" -parallel none -noshadow
