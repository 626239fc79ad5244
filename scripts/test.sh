#!/usr/bin/env bash
# Builds every project, starts PostgreSQL and runs the tests.
set -eu
cd "$(dirname "$0")/.."
scripts/database.sh
scripts/mail.sh
dotnet test tests/WaterResource.Tests/WaterResource.Tests.csproj
