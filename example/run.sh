#!/usr/bin/env bash
# Runs the example after the build: makes its two SQLite databases anew from the shipped schema and
# example/seed.sql, then runs it with the stand-ins started, under the es-ES culture.
set -e
cd "$(dirname "$0")/.."
mkdir -p /tmp/mellavia/example
rm -f /tmp/mellavia/example/bunker.db /tmp/mellavia/example/user.db
cat MellaVia.Data/sql/bunkerBD.sql example/seed.sql | sqlite3 /tmp/mellavia/example/bunker.db
sqlite3 /tmp/mellavia/example/user.db < MellaVia.Data/sql/userBD.sql
LANG=es_ES.UTF-8 stubs/standins.sh mono example/bin/Debug/net48/Example.exe "$@"
