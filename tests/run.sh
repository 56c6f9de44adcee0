#!/bin/bash
# Builds the program and its tests and runs the tests under Mono (the README's test command).
# The serial tests talk to a pseudo-terminal pair from socat through the ioctl shim of
# stubs/serial, preloaded here; the user data folder (%AppData%) is a new temporary folder.
set -e
cd "$(dirname "$0")/.."
work=$(mktemp -d)
gcc -shared -fPIC -o "$work/ptyshim.so" stubs/serial/ptyshim.c -ldl
export LD_PRELOAD="$work/ptyshim.so"
export MONO_IOMAP=all
export XDG_CONFIG_HOME="$work/config"
dotnet test tests/IBIS.Tests.csproj "$@"
