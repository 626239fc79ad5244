#!/usr/bin/env bash
# Starts the local stand-in mail server (stubs/MailServer) on 127.0.0.1:2525 with STARTTLS,
# after making a self-signed certificate for 127.0.0.1 that the system and Mono trust.
# Received mails land as .eml files in run/mail/; the server log is run/mail-server.log.
set -eu
cd "$(dirname "$0")/.."
ROOT="$PWD"
PORT="${MAIL_PORT:-2525}"
CERT_DIR="$ROOT/run/mail-cert"
KEY="$CERT_DIR/mail.key"
CERT="$CERT_DIR/mail.crt"
SYS_CERT=/usr/local/share/ca-certificates/waterresource-mail.crt
SERVER="$ROOT/stubs/MailServer/server.js"

# (a) self-signed certificate for 127.0.0.1, made once
mkdir -p "$CERT_DIR" "$ROOT/run/mail"
if [ ! -s "$KEY" ] || [ ! -s "$CERT" ]; then
  openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj /CN=127.0.0.1 \
    -addext subjectAltName=IP:127.0.0.1 -keyout "$KEY" -out "$CERT" 2>/dev/null
fi

# (b) trust it system-wide and in Mono's store (only when it changed)
if ! cmp -s "$CERT" "$SYS_CERT"; then
  cp "$CERT" "$SYS_CERT"
  update-ca-certificates > /dev/null
  cert-sync /etc/ssl/certs/ca-certificates.crt > /dev/null
fi

# (c) dependencies
if [ ! -d stubs/MailServer/node_modules ]; then
  (cd stubs/MailServer && npm ci --no-audit --no-fund)
fi

# (d) (re)start the server and wait for the port
scripts/stop.sh mail-server "$PORT" "$SERVER"
MAIL_PORT="$PORT" MAIL_DIR="$ROOT/run/mail" MAIL_KEY="$KEY" MAIL_CERT="$CERT" \
  nohup node "$SERVER" > run/mail-server.log 2>&1 &
echo $! > run/mail-server.pid
for i in $(seq 60); do
  bash -c "</dev/tcp/127.0.0.1/$PORT" 2>/dev/null && break
  [ "$i" = 60 ] && { echo "mail server did not start, see run/mail-server.log" >&2; exit 1; }
  sleep 0.5
done
echo "Mail server on 127.0.0.1:$PORT (STARTTLS, any login); mails land in run/mail/"
