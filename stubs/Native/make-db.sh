#!/bin/sh
# Builds the encrypted Fairyland.db from Fairyland.sql with Debian's sqlcipher, using the passphrase
# that QpDBProxy.OpenSqliteDb (src/QuestionManage.cs) gives sqlite3_key, read from that file so it
# is written down only once. The CLI and libsqlcipher come from the same package, so their cipher
# defaults match. Usage: make-db.sh <Fairyland.sql> <Fairyland.db> <QuestionManage.cs>
set -eu
sql=$1
db=$2
src=$3
key=$(sed -n 's/^ *string key = "\(.*\)";$/\1/p' "$src")
if [ -z "$key" ]; then
    echo "make-db.sh: no 'string key = \"...\";' line in $src" >&2
    exit 1
fi
tmp=$(mktemp "$db.XXXXXX")
trap 'rm -f "$tmp"' EXIT
chmod 644 "$tmp"
{
    printf "PRAGMA key = '%s';\n" "$(printf '%s' "$key" | sed "s/'/''/g")"
    cat "$sql"
} | sqlcipher -bail "$tmp"
mv -f "$tmp" "$db"
