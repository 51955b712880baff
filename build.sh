#!/bin/sh
# Builds every part and the native stand-ins of stubs/ into install/, the install folder, and
# lays out the sample machine there. "./build.sh test" then runs the tests.
set -e
cd "$(dirname "$0")"
make -s -C stubs/native
dotnet build VellaNo.slnx -v quiet -nologo
cd install
[ -f PrpHsrConfiguration.ini ] || cp ../VellaNoSvc/PrpHsrConfiguration.ini .
[ -d machine ] || cp -r ../stubs/sample machine
# The parts name the install folder by its Windows path. Here a path with backslashes is one file
# name in the working directory, so these names lead to the real files; Mono starts a program at
# such a path only when the same path with slashes exists too.
for file in PrpHsrConfiguration.ini VellaNoLanSetting.exe VellaNoLanSetting.exe.config; do
    ln -sfn "$file" "C:\\Program Files\\Selmeria\\VellaNoHsr\\$file"
done
mkdir -p "C:/Program Files/Selmeria/VellaNoHsr"
chmod +x VellaNoLanSetting.exe
ln -sfn ../../../../VellaNoLanSetting.exe "C:/Program Files/Selmeria/VellaNoHsr/VellaNoLanSetting.exe"
cd ..
if [ "$1" = test ]; then
    # The tests get a registry of their own.
    MONO_REGISTRY_PATH="$PWD/tests/bin/registry" dotnet test VellaNo.slnx --no-build -nologo
fi
