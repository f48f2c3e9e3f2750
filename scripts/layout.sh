#!/usr/bin/env bash
# Lays out the site in site/: bin/ with the assemblies, 000_FentaTix/src's site files at the root,
# each part's markup and assets at its site path (its path below the part's src/, cut to begin at its
# first Modules/ folder where it has one), and the scripts that npm serves where the code includes them.
set -euo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
site="$root/site"
mkdir -p "$site/bin"
cp "$@" "$site/bin/"
cd "$root"
find 000_FentaTix/src 0[0-9][0-9]_*/src stubs -type f \
    \( -name '*.ascx' -o -name '*.aspx' -o -name '*.asmx' -o -name '*.ashx' -o -name '*.config' -o -name '*.css' \
       -o -name '*.js' -o -name '*.gif' -o -name '*.png' -o -name '*.jpg' -o -name '*.resx' \) \
    -not -path '*/bin/*' -not -path '*/obj/*' | while read -r file; do
    case "$file" in
        000_FentaTix/src/*) path=${file#000_FentaTix/src/} ;;
        stubs/*/site/*) path=${file#stubs/*/site/} ;;
        stubs/*) continue ;;
        *) path=${file#*/src/}; case "$path" in Modules/*) ;; */Modules/*) path=Modules/${path#*/Modules/} ;; esac ;;
    esac
    mkdir -p "$site/$(dirname "$path")"
    cp "$file" "$site/$path"
done
mkdir -p "$root/.run/mail"
sed -i "s#@RUN@#$root/.run#; s#127.0.0.1,1433#127.0.0.1,${FT_SQL_PORT:-1433}#" "$site/web.config"
if [ -d node_modules ]; then
    js="$site/Modules/Blog/js"
    mkdir -p "$js"
    cp node_modules/jquery/dist/jquery.min.js "$site/jquery.js"
    cp node_modules/jquery.easing/jquery.easing.js "$js/jquery_Easing.js"
    cp node_modules/swfobject/index.js "$js/swfobject.js"
    cp node_modules/jquery_metadata/jquery.metadata.js "$js/jquery.MetaData.js"
fi
