#!/usr/bin/env bash
# Starts the SQL Server stand-in, fastcgi-mono-server4 with both web applications and nginx, and
# stops them all on Ctrl-C or exit.
#   VendasComercio:     http://127.0.0.1:8080/Default.aspx
#   WebServiceBelbetro: http://127.0.0.1:8081/Operacao.asmx
cd "$(dirname "$0")"
here=$PWD
export MONO_IOMAP=all
mkdir -p .web
pids=()
stop() {
  kill "${pids[@]}" 2>/dev/null
  wait 2>/dev/null
}
trap stop EXIT
trap 'exit 0' INT TERM

mono stubs/SqlServer/bin/SqlServer.exe 1433 "$here/Comercio.db" &
pids+=($!)
fastcgi-mono-server4 "/applications=127.0.0.1:8080:/:$here/VendasComercio/src,127.0.0.1:8081:/:$here/WebServiceBelbetro/src" \
  /socket=tcp:127.0.0.1:9000 > .web/fastcgi.log 2>&1 &
pids+=($!)
nginx -p "$here/" -c nginx.conf &
pids+=($!)
echo "VendasComercio: http://127.0.0.1:8080/Default.aspx"
echo "WebServiceBelbetro: http://127.0.0.1:8081/Operacao.asmx"
wait
