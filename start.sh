#!/bin/sh
# Starts SAT Setup under Mono and Xvfb, from stubs/, where the Windows PowerShell stand-in stands.
cd "$(dirname "$0")/stubs" || exit
ln -sf System32/WindowsPowerShell/v1.0/powershell.exe 'System32\WindowsPowerShell\v1.0\powershell.exe'
exec xvfb-run -a mono ../bin/Release/net48/SAT-Setup-Licenciado.exe
