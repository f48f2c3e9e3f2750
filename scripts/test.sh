#!/usr/bin/env bash
# Installs what is missing, builds, starts MariaDB, the SQL Server stand-in and the site on a fresh
# database, runs every test, and stops what it started.
set -euo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
cd "$root"
bash scripts/install.sh
dotnet build FentaTix.slnx -nologo -v q -clp:ErrorsOnly
trap 'bash scripts/site.sh stop; bash scripts/db.sh stop' EXIT
FT_FRESH=1 bash scripts/db.sh start
bash scripts/site.sh start
mkdir -p .run
sed -i "s#127.0.0.1,1433#127.0.0.1,${FT_SQL_PORT:-1433}#" tests/FentaTix.Tests/bin/Debug/net48/FentaTix.Tests.dll.config
status=0
mono "$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
    "$root/tests/FentaTix.Tests/bin/Debug/net48/FentaTix.Tests.dll" -noshadow -parallel none "$@" 2>&1 | tee .run/tests.log || status=$?
summary=$(grep -oE "Total: [0-9]+, Errors: [0-9]+, Failed: [0-9]+, Skipped: [0-9]+" .run/tests.log | tail -1)
if [ -z "$summary" ]; then
    echo "the test runner gave no summary" >&2
    exit 1
fi
read -r total errors failed skipped <<<"$(echo "$summary" | grep -oE "[0-9]+" | tr '\n' ' ')"
echo "$((total - errors - failed - skipped)) passed, $((failed + errors)) failed, $skipped skipped"
[ "$status" -eq 0 ] && [ "$((failed + errors))" -eq 0 ] && [ "$total" -gt 0 ]
