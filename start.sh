#!/usr/bin/env bash
# Starts the Exchange server stand-in and the RMS server stand-in with the plug-in loaded, over copies
# of the sample data in a working folder (WORK_DIR, or a new temporary one); then reads commands.
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build CALLABEX.slnx -c Release -nologo -v quiet > /dev/null
work="${WORK_DIR:-$(mktemp -d)}"
mkdir -p "$work"
[ -f "$work/exchange.xml" ] || cp stubs/ExchangeServer/sample-exchange.xml "$work/exchange.xml"
[ -f "$work/host.xml" ] || cp stubs/RMSServer/sample-host.xml "$work/host.xml"
# The first start takes a free port; later starts over the same folder keep it, as the stored URL names it.
port="${EXCHANGE_PORT:-$(cat "$work/exchange.port" 2>/dev/null || echo 0)}"
mono stubs/ExchangeServer/bin/Release/ExchangeServer.exe "$work/exchange.xml" "$port" > "$work/exchange.log" 2>&1 &
exchange=$!
trap 'kill $exchange 2>/dev/null' EXIT
until grep -q listening "$work/exchange.log"; do
  kill -0 $exchange 2>/dev/null || { cat "$work/exchange.log"; exit 1; }
  sleep 0.2
done
grep -o '127.0.0.1:[0-9]*' "$work/exchange.log" | head -1 | cut -d: -f2 > "$work/exchange.port"
echo "Working folder: $work"
head -1 "$work/exchange.log"
mono stubs/RMSServer/bin/Release/RMSServer.exe "$work/host.xml" src/RMSExchangeEWSPlugin/bin/Release/RMSExchangeEWSPlugin.dll
