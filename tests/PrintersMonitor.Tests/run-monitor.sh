#!/bin/bash
# Starts the PrintersMonitor service (076) as a service, under mono-service, with its stand-ins:
# two printers served by Debian's snmpd from Walks/*.walk on UDP 161 of loopback addresses (so as
# root), a third stored printer at a loopback address where nothing answers (it answered two hours
# ago), and a host installation made by MonitorSite.Prepare in the site folder: the registry kept
# in files, the work folder and the host and Host 360 databases on the SQL CE stand-in.
# The first pass runs 10 s after the start: counters and supplies stored, NSL files under
# StatusLogs, the HP's paper jam stored as an event and the silent printer's offline event. The
# jam goes to Events/EventsFiles as an NPA file on the first pass after it has lasted a minute
# (TimeToEfetivationEvent). Traces are under Traces. Stop with Ctrl-C. mono-service runs the
# service in a new application domain based in its working directory (-d, the service's bin
# folder) and tells its own errors to syslog only.
# Usage: bash tests/PrintersMonitor.Tests/run-monitor.sh [site folder, made anew]
set -e
here=$(cd "$(dirname "$0")" && pwd)
repo=$(cd "$here/../.." && pwd)
site=${1:-/tmp/printers-monitor-site}
bin=$here/bin/Debug/net48
service=$repo/076_JalvaTectormeTroHostPrintersMoni/bin/Debug/net48/JalvaTec.tormeTro.Host.PrintersMonitor.Service.exe

dotnet build "$here/PrintersMonitor.Tests.csproj" -v q -nologo > /dev/null
rm -rf "$site"
mkdir -p "$site/agents"

pids=()
trap 'kill "${pids[@]}" 2> /dev/null || true' EXIT

# Serves a walk (first line sysDescr, then snmpd "override" lines) on port 161 of a free loopback
# address, which it prints.
agent() {
    local walk=$1 name dir address
    name=$(basename "$walk" .walk)
    dir=$site/agents/$name
    for attempt in $(seq 20); do
        address=127.0.0.$((RANDOM % 250 + 3))
        rm -rf "$dir" && mkdir -p "$dir"
        {
            echo "agentAddress udp:$address:161"
            echo "rocommunity public 127.0.0.0/8"
            echo "rwcommunity private 127.0.0.0/8"
            echo "sysDescr $(head -n 1 "$walk")"
            echo "sysName $name"
            tail -n +2 "$walk" | sed -e '/^$/d' -e 's/^/override /'
        } > "$dir/snmpd.conf"
        MIBS= MIBDIRS=$dir SNMPCONFPATH=$dir /usr/sbin/snmpd -f -C -c "$dir/snmpd.conf" -Lf "$dir/snmpd.log" --persistentDir="$dir/persist" &
        local pid=$!
        for wait in $(seq 50); do
            if grep -q "NET-SNMP version" "$dir/snmpd.log" 2> /dev/null; then
                pids+=("$pid")
                agent_address=$address
                return 0
            fi
            kill -0 "$pid" 2> /dev/null || break
            sleep 0.1
        done
        kill "$pid" 2> /dev/null || true
    done
    echo "snmpd did not start for $walk (root is needed for port 161)" >&2
    return 1
}

agent "$bin/Walks/hp-laserjet.walk"; hp=$agent_address
agent "$bin/Walks/dell-2335dn.walk"; dell=$agent_address
silent=127.0.0.2
echo "printers: HP at $hp, Dell at $dell, nothing at $silent"

MONO_IOMAP=all csharp -r:"$bin/PrintersMonitor.Tests.dll" -e "
    PrintersMonitor.Tests.MonitorSite.Prepare(\"$site\");
    PrintersMonitor.Tests.MonitorSite.AddPrinter(\"$hp\", DateTime.MinValue);
    PrintersMonitor.Tests.MonitorSite.AddPrinter(\"$dell\", DateTime.MinValue);
    PrintersMonitor.Tests.MonitorSite.AddPrinter(\"$silent\", DateTime.Now.AddHours(-2));"

echo "site: $site"
set -x
MONO_IOMAP=all MONO_REGISTRY_PATH="$site/registry" mono-service --no-daemon -d:"$(dirname "$service")" -l:"$site/PrintersMonitor.lock" "$service"
