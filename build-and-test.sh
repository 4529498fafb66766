#!/usr/bin/env bash
# Builds the whole solution into out/ and runs the xunit tests under Mono (and Xvfb, for the
# tests that create windows). Prints the totals as "N passed, N failed" and fails when any
# test fails.
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build Hematology.sln -c Debug -v minimal -nologo
xml=out/test-results.xml
rm -f "$xml"
set +e
# One test at a time: the tests that open windows share one display and Mono's one window system.
xvfb-run -a mono out/runner/xunit.console.exe out/Quavito.Hematology.Tests.dll -noshadow -parallel none -xml "$xml"
rc=$?
set -e
python3 - "$xml" <<'PY'
import sys, xml.etree.ElementTree as ET
try:
    root = ET.parse(sys.argv[1]).getroot()
except Exception:
    print("0 passed, 1 failed"); sys.exit(0)
p = f = s = 0
for a in root.iter("assembly"):
    p += int(a.get("passed", 0)); f += int(a.get("failed", 0)) + int(a.get("errors", 0) or 0); s += int(a.get("skipped", 0))
print(f"{p} passed, {f} failed" + (f", {s} skipped" if s else ""))
PY
exit $rc
