#!/bin/sh
# Builds the stand-ins for Windows' own libraries: one libwin-<name>.so per <name>.c here, into the
# directory given as the first argument. The .config of each assembly that declares the DllImport
# maps the entry points to them one by one (<dllmap>/<dllentry>).
set -e
out=${1:?usage: build.sh <outdir>}
here=$(cd "$(dirname "$0")" && pwd)
mkdir -p "$out"
for src in "$here"/*.c; do
    name=$(basename "$src" .c)
    gcc -shared -fPIC -O2 -pthread -o "$out/libwin-$name.so" "$src" -ldl
done
