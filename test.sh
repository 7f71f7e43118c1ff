#!/usr/bin/env bash
# Builds the solution and runs the xunit tests under mono; prints "N passed, N failed, N skipped".
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
# One build or test run at a time in this working tree.
exec 9>"${TMPDIR:-/tmp}/tradelicense-build.lock"
flock 9
dotnet build TradeLicense.sln -nologo -v q
TESTS=tests/Welririx.CDR.TradeLicense.Tests/bin/Debug/net48/Welririx.CDR.TradeLicense.Tests.dll
RUNNER=${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe
rc=0
mono "$RUNNER" "$TESTS" -xml results.xml -noshadow "$@" || rc=$?
grep -o '<assembly [^>]*' results.xml | sed -E 's/.* passed="([0-9]+)" failed="([0-9]+)" skipped="([0-9]+)".*/\1 passed, \2 failed, \3 skipped/'
exit $rc
