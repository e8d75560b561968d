#!/usr/bin/env bash
# Builds everything and runs all tests under Mono; installs what the machine lacks first.
set -euo pipefail
cd "$(dirname "$0")"
if ! command -v mono >/dev/null || ! command -v gcc >/dev/null; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y mono-complete gcc
fi
dotnet build DalroZa.sln
runner=$(ls "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
for tests in tests/*/bin/Debug/net48/*.Tests.dll; do
    mono "$runner" "$tests" -noshadow
done
