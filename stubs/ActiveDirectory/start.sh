#!/bin/sh
# Stands in for Active Directory: starts OpenLDAP's slapd (Debian package slapd) on 127.0.0.1:<port> with the
# entries of <ldif> under dc=example,dc=com, in a new temporary folder, and prints that folder.
# Usage: stubs/ActiveDirectory/start.sh <port> <ldif>
# Stop:  kill $(cat <folder>/slapd.pid); rm -r <folder>
set -e
here=$(cd "$(dirname "$0")" && pwd)
dir=$(mktemp -d)
sed -e "s|@HERE@|$here|" -e "s|@DIR@|$dir|" "$here/slapd.conf" > "$dir/slapd.conf"
PATH=$PATH:/usr/sbin
slapadd -f "$dir/slapd.conf" -l "$2"
slapd -f "$dir/slapd.conf" -h "ldap://127.0.0.1:$1/"
echo "$dir"
