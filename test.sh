#!/usr/bin/env bash
# Installs what this machine lacks, builds the eight parts and runs the tests under Xvfb.
set -euo pipefail
cd "$(dirname "$0")"
packages="mono-complete libmonosgen-2.0-dev xvfb xauth xdotool trayer cups printer-driver-cups-pdf poppler-utils imagemagick"
missing=$(for p in $packages; do dpkg -s "$p" >/dev/null 2>&1 || echo "$p"; done)
if [ -n "$missing" ]; then
  apt-get update -q
  DEBIAN_FRONTEND=noninteractive apt-get install -y -q $missing
fi
# A printer for 印刷, 印刷プレビュー and ページ設定: CUPS with cups-pdf.
pgrep -x cupsd >/dev/null || /usr/sbin/cupsd
for i in $(seq 20); do lpstat -r >/dev/null 2>&1 && break; sleep 0.5; done
lpstat -p PDF >/dev/null 2>&1 || lpadmin -p PDF -E -v cups-pdf:/ -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd
lpadmin -d PDF
dotnet build Suite.slnx -nologo -v q
export MONO_IOMAP=all MONO_MANAGED_WATCHER=1
cd tests/Suite.Tests/bin/Debug
log=/tmp/suite-tests.log
# Mono may keep the runner alive after its summary (a hung UI thread): the summary decides.
xvfb-run -a -s "-screen 0 1280x1024x24" timeout 1200 mono xunit.console.exe Suite.Tests.dll -noshadow -noappdomain -parallel none > "$log" 2>&1 &
runner=$!
while kill -0 $runner 2>/dev/null && ! grep -aq 'Total: [0-9]*, Errors' "$log"; do sleep 2; done
sleep 5; pkill -f 'xunit.console.exe Suite.Tests.dll' 2>/dev/null || true
grep -av 'SendMessage' "$log"
summary=$(grep -ao 'Total: [0-9]*, Errors: [0-9]*, Failed: [0-9]*' "$log" | tail -1)
[ -n "$summary" ] || { echo "0 passed, 1 failed"; exit 1; }
echo "$summary" | awk -F'[:,] *' '{print $2-$4-$6 " passed, " $4+$6 " failed"}'
echo "$summary" | grep -q 'Errors: 0, Failed: 0'
