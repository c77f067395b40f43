#!/usr/bin/env bash
# ./run.sh: installs what is missing, starts PostgreSQL, builds and serves the site at
# http://127.0.0.1:8080/FundAllocationSettings.aspx until stopped. ./run.sh test: the same, then runs the tests.
set -e
cd "$(dirname "$0")"
if ! (command -v fastcgi-mono-server4 && command -v nginx && command -v pg_ctlcluster && command -v curl) >/dev/null; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y mono-runtime mono-fastcgi-server4 nginx-light postgresql curl
fi
service postgresql start
su postgres -c "psql -tAc \"select 1 from pg_roles where rolname = 'paymentgateway'\"" | grep -q 1 ||
    su postgres -c "psql -c \"create role paymentgateway login password 'paymentgateway'\" -c 'create database paymentgateway owner paymentgateway'"
PGPASSWORD=paymentgateway PGOPTIONS="-c client_min_messages=warning" psql -h localhost -U paymentgateway -d paymentgateway -q -f db/schema.sql
dotnet build src
export MONO_IOMAP=all
fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=tcp:127.0.0.1:9000 &
nginx -p "$PWD" -c nginx.conf
trap 'nginx -p "$PWD" -c nginx.conf -s stop; kill %1' EXIT
until curl -sf -o /dev/null http://127.0.0.1:8080/CSS/Grid.css; do sleep 1; done
if [ "$1" = test ]; then
    dotnet test tests
else
    echo "Serving http://127.0.0.1:8080/FundAllocationSettings.aspx (Ctrl+C stops)"
    wait %1
fi
