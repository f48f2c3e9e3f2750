#!/usr/bin/env bash
# Installs what is missing, builds, starts MariaDB, the SQL Server stand-in and the site, and prints
# the start page's address. `scripts/start.sh stop` stops them.
set -euo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
cd "$root"
if [ "${1:-}" = stop ]; then
    bash scripts/site.sh stop
    bash scripts/db.sh stop
    exit 0
fi
bash scripts/install.sh
dotnet build FentaTix.slnx -nologo -v q -clp:ErrorsOnly
bash scripts/db.sh start
bash scripts/site.sh start
echo "FentaTix: http://127.0.0.1:${FT_PORT:-8080}/Default.aspx?ctl=Modules/Blog/ViewBlog.ascx"
