#!/usr/bin/env bash
# Builds ListDll, its stand-ins and its tests.
#   ./build.sh        build everything
#   ./build.sh test   build, then run all tests under Mono (windows under Xvfb)
set -eu
cd "$(dirname "$0")"
export DOTNET_CLI_TELEMETRY_OPTOUT=1 DOTNET_NOLOGO=1
dotnet build tests/ListDll.Tests/ListDll.Tests.csproj -nologo -v q
dotnet build stubs/SqlServer/SqlServer.csproj -nologo -v q
dotnet build examples/ListDllExample/ListDllExample.csproj -nologo -v q
[ "${1:-}" = "test" ] || exit 0

# The SQL Server stand-in on a free loopback port, with a fresh database from db/ListDll.sql.
srvlog=$(mktemp)
dotnet stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll --port 0 --script db/ListDll.sql >"$srvlog" 2>&1 &
srvpid=$!
trap 'kill $srvpid 2>/dev/null; rm -f "$srvlog"' EXIT
for _ in $(seq 1 100); do
	grep -q '^listening' "$srvlog" && break
	kill -0 $srvpid 2>/dev/null || { cat "$srvlog"; exit 1; }
	sleep 0.2
done
port=$(sed -n 's/^listening on 127.0.0.1:\([0-9]*\)$/\1/p' "$srvlog")
[ -n "$port" ] || { cat "$srvlog"; exit 1; }
export LISTDLL_CONNECTION="Data Source=127.0.0.1,$port;Initial Catalog=ListDll;User ID=sa;Password=standin;Pooling=false"

runner=$(ls -d "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
out=$(mktemp)
set +e
(cd tests/ListDll.Tests/bin/Debug/net48 && MONO_IOMAP=all xvfb-run -a mono "$runner" ListDll.Tests.dll -noshadow) 2>&1 | tee "$out"
rc=${PIPESTATUS[0]}
set -e
# The plain closing line: N passed, N failed, N skipped.
sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' "$out" | tail -n 1 |
	while read -r total errors failed skipped; do
		echo "tests: $((total - errors - failed - skipped)) passed, $((failed + errors)) failed, $skipped skipped"
	done
rm -f "$out"
exit "$rc"
