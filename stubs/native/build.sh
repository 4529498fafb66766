#!/bin/sh
# Builds the stand-ins for the maker's native libraries: one lib<Name>.so per <Name>.c here,
# into the directory given as the first argument, where Mono finds them for
# [DllImport("<Name>.dll")].
set -e
out=${1:?usage: build.sh <outdir>}
here=$(cd "$(dirname "$0")" && pwd)
mkdir -p "$out"
for src in "$here"/*.c; do
    name=$(basename "$src" .c)
    gcc -shared -fPIC -O2 -pthread -o "$out/lib$name.so" "$src"
done
