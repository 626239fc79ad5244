#!/usr/bin/env bash
# Builds WaterResource, starts PostgreSQL, then the program under fastcgi-mono-server4 behind nginx
# on http://127.0.0.1:8080/ (for example http://127.0.0.1:8080/api/River/test).
set -eu
cd "$(dirname "$0")/.."
dotnet build WaterResource.sln
scripts/database.sh
scripts/mail.sh
mkdir -p run
scripts/stop.sh nginx 8080 nginx
scripts/stop.sh fastcgi 9000 fastcgi-mono-server4
nohup fastcgi-mono-server4 /applications=/:"$PWD/WaterResource.Web/" /socket=tcp:127.0.0.1:9000 > run/fastcgi.log 2>&1 &
echo $! > run/fastcgi.pid
nginx -p "$PWD/" -c deploy/nginx.conf
for i in $(seq 60); do curl -sf http://127.0.0.1:8080/api/River/test > /dev/null && break; sleep 2; done
# the first read makes the tables; then the first user when there is none
curl -sf "http://127.0.0.1:8080/api/River/list?BasinId=0&Status=true&Keyword=&PageIndex=1&PageSize=1" > /dev/null
PGPASSWORD=waterresource psql -q -h 127.0.0.1 -U waterresource -d waterresource -f scripts/seed.sql
echo "WaterResource answers on http://127.0.0.1:8080/ (try http://127.0.0.1:8080/api/River/test)"
