#!/bin/bash
# Builds the Telerik stand-in and eTimeMate_Library into src/Bin.
set -e
cd "$(dirname "$0")"
mkdir -p src/Bin
mcs -target:library -nologo -out:src/Bin/Telerik.Web.UI.dll -r:System.Web.dll -r:System.Web.Extensions.dll -recurse:'stubs/Telerik.Web.UI/*.cs'
mcs -target:library -nologo -out:src/Bin/eTimeMate_Library.dll -r:System.Web.dll -r:System.Data.dll -r:System.Configuration.dll \
    -r:Mono.Data.Sqlite.dll -r:src/Bin/Telerik.Web.UI.dll -recurse:'eTimeMate_Library/*.cs'
