#!/usr/bin/env bash
# ./site.sh start  : 构建并启动整站 (SQL Server 替身, 邮件接收, fastcgi-mono-server4, nginx), Ctrl-C 全部停止
# ./site.sh test   : 用一个全新的数据目录启动同一套服务, 运行 dotnet test, 然后停止
set -euo pipefail
cd "$(dirname "$0")"
top=$PWD
mode=${1:-start}

dotnet build site.csproj -v q -nologo
dotnet build stubs/sqlserver -v q -nologo -o .build/sqlserver
dotnet build stubs/osql -v q -nologo

if [ "$mode" = test ]; then
    data=$top/.data/test
    rm -rf "$data"; mkdir -p "$data"
    # 测试在网站根目录的副本上运行, 生成的页面与上传文件不落进工作区
    cp -r web "$data/web"
    root=$data/web
else
    data=$top/.data/site
    mkdir -p "$data"
    root=$top/web
fi
mkdir -p "$data/db"

pids=()
stop() { for p in "${pids[@]}"; do kill "$p" 2>/dev/null || true; done; wait 2>/dev/null || true; }
trap stop EXIT INT TERM

wait_port() { for _ in $(seq 1 100); do (echo >/dev/tcp/127.0.0.1/$1) 2>/dev/null && return 0; sleep 0.3; done; echo "port $1 did not open" >&2; return 1; }

dotnet .build/sqlserver/sqlserver.dll "$data/db" 127.0.0.1:1433 > "$data/sqlserver.log" 2>&1 & pids+=($!)
/usr/bin/python3 -m aiosmtpd -n -l 127.0.0.1:25 -c aiosmtpd.handlers.Mailbox "$data/mail" > "$data/mail.log" 2>&1 & pids+=($!)
PATH=$top/stubs/osql:$PATH fastcgi-mono-server4 /applications=/:"$root" /socket=tcp:127.0.0.1:9000 > "$data/fastcgi.log" 2>&1 & pids+=($!)
sed "s|@ROOT@|$root|g; s|@DATA@|$data|g" nginx.conf > "$data/nginx.conf"
nginx -p "$data" -c "$data/nginx.conf" & pids+=($!)
wait_port 1433; wait_port 25; wait_port 9000; wait_port 8080

if [ "$mode" = test ]; then
    PATH=$top/stubs/osql:$PATH SITE_DATA=$data SITE_ROOT=$root dotnet test tests/tests.csproj
else
    echo "安装:     http://127.0.0.1:8080/step/step_1.aspx"
    echo "后台:     http://127.0.0.1:8080/office/index.aspx"
    echo "生成的站: http://127.0.0.1:8080/index.html"
    wait
fi
