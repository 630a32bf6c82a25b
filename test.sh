#!/bin/bash
# Builds every project and runs the tests under Mono and Xvfb; prints "N passed, N failed".
set -uo pipefail
cd "$(dirname "$0")"
dotnet build BuildingModeller.slnx || exit 1
RUNNER="$(dotnet msbuild tests/BuildingModeller.Tests.csproj -getProperty:PkgXunit_Runner_Console)/tools/net48/xunit.console.exe"
rm -f TestResults.xml
timeout 1800 xvfb-run -a -s "-screen 0 1280x1024x24" mono --debug "$RUNNER" tests/bin/Debug/net48/BuildingModeller.Tests.dll -noshadow -parallel none -xml TestResults.xml
rc=$?
if [ ! -f TestResults.xml ]; then echo "0 passed, 1 failed"; exit 1; fi
grep -o '<assembly [^>]*>' TestResults.xml | sed -E 's/.* passed="([0-9]+)" failed="([0-9]+)".*/\1 passed, \2 failed/'
exit $rc
