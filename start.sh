#!/bin/bash
# Builds the site and serves it at http://127.0.0.1:8080 until stopped (Ctrl-C).
# MariaDB keeps its data in .run/mariadb (port 3307), created from db/ when new;
# fastcgi-mono-server4 listens on 9000 and nginx on 8080.
set -e
cd "$(dirname "$0")"
. ./services.sh
dotnet build CylaTec.Web/CylaTec.Web.csproj
start_services .run CylaTec.Web 3307 9000 8080
echo "Serving http://127.0.0.1:8080 (Ctrl-C stops it)"
wait
