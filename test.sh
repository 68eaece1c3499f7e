#!/bin/bash
# Starts the site through run.sh and checks it through the page as it is served.
cd "$(dirname "$0")" || exit 1
url=http://127.0.0.1:8080/Default.aspx
passed=0 failed=0
check() {
    if [ "$2" = "$3" ]; then echo "ok: $1"; passed=$((passed + 1))
    else echo "FAIL: $1: got '$2', want '$3'"; failed=$((failed + 1)); fi
}
field() { sed -n "s/.*id=\"$1\" value=\"\([^\"]*\)\".*/\1/p" <<<"$page"; }
click() {
    page=$(curl -s -m 30 $url)
    curl -s -m 30 --data-urlencode "__VIEWSTATE=$(field __VIEWSTATE)" --data-urlencode "__EVENTVALIDATION=$(field __EVENTVALIDATION)" \
        --data-urlencode "Button1=Read serial number" $url | sed -n 's/.*value="\([^"]*\)"[^>]*id="TextBox1".*/\1/p'
}
python3 stubs/reader.py 60000 01A2B3C4D5E6F7 &
reader=$!
./run.sh > /tmp/webapplication1-run.log 2>&1 &
trap 'kill $(jobs -p) 2>/dev/null; wait' EXIT
for i in $(seq 120); do curl -sf -o /dev/null -m 5 $url && break; sleep 1; done

form=$(curl -s -m 30 $url | sed -n '/<form .*id="form1"/,/<\/form>/p')
check "form1 holds Button1" "$(grep -o 'id="Button1"' <<<"$form")" 'id="Button1"'
check "form1 holds TextBox1" "$(grep -o 'id="TextBox1"' <<<"$form")" 'id="TextBox1"'
check "a click shows the reader's serial number" "$(click)" "SN:01A2B3C4D5E6F7 "
check "a second click shows it again" "$(click)" "SN:01A2B3C4D5E6F7 "
kill $reader; wait $reader 2>/dev/null
check "a click with no reader listening shows Failed" "$(click)" "Failed"

echo "$passed passed, $failed failed"
[ "$failed" = 0 ]
