#!/bin/bash
# Tests of SAT Setup; run after the build, under xvfb-run.
cd "$(dirname "$0")/.." && root=$PWD
pass=0 fail=0
check() { if [[ $2 =~ $3 ]]; then ((pass++)); else ((fail++)); echo "FAIL: $1: $2"; fi; }

check "setup script runs from a new temp folder" "$(timeout 60 ./start.sh)" "^SAT setup script ran in .*/SAT-Setup-[0-9a-f]{32}/content$"

cd "$(mktemp -d)"
timeout 60 mono "$root/bin/Release/net48/SAT-Setup-Licenciado.exe" > out & pid=$!
w=$(timeout 30 xdotool search --sync --onlyvisible --name 'do SAT')
title=$(xdotool getwindowname "$w")
xdotool windowfocus --sync "$w" key Return
wait $pid
check "no PowerShell: message box, then the end" "$?,$title,$(cat out)" "^0,Instalação do SAT,$"

echo "$pass passed, $fail failed"
((fail == 0))
