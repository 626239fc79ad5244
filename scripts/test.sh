#!/usr/bin/env bash
# Builds every project, starts PostgreSQL, the mail server and the program (scripts/start.sh), then runs the tests.
set -eu
cd "$(dirname "$0")/.."
scripts/start.sh
dotnet test tests/WaterResource.Tests/WaterResource.Tests.csproj
