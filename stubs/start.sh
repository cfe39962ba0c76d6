# Sourced by run.sh and tests/run.sh from the repository's root: makes $1 the program's folder, with Mono's
# runtime under the program's name linked there, so that the program sees its own name as on Windows (an upgrade
# replaces the link, the runtime stays to start the new file); starts the web stand-in on port $2, logging to $3,
# stopped when the script ends; and points the program at the stand-ins.
mkdir -p "$1/runtime"
cp -p "$(command -v mono-sgen)" "$1/runtime/boostmic7.exe"
ln -sfn runtime/boostmic7.exe "$1/boostmic7.exe"
python3 stubs/server/server.py "$2" 2>> "$3" &
trap 'kill $!' EXIT
export FONTCONFIG_FILE=$PWD/stubs/fonts.conf PATH=$PWD/stubs/bin:$PATH http_proxy=http://127.0.0.1:$2
