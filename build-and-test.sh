#!/usr/bin/env bash
# Builds every part and runs all tests under Mono (the README's test command).
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
make -C stubs/native
dotnet build MeldevioEconomy.slnx
xvfb-run -a dotnet test MeldevioEconomy.slnx --no-build
