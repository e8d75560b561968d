#!/usr/bin/env bash
# Builds everything and runs all tests under Mono, the program's under Xvfb with a window manager
# (minimising needs one); installs what the machine lacks first.
set -euo pipefail
cd "$(dirname "$0")"
if ! command -v mono >/dev/null || ! command -v xvfb-run >/dev/null || ! command -v openbox >/dev/null; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y mono-complete gcc xvfb xauth openbox
fi
dotnet build DalroZa.sln
# The activation mail's tests expect the mail server out of reach: the stand-ins of stubs/internet are stopped.
bash stubs/internet/run.sh stop
runner=$(ls "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
export MONO_IOMAP=all
xvfb-run -a bash -c '
    openbox & wm=$!
    sleep 1
    status=0
    for tests in tests/*/bin/Debug/net48/*.Tests.dll; do
        mono "$0" "$tests" -noshadow || status=1
    done
    kill $wm
    exit $status' "$runner"
