#!/usr/bin/env bash
# Installs what is missing (Debian), builds, and runs the tests under Xvfb with a new profile.
set -euo pipefail
cd "$(dirname "$0")/.."
missing=()
for p in mono-devel xvfb xauth libsqlite3-0 gcc python3; do
    dpkg -s "$p" >/dev/null 2>&1 || missing+=("$p")
done
if [ ${#missing[@]} -gt 0 ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${missing[@]}"
fi
mkdir -p ~/.mono/registry/CurrentUser/software/microsoft/windows/currentversion/run
export XDG_CONFIG_HOME
XDG_CONFIG_HOME=$(mktemp -d)
# Two screens on one spot (Xinerama), so the notes pick their screen as on several monitors.
xvfb-run -a -s "+xinerama -screen 0 1280x1024x24 -screen 1 1280x1024x24" dotnet test tests/DeskList.Tests.csproj
