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
mono stubs/ExchangeServer/bin/Release/ExchangeServer.exe "$work/exchange.xml" "${EXCHANGE_PORT:-0}" > "$work/exchange.log" 2>&1 &
exchange=$!
trap 'kill $exchange 2>/dev/null' EXIT
until grep -q listening "$work/exchange.log"; do sleep 0.2; done
echo "Working folder: $work"
head -1 "$work/exchange.log"
mono stubs/RMSServer/bin/Release/RMSServer.exe "$work/host.xml" 002_CALLABEX/src/RMSExchangeEWSPlugin/bin/Release/RMSExchangeEWSPlugin.dll
