# Stands in for the administrator's first steps in the program on a fresh install: System Admin -> Patch
# (the program's own frmPatch.patch(), run through reflection on Biometric.exe, as the Patch button runs
# it, on the newest academic year), then the sample rows for the tables the Patch creates
# (REGISTER-bio.sql, SCHOOL2627-bio.sql). Source it from the repository root after `. stubs/setup.sh`
# and a build; it does nothing when the Patch has run already.
if [ -f 001_Biometric/src/bin/Debug/Biometric.exe ] && ! dotnet stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll --exec SCHOOL2627 /dev/stdin \
        <<< "SELECT 1 FROM BioAttendanceMachineConfig" > /dev/null 2>&1; then
    cat > "${TMPDIR:-/tmp}/biometric-patch.csx" <<'CSX'
using System.Reflection;
var program = Assembly.LoadFrom("001_Biometric/src/bin/Debug/Biometric.exe");
var general = program.GetType("Biometric.Class.ClsGeneral");
var connection = program.GetType("Biometric.Class.ClsConnection");
general.GetMethod("GetRegistry").Invoke(null, null);
connection.GetMethod("initConnection").Invoke(null, null);
general.GetField("gAcademicYearID").SetValue(null, 1);
connection.GetMethod("initConnection").Invoke(null, null);
var patch = Activator.CreateInstance(program.GetType("Biometric.Forms.frmPatch"));
patch.GetType().GetMethod("patch", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(patch, null);
CSX
    if [ -n "$DISPLAY" ]; then timeout 300 csharp "${TMPDIR:-/tmp}/biometric-patch.csx"; else timeout 300 xvfb-run -a csharp "${TMPDIR:-/tmp}/biometric-patch.csx"; fi > /dev/null
    dotnet stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll --exec REGISTER stubs/SampleData/REGISTER-bio.sql
    dotnet stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll --exec SCHOOL2627 stubs/SampleData/SCHOOL2627-bio.sql
fi
