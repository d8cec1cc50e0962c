# The script that SAT Setup runs from its payload, to be replaced by the real setup content.
Write-Output "SAT setup script ran in $PSScriptRoot"
