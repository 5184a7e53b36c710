#!/usr/bin/env bash
# Builds the library and the tests, then runs the tests under Mono (inside xvfb-run, so that tests may open controls).
set -u
cd "$(dirname "$0")"
dotnet build tests/BarcodeLib.Tests/BarcodeLib.Tests.csproj -c Release -nologo -v q || exit 1
packages=$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')
log=$(mktemp)
xvfb-run -a mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
	tests/BarcodeLib.Tests/bin/Release/net48/BarcodeLib.Tests.dll -noshadow "$@" 2>&1 | tee "$log"
rc=${PIPESTATUS[0]}
summary=$(grep -E 'Total: [0-9]+, Errors: [0-9]+, Failed: [0-9]+, Skipped: [0-9]+' "$log" | tail -n 1)
rm -f "$log"
[ -n "$summary" ] || { echo "0 passed, 1 failed"; exit 1; }
total=$(sed -E 's/.*Total: ([0-9]+).*/\1/' <<<"$summary"); errors=$(sed -E 's/.*Errors: ([0-9]+).*/\1/' <<<"$summary")
failed=$(sed -E 's/.*Failed: ([0-9]+).*/\1/' <<<"$summary"); skipped=$(sed -E 's/.*Skipped: ([0-9]+).*/\1/' <<<"$summary")
echo "$((total - failed - skipped)) passed, $((failed + errors)) failed, $skipped skipped"
exit $rc
