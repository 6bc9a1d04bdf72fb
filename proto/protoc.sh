#!/bin/bash
# Restores NuGet Google.Protobuf.Tools into the scratch folder given as $1 and prints the path of
# its protoc for this machine; generate.sh and encode_configs.sh use it.
set -euo pipefail
scratch=$1
version=3.36.2
cat > "$scratch/ProtoTools.csproj" <<XML
<Project Sdk="Microsoft.NET.Sdk">
  <PropertyGroup><TargetFramework>net10.0</TargetFramework></PropertyGroup>
  <ItemGroup><PackageReference Include="Google.Protobuf.Tools" Version="$version" /></ItemGroup>
</Project>
XML
dotnet restore "$scratch/ProtoTools.csproj" --packages "$scratch/packages" -v q >/dev/null
tools="$scratch/packages/google.protobuf.tools/$version/tools"
case "$(uname -m)" in
  x86_64) protoc="$tools/linux_x64/protoc" ;;
  aarch64|arm64) protoc="$tools/linux_aarch64/protoc" ;;
  *) echo "no protoc for $(uname -m)" >&2; exit 1 ;;
esac
chmod +x "$protoc"
echo "$protoc"
