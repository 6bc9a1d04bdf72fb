#!/bin/bash
# Remakes each protobuf config Assets/StreamingAssets/<name>.bytes from its readable source beside
# it: <name>.txtpb in protobuf text form, whose header lines "# proto-file: X.proto" and
# "# proto-message: XRoot" name the schema in proto/, followed by any parts <name>.<part>.txtpb
# (a repeated field's rows may be spread over parts; text form appends them). Runs protoc --encode.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
assets=$(cd "$here/../Assets/StreamingAssets" && pwd)
scratch=$(mktemp -d)
trap 'rm -rf "$scratch"' EXIT
protoc=$("$here/protoc.sh" "$scratch")
tools=$(dirname "$(dirname "$protoc")")

for source in "$assets"/*.txtpb; do
  name=$(basename "$source" .txtpb)
  case "$name" in *.*) continue ;; esac
  file=$(sed -n 's/^# proto-file: *//p' "$source" | head -1)
  message=$(sed -n 's/^# proto-message: *//p' "$source" | head -1)
  cat "$source" $(ls "$assets/$name".*.txtpb 2>/dev/null) \
    | (cd "$here" && "$protoc" -I. -I"$tools" --encode="$message" "$file") > "$assets/$name.bytes"
  echo "$name.bytes <- $message"
done
