#!/bin/bash
# Starts the cache sync service (066) as a service, under mono-service, with what it talks to: the
# data-center stand-in (stubs/CloudServices, its nCWS_5 SOAP services on a free loopback port) and
# the Sync API (027, mono-service, port 56566) that runs the cache syncs it queues; and a host made
# by CacheSyncSite in the site folder (the registry kept in files, the host and cache databases on
# the SQL CE stand-in, two unsent quota debits; the data center knows the enterprise "local").
# With "installer" as second argument it runs the installer sync (065) once instead and prints its
# exit code (0 sent, 1 failed).
# The service's first Synchronize() runs 15 s after the start: it sends the debits, asks the data
# center which data sets changed (GetChanges), queues those on 027 and gets the host id. 027 then
# fills the cache (the domains set adds domain LAB). What the stand-in received is in
# <site>/cloud/received/ncws.jsonl and <site>/cloud/ncws/local/quotas/debits.json; the logs are
# under <site>/work/Traces. Stop with Ctrl-C.
# Usage: bash tests/CacheSync.Tests/run-cache-sync.sh [site folder, made anew] [installer]
set -e
here=$(cd "$(dirname "$0")" && pwd)
repo=$(cd "$here/../.." && pwd)
site=${1:-/tmp/cache-sync-site}
bin=$here/bin/Debug/net48
cloud=$repo/stubs/CloudServices/bin/Debug/net48/CloudServices.exe
syncapi=$repo/027_JalvaTectormeTroHostDSSyncApi/bin/Debug/net48/JalvaTec.tormeTro.Host.DS.SyncApi.exe
service=$repo/066_JalvaTectormeTroHostCacheSyncSer/bin/Debug/net48/JalvaTec.tormeTro.Host.Cache.Sync.Service.exe
installer=$repo/065_JalvaTectormeTroHostCacheSyncIns/bin/Debug/net48/JalvaTec.tormeTro.Host.Cache.Sync.InstallerSync.exe

for project in "$here/CacheSync.Tests.csproj" "$repo/stubs/CloudServices/CloudServices.csproj" \
               "$repo/027_JalvaTectormeTroHostDSSyncApi/JalvaTec.tormeTro.Host.DS.SyncApi.csproj"; do
    dotnet build "$project" -v q -nologo > /dev/null
done

MONO_IOMAP=all csharp -r:"$bin/CacheSync.Tests.dll" -e "CacheSync.Tests.CacheSyncSite.Prepare(\"$site\");"
mkdir -p "$site/cloud"
MONO_IOMAP=all csharp -r:"$bin/CacheSync.Tests.dll" -e "CacheSync.Tests.CacheSyncSite.WriteCloudData(\"$site/cloud\");"

pids=()
trap 'exec 3>&- ; kill "${pids[@]}" 2> /dev/null || true' EXIT

# The stand-in serves until its standard input closes: fd 3 holds the fifo open.
mkfifo "$site/cloud.in"
mono "$cloud" --port 0 --data "$site/cloud" < "$site/cloud.in" > "$site/cloud.log" 2>&1 &
pids+=($!)
exec 3> "$site/cloud.in"
for wait in $(seq 100); do
    port=$(sed -n 's|^Listening on http://127.0.0.1:\([0-9]*\)/.*|\1|p' "$site/cloud.log")
    [ -n "$port" ] && break
    sleep 0.1
done
[ -n "$port" ] || { echo "the data-center stand-in did not start" >&2; exit 1; }
echo "data-center stand-in: http://127.0.0.1:$port/"
MONO_IOMAP=all csharp -r:"$bin/CacheSync.Tests.dll" -e "CacheSync.Tests.CacheSyncSite.Seed(\"$site\", \"127.0.0.1:$port\");"

if [ "$2" = "installer" ]; then
    set +e
    MONO_IOMAP=all MONO_REGISTRY_PATH="$site/registry" HOME="$site/home" mono "$installer"
    echo "installer sync exit code: $?"
    exit 0
fi

echo "site: $site"
set -x
MONO_IOMAP=all MONO_REGISTRY_PATH="$site/registry" HOME="$site/home" \
    mono-service --no-daemon -d:"$(dirname "$syncapi")" -l:"$site/SyncApi.lock" "$syncapi" &
pids+=($!)
{ set +x; } 2> /dev/null
# 066 queues its syncs on 027: start it once 027 answers.
for wait in $(seq 120); do
    curl -s -o /dev/null -m 2 http://127.0.0.1:56566/ && break
    sleep 0.5
done
set -x
MONO_IOMAP=all MONO_REGISTRY_PATH="$site/registry" HOME="$site/home" \
    mono-service --no-daemon -d:"$(dirname "$service")" -l:"$site/CacheSync.lock" "$service"
