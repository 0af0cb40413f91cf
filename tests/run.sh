#!/usr/bin/env bash
# Builds the site, serves a temporary copy of it through start.sh on loopback and calls each job with
# curl as the Kendo DataSource does. Prints "N passed, N failed" last; exits non-zero on a failure.
set -u
cd "$(dirname "$0")/.."
dotnet build src -nologo -v q || exit 1
site=$(mktemp -d)
cp -r src/. "$site"
mkdir -p "$site/Content/kendo/2014.2.716" "$site/Content/themes/base"
printf '.k-common{}' > "$site/Content/kendo/2014.2.716/kendo.common.min.css"
printf ".k-i{background:url('Metro/sprite.png')}.k-m{background:url('Metro/images/m.png')}.k-a{background:url('images/a.png')}" > "$site/Content/kendo/2014.2.716/kendo.metro.min.css"
printf '.ui-icon{background:url("images/ui-icons.png")}' > "$site/Content/themes/base/jquery-ui.css"
export PORT=${PORT:-18080}
./start.sh "$site" > "$site/host.log" 2>&1 &
host=$!
url=http://127.0.0.1:$PORT
for i in $(seq 90); do curl -sf -o /dev/null -d "" $url/Spreadsheet/TimeSheet_Read && break; sleep 1; done
pass=0
fail=0

check() # name, text the answer must hold, curl arguments
{
    local name=$1 expected=$2 answer
    shift 2
    answer=$(curl -s -w '\n%{http_code} %{content_type}|%header{x-content-type-options}|%header{content-disposition}.' "$@")
    if [[ $answer == *"$expected"* ]]
    then
        pass=$((pass + 1))
    else
        fail=$((fail + 1))
        printf 'FAILED: %s\n%s\n' "$name" "$answer"
    fi
}

a='{"Employee":"Employee A","quarter1":10,"quarter2":10,"quarter3":10,"quarter4":10}'
b='{"Employee":"Employee B","quarter1":20,"quarter2":20,"quarter3":20,"quarter4":20}'
check "read" "{\"Data\":[$a,$b],\"Total\":2,\"Errors\":null}" -d "" $url/Spreadsheet/TimeSheet_Read
check "read sorted page" "{\"Data\":[$b],\"Total\":2,\"Errors\":null}" -d "sort=Employee-desc&page=1&pageSize=1" $url/Spreadsheet/TimeSheet_Read
x='{"Employee":"X","quarter1":1.5,"quarter2":0,"quarter3":0,"quarter4":0}'
y='{"Employee":"Y","quarter1":2,"quarter2":0,"quarter3":0,"quarter4":0}'
z='{"Employee":"Y","quarter1":0,"quarter2":0,"quarter3":0,"quarter4":0}'
rows="models[0].Employee=X&models[0].quarter1=1.5&models[1].Employee=Y&models[1].quarter1"
check "create" "{\"Data\":[$x,$y],\"Total\":2,\"Errors\":null}" -d "$rows=2" $url/Spreadsheet/TimeSheet_Create
check "create invalid row" '{"Data":[],"Total":0,"Errors":{"models[1].quarter1":{"errors":["The value' -d "$rows=abc" $url/Spreadsheet/TimeSheet_Create
check "update" "{\"Data\":[$x,$z],\"Total\":2,\"Errors\":{\"models[1].quarter1\":{\"errors\":[\"The value" -d "$rows=abc" $url/Spreadsheet/TimeSheet_Update
check "destroy" "{\"Data\":[$x,$y],\"Total\":2,\"Errors\":null}" -d "$rows=2" $url/Spreadsheet/TimeSheet_Destroy
check "update without rows" '{"Data":[],"Total":0,"Errors":null}' -d "" $url/Spreadsheet/TimeSheet_Update
check "destroy without rows" '{"Data":[],"Total":0,"Errors":null}' -d "" $url/Spreadsheet/TimeSheet_Destroy
proxy="contentType=text/csv&base64=YSxiCg=="
check "proxy" $'a,b\n\n200 text/csv|nosniff|attachment; filename=t.csv.' -d "$proxy&fileName=t.csv" $url/Spreadsheet/Data_Source_Proxy
check "proxy without fileName" $'a,b\n\n200 text/csv|nosniff|attachment.' -d "$proxy" $url/Spreadsheet/Data_Source_Proxy
check "proxy bad base64" $'\n500 text/html||.' -d "contentType=text/csv&base64=a%" $url/Spreadsheet/Data_Source_Proxy
k=/Content/kendo/2014.2.716
check "kendo bundle" $'.k-common{}\n'".k-i{background:url('$k/Metro/sprite.png')}.k-m{background:url('$k/Metro/images/m.png')}.k-a{background:url('$k/images/a.png')}"$'\n200 text/css' $url/Content/kendo/css
check "jquery ui bundle" $'.ui-icon{background:url("/Content/themes/base/images/ui-icons.png")}\n200 text/css' $url/Content/themes/base/css

kill $host
wait $host
rm -rf "$site"
echo "$pass passed, $fail failed"
[ $fail -eq 0 ]
