#!/bin/bash
# Runs the PeltaZo example on an order:
#   bash examples/PeltaZo.Example/run.sh <order id> <backend instance id> [explosion type] [encode type]
# GlobeRanger's registry value "installed" is set in a registry folder of this run
# (MONO_REGISTRY_PATH): 1 (encode here), or GLOBERANGER=0 (send encoding requests to the
# encoding service). Files are written to a temporary folder.
set -e
HERE=$(cd "$(dirname "$0")" && pwd)
dotnet build -v q -nologo "$HERE/PeltaZo.Example.csproj" >/dev/null
RUN=$(mktemp -d)
KEY="$RUN/registry/LocalMachine/software/dorvodor global/dorvodor rfid 2.0/installedcomponents/globeranger"
mkdir -p "$KEY"
echo '<values><value name="installed" type="int">'${GLOBERANGER:-1}'</value></values>' > "$KEY/values.xml"
cd "$RUN"
MONO_REGISTRY_PATH="$RUN/registry" mono "$HERE/bin/Debug/net48/PeltaZo.Example.exe" "$@"
echo "files written in $RUN"
