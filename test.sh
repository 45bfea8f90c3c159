#!/bin/bash
# Builds, starts the site on a freshly loaded database, runs every test (tests/Tests.csproj, under Mono)
# and stops what it started. Run as root; exits with the tests' result.
set -e
cd "$(dirname "$0")"
export MONO_IOMAP=all
trap 'bash start.sh stop' EXIT
# Build the tests (and with them the site) first, so that nothing writes web/bin/ while the site runs.
dotnet build tests/Tests.csproj -c Release -nologo -v q
bash start.sh fresh
set +e
dotnet test tests/Tests.csproj -c Release --no-build -nologo 2>&1 | tee .run/test.log
status=${PIPESTATUS[0]}
# The plain closing line, from vstest's summary ("Failed!  - Failed: 1, Passed: 2, Skipped: 0, ...").
sed -n 's/.*Failed: *\([0-9]*\), Passed: *\([0-9]*\), Skipped: *\([0-9]*\).*/\2 passed, \1 failed, \3 skipped/p' .run/test.log
exit $status
