#!/usr/bin/env bash
# Builds ListDll, its stand-ins and its tests.
#   ./build.sh        build everything
#   ./build.sh test   build, then run all tests under Mono (windows under Xvfb)
set -eu
cd "$(dirname "$0")"
export DOTNET_CLI_TELEMETRY_OPTOUT=1 DOTNET_NOLOGO=1
dotnet build tests/ListDll.Tests/ListDll.Tests.csproj -nologo -v q
[ "${1:-}" = "test" ] || exit 0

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
