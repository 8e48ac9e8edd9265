#!/usr/bin/env bash
# Builds everything, then runs the tests. The code-entry tests reach the membership stand-in through
# http_proxy: first with it running, then, for the failed-connection test, with it stopped. The build
# comes first, so that the package restore doesn't go through that setting.
set -eu
cd "$(dirname "$0")/.."
port=18765
dotnet build Game.slnx
dotnet stubs/MembershipService/bin/Debug/net10.0/MembershipService.dll "$port" &
service=$!
trap 'kill $service 2>/dev/null || true' EXIT
for i in $(seq 100); do (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null && break; sleep 0.1; done
export http_proxy=http://127.0.0.1:$port
dotnet test tests/Game.Tests --no-build --filter "FullyQualifiedName!~FailedConnection"
kill $service
wait $service 2>/dev/null || true
dotnet test tests/Game.Tests --no-build --filter "FullyQualifiedName~FailedConnection"
