#!/usr/bin/env bash
# Builds AeroGlass and the stand-in for its Windows DLLs, then starts it under Mono.
set -euo pipefail
cd "$(dirname "$0")/.."
out=src/AeroGlass/bin/Debug/net48
dotnet build -nologo -v q src/AeroGlass
bash stubs/build.sh "$out"
exec mono "$out/AeroGlass.exe"
