#!/usr/bin/env bash
# Builds the stand-in for gdimage.dll, user32.dll and gdi32.dll (Mono only) into the folder given,
# beside AeroGlass.exe: Win32Stub.dll, its native bridge libWin32Stub.so, and the config that maps
# the three DLLs to the bridge.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
out=$1
mcs -nologo -target:library -r:System.Windows.Forms.dll -r:System.Drawing.dll -out:"$out/Win32Stub.dll" "$here/Win32Stub.cs"
gcc -shared -fPIC -O2 $(pkg-config --cflags mono-2) -o "$out/libWin32Stub.so" "$here/bridge.c"
cp "$here/AeroGlass.exe.config" "$out/"
