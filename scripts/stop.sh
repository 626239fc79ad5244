#!/usr/bin/env bash
# Stops the program that scripts/start.sh or scripts/mail.sh started, by the id it kept in run/NAME.pid
# (only while that id is still the same program), then waits until its port on 127.0.0.1 is free.
# Usage: scripts/stop.sh NAME PORT PROGRAM
set -eu
cd "$(dirname "$0")/.."
PIDFILE="run/$1.pid"
if [ -s "$PIDFILE" ]; then
  PID=$(cat "$PIDFILE")
  if ps -o args= -p "$PID" | grep -q -- "$3"; then kill "$PID" || true; fi
  rm -f "$PIDFILE"
fi
for i in $(seq 60); do
  bash -c "</dev/tcp/127.0.0.1/$2" 2>/dev/null || exit 0
  sleep 0.5
done
echo "127.0.0.1:$2 is still in use by another program" >&2
exit 1
