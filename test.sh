#!/bin/bash
# Builds the site and the tests, starts the site on its own ports with a fresh database
# (MariaDB 3417, FastCGI 9417, nginx 8417, all under .test-run/), runs the tests and stops
# what it started. Exits with the tests' status.
set -e
cd "$(dirname "$0")"
. ./services.sh
dotnet build CylaTec.Web/CylaTec.Web.csproj
dotnet build tests/CylaTec.Tests.csproj
rm -rf .test-run
mkdir -p .test-run/app
cp -r CylaTec.Web/{bin,Views,Global.asax,Web.config} .test-run/app/
sed -i 's/Port=3307;/Port=3417;/' .test-run/app/Web.config
start_services .test-run .test-run/app 3417 9417 8417
export CYLATEC_SITE=http://127.0.0.1:8417
set +e
dotnet test tests/CylaTec.Tests.csproj --no-build "$@"
rc=$?
exit $rc
