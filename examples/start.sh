#!/usr/bin/env bash
# The start: builds, starts the game-server stand-in in the background, runs the game from its first scene on the
# engine stand-in with the player's commands from standard input (or a piped file), then stops the server once it has
# taken what the game sent last (each connection that it logged has logged its end).
# Usage: bash examples/start.sh [data folder] [--login] < examples/commands.txt   (--login: the first scene is Login, as on Android)
set -euo pipefail
cd "$(dirname "$0")/.."
data="${1:-run-data}"
grep -q 'game-server.example' /etc/hosts || echo '127.0.0.1 game-server.example' >> /etc/hosts
dotnet build Game.sln -nologo -v quiet >/dev/null
mkdir -p "$data"
dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll --data "$data/server" > >(tee "$data/server.log") &
server=$!
trap 'kill $server 2>/dev/null' EXIT
sleep 1
dotnet examples/Player/bin/Debug/net10.0/Player.dll "$data/player" "${@:2}"
# A local game never connects; a connection's end comes within the server's beat (at most ten seconds are waited).
for i in $(seq 100); do
	[ "$(grep -c '^Client connected' "$data/server.log")" -le "$(grep -c '^Client disconnected' "$data/server.log")" ] && break
	sleep 0.1
done
