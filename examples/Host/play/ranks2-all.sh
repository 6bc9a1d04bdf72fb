#!/bin/bash
# The daily quests, the champion board and the league for a new player as it reaches them, in host runs against one server stand-in that stays up:
# to-level7-1..3 and battles-6-pve-stage1 (level 4), ranks2-dailyquests.txt, battles-7-pve-stage2 (level 7), ranks2-shortteam.txt (the guides
# of the battle modes, a cup fight refused with three cowboys), ranks2-team.txt (the "HIRE 3 COWBOYS"
# challenge's 10 pieces, two cowboys hired: five), ranks2-champion.txt, ranks2-league.txt.
# Rivals are the stand-in's other players: first bring one to level 7 on the same port
# (bash examples/Host/play/to-level7.sh <rival> <port>), which leaves the stand-in up.
# Usage, from the repository after `dotnet build examples/Host`:  bash examples/Host/play/ranks2-all.sh <name> <port>
here=$(cd "$(dirname "$0")" && pwd)
name=${1:?name}; port=${2:?port}; export HOME=/tmp/home-$name
rm -rf "$HOME"; mkdir -p "$HOME"
for s in to-level7-1 to-level7-2 to-level7-3 battles-6-pve-stage1 ranks2-dailyquests battles-7-pve-stage2 ranks2-shortteam ranks2-team ranks2-champion ranks2-league; do
  GAME_SERVER_URL=ws://127.0.0.1:$port/ws dotnet examples/Host/bin/Debug/net10.0/Host.dll < "$here/$s.txt" > $HOME/$s.log 2>&1
done
