#!/usr/bin/env bash
# Starts CatLight on this machine: the game's API server stand-in on loopback, then the game.
# Settings: CATLIGHT_DATA (PlayerPrefs and photos), CATLIGHT_SERVER_PORT and CATLIGHT_SERVER_STATE (the server's users).
set -euo pipefail
cd "$(dirname "$0")/.."
export CATLIGHT_SERVER_PORT="${CATLIGHT_SERVER_PORT:-18080}"
export CATLIGHT_SERVER_STATE="${CATLIGHT_SERVER_STATE:-$HOME/.local/share/CatLight/gameserver-state.json}"
export CATLIGHT_SERVER_URL="http://127.0.0.1:$CATLIGHT_SERVER_PORT/"
mkdir -p "$(dirname "$CATLIGHT_SERVER_STATE")"
dotnet build -v q --nologo CatLight.sln >/dev/null
exec 3< <(exec dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll </dev/null)
server=$!
trap 'kill $server 2>/dev/null; wait $server 2>/dev/null' EXIT
# The game starts once the server prints that it listens: a connection made while it starts can end it.
line=
until [[ $line == *"listening on"* ]]; do read -r line <&3 || break; done
cat <&3 >/dev/null &
exec 3<&-
dotnet example/bin/Debug/net10.0/Example.dll
