#!/bin/bash
# 访问统计页面的测试:复制构建好的站点,新建数据库并插入测试数据,
# 像 make run 一样用 fastcgi-mono-server4 和 nginx 在本机端口启动,用 curl 检查页面。
set -u
cd "$(dirname "$0")/.."
HTTP=18080
FCGI=19000
U=http://127.0.0.1:$HTTP
tmp=$(mktemp -d)
jar=$tmp/cookies
cp -r src nginx.conf "$tmp"/
rm -f "$tmp/src/App_Data/EvreTix.db"
sed -i "s/8080/$HTTP/; s/9000/$FCGI/" "$tmp/nginx.conf"

# 数据:今天 3 条(10 点两条,节点 1、2 各一;15 点一条),昨天 1 条,
# 2020 年某月(不是本月和上月)21 条;IP 三个。
today=$(date +%F)
oldmonth=$(( ($(date +%-m) + 5) % 12 + 1 ))
old=$(printf '2020-%02d-15' $oldmonth)
sqlite3 "$tmp/src/App_Data/EvreTix.db" < src/App_Data/EvreTix.sql
sqlite3 "$tmp/src/App_Data/EvreTix.db" <<EOF
INSERT INTO CallNode VALUES(1, '首页'), (2, '新闻');
INSERT INTO CallNote(C_Nid, IP, CallTime) VALUES
    (1, '192.168.1.5', '$today 10:05:00'), (2, '203.0.113.9', '$today 10:20:00'),
    (1, '192.168.1.5', '$today 15:30:00'), (1, '192.168.1.5', '$(date -d yesterday +%F) 09:00:00');
WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i + 1 FROM n WHERE i < 21)
INSERT INTO CallNote(C_Nid, IP, CallTime) SELECT 2, '10.0.0.1', '$old 08:00:00' FROM n;
EOF

fastcgi-mono-server4 /applications=/:$tmp/src /socket=tcp:127.0.0.1:$FCGI > "$tmp/fcgi.log" 2>&1 &
fcgi=$!
nginx -p "$tmp/" -c nginx.conf > "$tmp/nginx.log" 2>&1 &
ngx=$!
trap 'kill $fcgi $ngx; wait; rm -rf "$tmp"' EXIT
for i in $(seq 60); do
    curl -s -o /dev/null -f "$U/manage/Login.aspx" && break
    sleep 1
done

pass=0
fail=0
has() { # 名称 期望的文字 页面
    if grep -qF -- "$2" <<< "$3"; then
        pass=$((pass + 1)); echo "ok   $1"
    else
        fail=$((fail + 1)); echo "FAIL $1: '$2' not found"
    fi
}
get() {
    curl -s -i -b "$jar" -c "$jar" "$U/$1"
}
post() { # 路径 字段=值 ...,带上页面的 __VIEWSTATE 和 __EVENTVALIDATION
    local path=$1 page name args=()
    shift
    page=$(get "$path")
    for name in __VIEWSTATE __EVENTVALIDATION; do
        args+=(--data-urlencode "$name=$(grep -o "id=\"$name\" value=\"[^\"]*\"" <<< "$page" | cut -d'"' -f4)")
    done
    for name in "$@"; do
        args+=(--data-urlencode "$name")
    done
    curl -s -i -b "$jar" -c "$jar" "$U/$path" "${args[@]}"
}
rows() { # GridView 的数据行数
    echo "[$(grep -c '<td>[0-9]*</td><td>[0-9.]*</td>' <<< "$1")]"
}

# 登录
for page in StatInfoListReport.aspx StatTimeReport.aspx StatVisitorReport.aspx; do
    has "未登录转到登录页 $page" "Location: /manage/Login.aspx?ReturnUrl=%2fmanage%2fCallStat%2f$page" "$(get "manage/CallStat/$page")"
done
login="manage/Login.aspx?ReturnUrl=%2fmanage%2fCallStat%2fStatTimeReport.aspx%3fw%3dday"
has "密码错误留在登录页" "用户名或密码错误" "$(post "$login" TxtUserName=admin TxtPassword=wrong BtnLogin=登录)"
has "直接登录转到概况页" "Location: /manage/CallStat/StatInfoListReport.aspx" "$(post manage/Login.aspx TxtUserName=admin TxtPassword=admin888 BtnLogin=登录)"
has "登录后回到原页面" "Location: /manage/CallStat/StatTimeReport.aspx?w=day" "$(post "$login" TxtUserName=admin TxtPassword=admin888 BtnLogin=登录)"

# 统计概况
[ "$(date -d yesterday +%Y-%m)" = "$(date +%Y-%m)" ] && month=4 || month=3
[ "$(date -d yesterday +%Y)" = "$(date +%Y)" ] && year=4 || year=3
page=$(get manage/CallStat/StatInfoListReport.aspx)
for item in 总访问量:25 今日访问量:3 昨日访问量:1 本月访问量:$month 本年访问量:$year 独立IP数:3; do
    has "概况 ${item%:*}" "<strong>${item%:*}</strong></td><td align=\"center\" >${item#*:}</td>" "$page"
done

# 时间报表:每行 数量 和 百分比
row() { # 名称 报表参数 行名 数量 百分比
    has "$1" "<td class=\"tdbgleft\">$3</td><td>$4</td><td class=\"tdbgleft\">$5%</td>" "$(get "manage/CallStat/StatTimeReport.aspx?$2")"
}
[ "$month" = 4 ] && pct=75 || pct=100
row "日报表" "w=day" "10:00:00-10:59:59" 2 66.67
row "月报表" "w=month" "$(date +%Y年%-m月%-d日)" 3 $pct
[ "$(date +%w)" != 0 ] && pct=75 || pct=100
weekdays=(星期日 星期一 星期二 星期三 星期四 星期五 星期六)
row "周报表" "w=week" "${weekdays[$(date +%w)]}" 3 $pct
row "全部年报表" "w=year&type=all" "${oldmonth}月" 21 84
row "单个节点" "w=day&NID=2" "10:00:00-10:59:59" 1 100
has "选择节点" "Location: /manage/CallStat/StatTimeReport.aspx?w=day&NID=2" "$(post "manage/CallStat/StatTimeReport.aspx?w=day" __EVENTTARGET=DropDownList1 DropDownList1=2)"

# 访问者列表
page=$(get manage/CallStat/StatVisitorReport.aspx)
has "列表总数" '<span id="Allnum">25</span>' "$page"
has "列表第一页 20 行" [20] "$(rows "$page")"
has "局域网 IP" "<td>192.168.1.5</td><td>局域网</td>" "$page"
has "未知 IP" "<td>203.0.113.9</td><td>未知地址</td>" "$page"
has "列表第二页 5 行" [5] "$(rows "$(get "manage/CallStat/StatVisitorReport.aspx?CurrentPage=2")")"
has "下拉转到第二页" [5] "$(rows "$(post manage/CallStat/StatVisitorReport.aspx __EVENTTARGET=DropDownList1 DropDownList1=2)")"

# 周报表的每行只数本周:本月另一周同一星期的一条不算
other=$(date -d '-7 days' +%F)
[ "${other:0:7}" = "${today:0:7}" ] || other=$(date -d '+7 days' +%F)
sqlite3 "$tmp/src/App_Data/EvreTix.db" "INSERT INTO CallNote(C_Nid, IP, CallTime) VALUES(1, '192.168.1.5', '$other 11:00:00')"
row "周报表只数本周" "w=week" "${weekdays[$(date +%w)]}" 3 $pct

echo "$pass passed, $fail failed"
[ "$fail" = 0 ]
