#!/usr/bin/env bash
# Starts the stand-ins for the servers that the tests and the example talk to, runs the command
# given, then stops them:
# - the SMTP server: Debian's python3-aiosmtpd on 127.0.0.1:2525, its Mailbox handler writing the
#   messages into the maildir /tmp/mellavia/maildir;
# - the fleet system's API: python3's http.server serving stubs/imos/ on 127.0.0.1:8089;
# - the SharePoint site of the example, /tmp/mellavia/sharepoint/, with its library Certificates.
here=$(cd "$(dirname "$0")" && pwd)
mkdir -p /tmp/mellavia/maildir/new /tmp/mellavia/maildir/cur /tmp/mellavia/maildir/tmp /tmp/mellavia/sharepoint/Certificates
/usr/bin/python3 -m aiosmtpd -n -l 127.0.0.1:2525 -c aiosmtpd.handlers.Mailbox /tmp/mellavia/maildir &
smtp=$!
/usr/bin/python3 -m http.server 8089 --bind 127.0.0.1 --directory "$here/imos" >/dev/null 2>&1 &
http=$!
trap 'kill $smtp $http' EXIT
for i in $(seq 100); do
    (exec 3<>/dev/tcp/127.0.0.1/2525 && exec 4<>/dev/tcp/127.0.0.1/8089) 2>/dev/null && break
    sleep 0.1
done
"$@"
