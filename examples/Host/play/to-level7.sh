#!/bin/bash
# A new player to level 7 (every battle mode open), in five host runs against one server stand-in that
# stays up between them (the host restarts at the home in between, as the mine list needs after level 2).
# Usage, from the repository after `dotnet build examples/Host`:  bash examples/Host/play/to-level7.sh <name> <port>
#   1 (to-level7-1.txt): guest start, the first guide and its manto tab, mine 1 (level 2), the rate window closed, the mates tab's unlock
#   2: mine 2 unlocked, sped up with dollars, activated (level 3); guide 31: the battle tab, the foreman's words, the saloon
#   3: the held junior pack opened, the senior pack bought (50 dollars) and opened, two challenges claimed, guide 23 (adventure)
#   4 (battles-6-pve-stage1.txt): adventure stage 1-1 fought and won (level 4); 5 (battles-7-pve-stage2.txt): stage 1-2 won (level 7)
# Each run's log goes to /tmp/home-<name>/run-<n>.log. The player is kept under HOME and in the server.
here=$(cd "$(dirname "$0")" && pwd)
name=${1:?name}; port=${2:?port}; export HOME=/tmp/home-$name
rm -rf "$HOME"; mkdir -p "$HOME"
dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll --urls http://127.0.0.1:$port > $HOME/server.log 2>&1 &
server=$!; sleep 4
n=0
for script in to-level7-1 to-level7-2 to-level7-3 battles-6-pve-stage1 battles-7-pve-stage2; do
  n=$((n + 1))
  GAME_SERVER_URL=ws://127.0.0.1:$port/ws dotnet examples/Host/bin/Debug/net10.0/Host.dll < "$here/$script.txt" > $HOME/run-$n.log 2>&1
done
grep -o 'LV\[/color\]\.[0-9]*' $HOME/run-5.log | tail -1
echo "server stand-in still up (pid $server, port $port) for the next runs; kill $server to stop it"
