#!/usr/bin/env bash
# Builds every part and runs all tests under Mono (the README's test command).
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
make -C stubs/native
dotnet build MeldevioEconomy.slnx
stubs/SqlServer/start.sh   # PostgreSQL and the SQL Server stand-in on 127.0.0.1:1433, for the database tests
xvfb-run -a dotnet test MeldevioEconomy.slnx --no-build
