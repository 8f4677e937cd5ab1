#!/usr/bin/env bash
# Starts the instrument stand-in playing MODEL (default 9171) on 127.0.0.1:5001 (GPIB address 1),
# the serial bridge that puts it behind /dev/ttyUSB0, and then the program, which needs a display.
set -euo pipefail
cd "$(dirname "$0")/.."
model=${1:-9171}
dotnet build -v q src/Program_Software.csproj
dotnet build -v q stubs/Instrument/Instrument.csproj
gcc -shared -fPIC -o stubs/Serial/ptyshim.so stubs/Serial/ptyshim.c -ldl
mono stubs/Instrument/bin/Debug/net48/Instrument.exe 5001 "$model" &
instrument=$!
# socat ends when the program closes the port: start a new bridge each time
(while kill -0 $instrument 2>/dev/null; do socat pty,raw,echo=0,link=/dev/ttyUSB0 tcp:127.0.0.1:5001 || sleep 0.5; done) &
bridge=$!
trap 'kill $bridge $instrument 2>/dev/null' EXIT
LD_PRELOAD="$PWD/stubs/Serial/ptyshim.so" mono src/bin/Debug/net48/Program_Software.exe
