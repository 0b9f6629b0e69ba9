#!/usr/bin/env bash
# Builds the whole suite, then runs the tests with Mono under Xvfb (the forms need a display),
# and closes with the line "N passed, N failed". Needs the Debian packages that .ci/run installs,
# and smtp.gmail.com mapped to 127.0.0.1 in /etc/hosts for the e-mail test.
set -e
cd "$(dirname "$0")/.."
dotnet build Suite.slnx -nologo -v q
packages=$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')
rm -f tests/results.xml
status=0
MONO_IOMAP=all timeout 900 xvfb-run -a -s "-screen 0 1400x900x24" \
    mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" tests/bin/Debug/net48/Tests.dll -noshadow -xml tests/results.xml || status=$?
python3 - <<'PY'
import xml.etree.ElementTree as tree
total = tree.parse("tests/results.xml").getroot().find("assembly")
print("%d passed, %d failed" % (int(total.get("passed")), int(total.get("failed")) + int(total.get("errors"))))
PY
exit $status
