#!/usr/bin/env bash
# ./run.sh start: install, build and serve POGS Web Admin on 127.0.0.1:8080. ./run.sh test: start, then the tests.
set -e
cd "$(dirname "$0")"
root=$PWD

start() {
    local need=""
    for p in mono-devel mono-fastcgi-server4 nginx-light mariadb-server curl; do
        dpkg -s $p >/dev/null 2>&1 || need="$need $p"
    done
    if [ -n "$need" ]; then
        apt-get update
        DEBIAN_FRONTEND=noninteractive apt-get install -y $need
    fi
    dotnet build src/POSMySQL -nologo -v q
    /etc/init.d/mariadb start > /tmp/pogs-mariadb.log 2>&1 < /dev/null
    mysql -e "CREATE DATABASE IF NOT EXISTS pogs; CREATE USER IF NOT EXISTS pogs IDENTIFIED BY 'pogs'; GRANT ALL ON pogs.* TO pogs"
    mysql pogs < db/pogs.sql
    pkill -f fastcgi-mono-server4 && sleep 2
    nohup fastcgi-mono-server4 /applications=/:"$root/src/POGSWEB/" /socket=tcp:127.0.0.1:9000 > /tmp/pogs-mono.log 2>&1 < /dev/null &
    nginx -c "$root/nginx.conf" -s reload 2>/dev/null || nginx -c "$root/nginx.conf"
    for i in $(seq 120); do
        curl -sf -o /dev/null http://127.0.0.1:8080/rewardmanagement.aspx && break
        sleep 1
    done
    curl -sf -o /dev/null http://127.0.0.1:8080/rewardmanagement.aspx
    echo "POGS Web Admin: http://127.0.0.1:8080/stubs/SignIn.aspx"
}

case "$1" in
    start) start ;;
    test) start; dotnet test tests ;;
    *) echo "usage: ./run.sh start|test" >&2; exit 2 ;;
esac
