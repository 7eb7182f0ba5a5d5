Library "setupCommon.brs"
Library "setupNetworkDiagnostics.brs"

' A stand-alone player moved to the network service: drops the local presentation's sync spec,
' keeps the settings of current-sync.xml, then waits for the presentation the network sends.
Sub Main()
    DeleteFile("local-sync.xml")
    settings = ApplySetup("current-sync.xml")
    if settings = invalid then return
    RunNetworkDiagnostics(settings)
    WaitForContent()
End Sub
