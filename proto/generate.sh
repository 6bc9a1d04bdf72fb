#!/bin/bash
# Regenerates the generated protobuf classes that src/ lacks (src/*.g.cs) from the .proto files
# beside this script: restores the NuGet package Google.Protobuf.Tools into a scratch project,
# runs its protoc, and keeps only the classes (and, for a partial class whose hand half stands in
# src/, the members) that no other file of src/ holds (keep_missing.py).
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
src=$(cd "$here/../src" && pwd)
version=3.36.2
scratch=$(mktemp -d)
trap 'rm -rf "$scratch"' EXIT

cat > "$scratch/ProtoTools.csproj" <<EOF
<Project Sdk="Microsoft.NET.Sdk">
  <PropertyGroup><TargetFramework>net10.0</TargetFramework></PropertyGroup>
  <ItemGroup><PackageReference Include="Google.Protobuf.Tools" Version="$version" /></ItemGroup>
</Project>
EOF
dotnet restore "$scratch/ProtoTools.csproj" --packages "$scratch/packages" -v q >/dev/null
tools="$scratch/packages/google.protobuf.tools/$version/tools"
case "$(uname -m)" in
  x86_64) protoc="$tools/linux_x64/protoc" ;;
  aarch64|arm64) protoc="$tools/linux_aarch64/protoc" ;;
  *) echo "no protoc for $(uname -m)" >&2; exit 1 ;;
esac
chmod +x "$protoc"

mkdir "$scratch/out"
(cd "$here" && "$protoc" -I. -I"$tools" --csharp_out="$scratch/out" --csharp_opt=file_extension=.g.cs ./*.proto)
rm -f "$src"/*.g.cs
python3 "$here/keep_missing.py" "$scratch/out" "$src"
