#!/usr/bin/env bash
# Starts everything with start.sh, then runs the tests against the started service.
set -euo pipefail
cd "$(dirname "$0")"
./start.sh
dotnet test tests/ServiceTests -nologo --disable-build-servers || { cat .run/sqlserver.log >&2; exit 1; }
