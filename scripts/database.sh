#!/usr/bin/env bash
# Starts PostgreSQL on 127.0.0.1 and creates the database and its user when missing.
set -eu
pg_ctlcluster 15 main start 2>/dev/null || service postgresql start
for i in $(seq 30); do pg_isready -h 127.0.0.1 -q && break; sleep 1; done
cd /tmp
su postgres -c "psql -tAc \"SELECT 1 FROM pg_roles WHERE rolname='waterresource'\"" | grep -q 1 \
  || su postgres -c "psql -c \"CREATE ROLE waterresource LOGIN PASSWORD 'waterresource'\""
for db in waterresource waterresource_test; do
  su postgres -c "psql -tAc \"SELECT 1 FROM pg_database WHERE datname='$db'\"" | grep -q 1 \
    || su postgres -c "psql -c \"CREATE DATABASE $db OWNER waterresource\""
done
