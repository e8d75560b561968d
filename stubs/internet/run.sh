#!/usr/bin/env bash
# Starts or stops the stand-ins of the two outside hosts DalroZa's start talks to: web.py for
# www.google.com.tr (HTTPS, port 443) and smtp.py for smtp.yandex.com (SMTP with STARTTLS, port
# 587). Needs root: it points both names at 127.0.0.1 in /etc/hosts and binds port 443.
# It makes a local CA and one certificate for both names with openssl, and adds the CA to the
# current user's Mono trust store (cert-sync --user; the CA's name is new each time, since
# cert-sync loses a certificate that replaces another of the same name). Received mail is kept
# in mail/.
#   bash stubs/internet/run.sh start | stop
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
state="$here/state"
case "${1:-}" in
start)
    if ! /usr/bin/python3 -c "import aiosmtpd" 2>/dev/null || ! command -v openssl >/dev/null; then
        apt-get update
        DEBIAN_FRONTEND=noninteractive apt-get install -y python3 python3-aiosmtpd openssl
    fi
    grep -q "www.google.com.tr" /etc/hosts || echo "127.0.0.1 www.google.com.tr smtp.yandex.com" >> /etc/hosts
    mkdir -p "$state"
    if [ ! -f "$state/server.pem" ]; then
        openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "/CN=DalroZa stand-in CA $(date +%s)" \
            -keyout "$state/ca.key" -out "$state/ca.pem"
        openssl req -newkey rsa:2048 -nodes -subj "/CN=www.google.com.tr" \
            -keyout "$state/server.key" -out "$state/server.csr"
        printf 'subjectAltName=DNS:www.google.com.tr,DNS:smtp.yandex.com\n' > "$state/san.ext"
        openssl x509 -req -in "$state/server.csr" -CA "$state/ca.pem" -CAkey "$state/ca.key" \
            -CAcreateserial -days 3650 -extfile "$state/san.ext" -out "$state/server.pem"
        cert-sync --user "$state/ca.pem"
    fi
    bash "$0" stop >/dev/null 2>&1 || true
    cd "$here"
    /usr/bin/python3 web.py "$state/server.pem" "$state/server.key" > "$state/web.log" 2>&1 &
    echo $! > "$state/web.pid"
    /usr/bin/python3 smtp.py "$state/server.pem" "$state/server.key" > "$state/smtp.log" 2>&1 &
    echo $! > "$state/smtp.pid"
    sleep 1
    echo "stand-ins started; mail is kept in $here/mail"
    ;;
stop)
    for pid in "$state"/*.pid; do
        [ -f "$pid" ] && kill "$(cat "$pid")" 2>/dev/null || true
        rm -f "$pid"
    done
    ;;
*)
    echo "usage: $0 start|stop" >&2
    exit 2
    ;;
esac
