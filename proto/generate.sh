#!/bin/bash
# Regenerates the generated protobuf classes that src/ lacks (src/*.g.cs) from the .proto files
# beside this script: restores the NuGet package Google.Protobuf.Tools into a scratch project,
# runs its protoc, and keeps only the classes (and, for a partial class whose hand half stands in
# src/, the members) that no other file of src/ holds (keep_missing.py).
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
src=$(cd "$here/../src" && pwd)
scratch=$(mktemp -d)
trap 'rm -rf "$scratch"' EXIT
protoc=$("$here/protoc.sh" "$scratch")
tools=$(dirname "$(dirname "$protoc")")

mkdir "$scratch/out"
(cd "$here" && "$protoc" -I. -I"$tools" --csharp_out="$scratch/out" --csharp_opt=file_extension=.g.cs ./*.proto)
rm -f "$src"/*.g.cs
python3 "$here/keep_missing.py" "$scratch/out" "$src"
