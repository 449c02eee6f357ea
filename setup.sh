#!/bin/bash
# Installs the Debian packages the site runs on: Mono, its FastCGI server, nginx and MariaDB.
set -e
apt-get update
DEBIAN_FRONTEND=noninteractive apt-get install -y mono-complete mono-fastcgi-server4 nginx-light mariadb-server curl
