# Sets up the stand-ins for a run on this machine. Source it from the repository root: `. stubs/setup.sh`
# (it exports variables for the caller; sourcing it twice is fine).
# - SQL Server: PostgreSQL (Debian package) plus the TDS stand-in stubs/SqlServer on 127.0.0.1:1433; the
#   catalogs REGISTER and SCHOOL2627 are made afresh from the table scripts and the sample data each time.
# - Windows registry: Mono's registry under stubs/Registry.

# PostgreSQL: start the cluster, a role for this user, the database the stand-in uses
if [ "$(id -u)" = 0 ]; then _pgsu() { su postgres -c "$*"; }; else _pgsu() { eval "$*"; }; fi
if command -v pg_lsclusters > /dev/null; then
    pg_lsclusters -h | while read -r _v _c _rest; do pg_ctlcluster "$_v" "$_c" start > /dev/null 2>&1 || true; done
fi
_pgsu "psql -qtAc \"SELECT 1 FROM pg_roles WHERE rolname = '$(id -un)'\" | grep -q 1 || createuser -s $(id -un)"
psql -qtAc "SELECT 1" biometric > /dev/null 2>&1 || createdb biometric
# fresh catalogs: drop every catalog schema and the procedures kept for them
psql -qtA biometric -c "SET client_min_messages = warning" -c "CREATE EXTENSION IF NOT EXISTS citext" \
    -c "SELECT 'DROP SCHEMA \"' || nspname || '\" CASCADE;' FROM pg_namespace WHERE nspname NOT LIKE 'pg\_%' AND nspname NOT IN ('public', 'information_schema')" \
    | psql -q biometric > /dev/null 2>&1
psql -qtA biometric -c "DELETE FROM public.tsql_procs" > /dev/null 2>&1 || true

# the SQL Server stand-in
dotnet build -v q -nologo stubs/SqlServer/SqlServer.csproj > /tmp/sqlserver-build.txt || { cat /tmp/sqlserver-build.txt; return 1 2> /dev/null || exit 1; }
_sqlserver="dotnet stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll"
# a stand-in started before the last change of its code is replaced
if [ -f /tmp/sqlserver.pid ] && [ stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll -nt /tmp/sqlserver.pid ]; then
    kill "$(cat /tmp/sqlserver.pid)" 2> /dev/null && sleep 1 || true
fi
if ! (echo > /dev/tcp/127.0.0.1/1433) 2> /dev/null; then
    nohup $_sqlserver >> /tmp/sqlserver.log 2>&1 &
    echo $! > /tmp/sqlserver.pid
    for _i in $(seq 1 100); do (echo > /dev/tcp/127.0.0.1/1433) 2> /dev/null && break; sleep 0.2; done
fi
# the catalogs: the tables the programs expect, then the sample school (errors are shown, not fatal)
if [ -f 001_Biometric/src/Database/REGISTER.sql ]; then
    $_sqlserver --exec REGISTER 001_Biometric/src/Database/REGISTER.sql $(ls stubs/SampleData/REGISTER.sql 2> /dev/null) || true
fi
if [ -f 001_Biometric/src/Database/SCHOOL.sql ]; then
    $_sqlserver --exec SCHOOL2627 001_Biometric/src/Database/SCHOOL.sql $(ls stubs/SampleData/SCHOOL2627.sql 2> /dev/null) || true
fi

# Mono
export MONO_IOMAP=all
export MONO_REGISTRY_PATH="${TMPDIR:-/tmp}/biometric-registry"; mkdir -p "$MONO_REGISTRY_PATH" && cp -r stubs/Registry/. "$MONO_REGISTRY_PATH"/  # Mono writes into it

# the SMS gateways and internet check stand-in (stubs/SmsGateway): ReadService's http_proxy, exports SMS_GATEWAY_PORT, SMS_OUTBOX
. stubs/SmsGateway/start.sh
