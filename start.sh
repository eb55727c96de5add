#!/bin/bash
# Starts a throw-away PostgreSQL cluster on the address and port named in settings.config,
# creates its database and user and loads db/schema.sql. Run as root: the server runs as
# the postgres user, in a folder of the temp directory that each start makes anew.
# Then starts the stand-in web services (stubs/WebServices) at the URLs of settings.config;
# they keep the requests they receive in another folder of the temp directory.
set -e
cd "$(dirname "$0")"
setting() { sed -n "s/.*key=\"$1\" value=\"\([^\"]*\)\".*/\1/p" settings.config; }
HOST=$(setting "data source"); PORT=$(setting port); DB=$(setting database)
DBUSER=$(setting "user id"); PASSWORD=$(setting password)
BIN=$(ls -d /usr/lib/postgresql/*/bin | sort -V | tail -1)
DATA=${TMPDIR:-/tmp}/backend-pg-$PORT
if [ -d "$DATA" ]; then
	runuser -u postgres -- "$BIN/pg_ctl" -D "$DATA" -m immediate stop >/dev/null 2>&1 || true
	rm -rf "$DATA"
fi
mkdir -p "$DATA" && chown postgres "$DATA"
runuser -u postgres -- "$BIN/initdb" -D "$DATA" -U postgres --auth-local=trust --auth-host=scram-sha-256 >/dev/null
runuser -u postgres -- "$BIN/pg_ctl" -D "$DATA" -l "$DATA/server.log" -w start \
	-o "-c listen_addresses=$HOST -p $PORT -k $DATA" >/dev/null
runuser -u postgres -- psql -h "$DATA" -p "$PORT" -U postgres -q -v ON_ERROR_STOP=1 \
	-c "create user $DBUSER password '$PASSWORD'" -c "create database $DB owner $DBUSER"
PGPASSWORD=$PASSWORD psql -h "$HOST" -p "$PORT" -U "$DBUSER" -d "$DB" -q -v ON_ERROR_STOP=1 -f db/schema.sql
echo "database $DB on $HOST:$PORT"

SERVICES=${TMPDIR:-/tmp}/backend-services-$PORT
[ -f "$SERVICES/pid" ] && kill "$(cat "$SERVICES/pid")" 2>/dev/null || true
rm -rf "$SERVICES" && mkdir -p "$SERVICES"
dotnet build -v q -nologo stubs/WebServices/WebServices.csproj >/dev/null
nohup mono stubs/WebServices/bin/Debug/net48/WebServices.exe "$PWD/settings.config" "$SERVICES" >"$SERVICES/log" 2>&1 &
echo $! > "$SERVICES/pid"
URL=$(setting "print service")
for i in $(seq 50); do
	curl -s -o /dev/null "$URL" -d '' && break
	sleep 0.2
done
echo "stand-in services at ${URL%/*}, requests kept in $SERVICES"
