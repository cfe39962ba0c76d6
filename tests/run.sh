#!/usr/bin/env bash
# Builds BoostMic7 and its tests and runs them under Mono in Xvfb, with the stand-ins of stubs/ (see README.md).
set -eu
cd "$(dirname "$0")/.."
here=$PWD
dotnet build -nologo -v q tests/boostmic7.tests.csproj
# A scratch folder as the program's folder.
scratch=bin/tests-run
rm -rf "$scratch"
. stubs/start.sh "$scratch" "${BOOSTMIC7_TEST_PORT:-8766}" "$scratch/server.log"
cd "$scratch"
export SERVER_DIR=$here/stubs/server NETSH_RULES=$PWD/netsh-rules PROGRAM_DIR=$PWD
xvfb-run -a ./boostmic7.exe "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
  "$here/tests/bin/Debug/net48/boostmic7.tests.exe" -parallel none -noshadow
