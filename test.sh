#!/usr/bin/env bash
# Builds and starts the screen (./start.sh) on a new database, runs the tests in tests/ against
# it over HTTP, stops it again, and ends with the line "N passed, N failed".
set -uo pipefail
cd "$(dirname "$0")"
./stop.sh
rm -f "${RUN_DIR:-/var/tmp/import-screen}/import_app.db"
./start.sh || { ./stop.sh; exit 1; }
dotnet test tests/ImportScreen.Tests -nologo --logger "console;verbosity=normal" 2>&1 | tee /tmp/import-screen-tests.log
status=${PIPESTATUS[0]}
./stop.sh
passed=$(grep -c '^ *Passed ' /tmp/import-screen-tests.log)
failed=$(grep -c '^ *Failed ' /tmp/import-screen-tests.log)
echo "$passed passed, $failed failed"
[ "$status" -eq 0 ] && [ "$passed" -gt 0 ]
