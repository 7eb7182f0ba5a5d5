Library "setupCommon.brs"
Library "setupNetworkDiagnostics.brs"

' Simple file networking setup: keeps the settings of current-sync.xml (the publish folder's URL
' and its credentials), then waits for the presentation published there.
Sub Main()
    settings = ApplySetup("current-sync.xml")
    if settings = invalid then return
    RunNetworkDiagnostics(settings)
    WaitForContent()
End Sub
