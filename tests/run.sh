#!/usr/bin/env bash
# Builds BindingInstaller, then starts it at a pseudo-terminal with a temporary Bindings folder.
set -u
cd "$(dirname "$0")/.."
dotnet build src/Source/BindingInstaller -c Release -v q -nologo || exit 1
app=$PWD/src/Source/BindingInstaller/bin/Release/net10.0
binds="Frontier Developments/Elite Dangerous/Options/Bindings"
passed=0 failed=0
tmp=$(mktemp -d)
trap 'rm -rf "$tmp"' EXIT

# run DIR KEYS: starts the program in DIR with a fresh data folder, typing KEYS.
run() {
  data=$(mktemp -d -p "$tmp")
  [ -n "${nobinds:-}" ] || mkdir -p "$data/$binds"
  [ -z "${old:-}" ] || echo "$old" > "$data/$binds/edai.binds"
  out=$(cd "$1" && printf '%s' "$2" | XDG_DATA_HOME=$data timeout 30 script -qec "'$app/BindingInstaller'" /dev/null)
}
check() {
  if "${@:2}" > /dev/null; then passed=$((passed + 1)); else failed=$((failed + 1)); echo "FAIL: $1"; printf '%s\n' "$out"; fi
}
has() { grep -qF "$1" <<< "$out"; }

run "$app" x
check "fresh install copies the preset" has "Copy complete!"
check "installed preset equals the shipped one" cmp "$app/edai.binds" "$data/$binds/edai.binds"

old=mine run "$app" qnx
check "other keys are refused" has "Unrecognized input"
check "n cancels" has "Process cancelled"
check "n keeps the old preset" grep -qx mine "$data/$binds/edai.binds"

old=mine run "$app" yx
check "y replaces the old preset" cmp "$app/edai.binds" "$data/$binds/edai.binds"

empty=$(mktemp -d -p "$tmp")
run "$empty" x
check "a missing edai.binds is reported" has "Could not find"
check "nothing is copied without edai.binds" test ! -e "$data/$binds/edai.binds"

nobinds=1 run "$app" x
check "a failed copy is reported" has "File copy failed"

echo "$passed passed, $failed failed"
[ "$failed" -eq 0 ]
