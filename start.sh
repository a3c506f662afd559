#!/usr/bin/env bash
# Starts the program: the game-server stand-in on loopback, then the Player reading commands from a file or stdin.
set -e
cd "$(dirname "$0")"
dotnet build stubs/Player/Player.csproj -v q -nologo >&2
dotnet build stubs/GameServer/GameServer.csproj -v q -nologo >&2
export GAME_SERVER_HTTP_PORT=${GAME_SERVER_HTTP_PORT:-18080} GAME_SERVER_TCP_PORT=${GAME_SERVER_TCP_PORT:-18081}
export GAME_HTTP_REDIRECT=${GAME_HTTP_REDIRECT:-http://127.0.0.1:$GAME_SERVER_HTTP_PORT}
dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll >&2 &
server=$!
trap 'kill $server 2>/dev/null' EXIT
sleep 1
dotnet stubs/Player/bin/Debug/net10.0/Player.dll "$@"
