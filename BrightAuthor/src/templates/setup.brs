Library "setupCommon.brs"
Library "setupNetworkDiagnostics.brs"

' Network service setup: keeps the settings of current-sync.xml (server, group, account, network),
' then waits for the presentation the network sends.
Sub Main()
    settings = ApplySetup("current-sync.xml")
    if settings = invalid then return
    RunNetworkDiagnostics(settings)
    WaitForContent()
End Sub
