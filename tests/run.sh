#!/usr/bin/env bash
# Builds everything, then runs each test in a process of its own. The app keeps its session in
# static state, as one run of the app on a phone does, so each test gets a fresh app, stand-in API
# and preferences file. A test that fails is run once more (the UI waits on timers) and counts as
# failed only when it fails again. Ends with "N passed, N failed" and fails when a test fails.
set -uo pipefail
cd "$(dirname "$0")/.."
proj=tests/RalleLia.Tests/RalleLia.Tests.csproj
dotnet build "$proj" -nologo -v q || exit 1
names=$(dotnet test "$proj" --no-build --list-tests | sed -n 's/^    \(RalleLia\.Tests\.[^(]*\).*/\1/p' | awk '!seen[$0]++')
passed=0; failed=0
for name in $names; do
  out=$(dotnet test "$proj" --no-build --filter "FullyQualifiedName=$name" 2>&1)
  code=$?
  if [ $code -ne 0 ]; then
    echo "again $name"
    out=$(dotnet test "$proj" --no-build --filter "FullyQualifiedName=$name" 2>&1)
    code=$?
  fi
  p=$(sed -n 's/.*Passed: *\([0-9]*\),.*/\1/p' <<<"$out" | tail -1)
  f=$(sed -n 's/.*Failed: *\([0-9]*\),.*/\1/p' <<<"$out" | tail -1)
  passed=$((passed + ${p:-0})); failed=$((failed + ${f:-0}))
  if [ $code -ne 0 ]; then
    [ -z "$f" ] && failed=$((failed + 1))
    echo "FAILED $name"; echo "$out" | grep -v '^\[loading\]' | tail -40
  else
    echo "ok $name (${p:-0})"
  fi
done
echo "$passed passed, $failed failed"
[ "$failed" -eq 0 ]
