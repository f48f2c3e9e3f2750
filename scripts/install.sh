#!/usr/bin/env bash
# Installs what the program needs and this machine lacks: Debian's packages and the npm scripts.
set -euo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
missing=""
for package in mono-complete mono-fastcgi-server4 nginx-light mariadb-server; do
    dpkg-query -W -f='${Status}' "$package" 2>/dev/null | grep -q "install ok installed" || missing="$missing $package"
done
if [ -n "$missing" ]; then
    apt-get update -q
    DEBIAN_FRONTEND=noninteractive apt-get install -y -q $missing
fi
cd "$root"
[ -d node_modules/jquery ] || npm install --no-audit --no-fund
