#!/bin/bash
# Builds, starts the site on a free loopback port with a fresh database, runs the tests, and stops the site.
set -e
cd "$(dirname "$0")"
rm -f src/App_Data/eTimeMate.db
export ETM_PORT=$(python3 -c 'import socket; s = socket.socket(); s.bind(("127.0.0.1", 0)); print(s.getsockname()[1])')
export ETM_URL=http://127.0.0.1:$ETM_PORT ETM_DB=$PWD/src/App_Data/eTimeMate.db
./start.sh &
SITE=$!
trap 'kill $SITE; wait $SITE' EXIT
for i in $(seq 60); do curl -sf -o /dev/null "$ETM_URL/Reports/CustomizeReport.aspx" && break; sleep 1; done
dotnet test tests
