#!/bin/bash
# Runs the built runner under Mono with the stand-ins in stubs/ and reads what they print.
cd "$(dirname "$0")/.."
pass=0 fail=0 t=$(mktemp -d)
check() { if [ "$2" = "$3" ]; then pass=$((pass+1)); else fail=$((fail+1)); printf 'FAIL %s\n got:  %s\n want: %s\n' "$1" "$2" "$3"; fi; }
run() { PATH="$1" mono bin/Debug/net48/InstallRunnerProc.exe "$t/a b.msi" "$t/app"; }
mkdir "$t/app" "$t/old"; cp stubs/IxriNixPro.exe "$t/app"; cp /bin/sleep "$t/old/IxriNixPro.exe"
"$t/old/IxriNixPro.exe" 9 & old=$!
sleep 0.5
p="$PWD/stubs:$PATH"
out=$(run "$p"); wait $old 2>/dev/null
check "running copy killed" $? 137
check "install and relaunch" "$out" "msiexec: /qb /i $t/a b.msi
msiexec: finished
IxriNixPro: in $t/app, PATH=$p;$t/app"
p="$PWD/stubs:$t/app:$PATH"
check "folder already on PATH" "$(run "$p" | tail -1)" "IxriNixPro: in $t/app, PATH=$p"
rm -rf "$t"
echo "$pass passed, $fail failed"
[ $fail = 0 ]
