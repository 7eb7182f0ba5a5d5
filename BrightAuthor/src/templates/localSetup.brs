Library "setupCommon.brs"
Library "setupNetworkDiagnostics.brs"

' Local setup (stand-alone or local file networking): keeps the settings of setup.xml, then hands
' over to the presentation's autorun that the local setup publish left as pending-autorun.brs.
Sub Main()
    settings = ApplySetup("setup.xml")
    if settings = invalid then return
    RunNetworkDiagnostics(settings)

    if MoveFile("pending-autorun.brs", "autorun.brs") then RebootSystem()
End Sub
