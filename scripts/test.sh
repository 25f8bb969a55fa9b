#!/usr/bin/env bash
# Starts the site (start.sh builds it; fresh databases), runs the HTTP tests, stops it.
# Exit code: the tests' (or the first failing step's).
set -euo pipefail

ROOT="$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)"
cd "$ROOT"

# A site left running would keep serving the old build: start from a clean state.
bash "$ROOT/scripts/stop.sh"
trap 'bash "$ROOT/scripts/stop.sh"' EXIT
ZENRINO_FRESH_DB=1 bash "$ROOT/scripts/start.sh"

set +e
dotnet test tests
rc=$?
set -e
exit $rc
