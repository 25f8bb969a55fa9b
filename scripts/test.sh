#!/usr/bin/env bash
# Builds the site, starts it (fresh databases), runs the HTTP tests, stops it.
# Exit code: the tests' (or the first failing step's).
set -euo pipefail

ROOT="$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)"
cd "$ROOT"

dotnet build src/Vendor_Zenrino.csproj

# A site left running would keep serving the old build: start from a clean state.
bash "$ROOT/scripts/stop.sh"
trap 'bash "$ROOT/scripts/stop.sh"' EXIT
ZENRINO_FRESH_DB=1 bash "$ROOT/scripts/start.sh"

set +e
dotnet test tests
rc=$?
set -e
exit $rc
