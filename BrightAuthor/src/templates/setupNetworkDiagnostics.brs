' Shared by the setup scripts: when the setup turns on network diagnostics and its internet test,
' tells whether the player reaches its time server and, for a networked setup, the server of its
' sync spec ("base").
Sub RunNetworkDiagnostics(settings as Object)
    if settings.networkDiagnosticsEnabled <> "True" or settings.testInternetEnabled <> "True" then return
    if settings.DoesExist("timeServer") then PrintReach(settings.timeServer)
    if settings.DoesExist("base") then PrintReach(settings.base)
End Sub

Sub PrintReach(url as String)
    if url = "" then return
    transfer = CreateObject("roUrlTransfer")
    transfer.SetUrl(url)
    print "Network diagnostics: "; url; " answers "; transfer.Head().GetResponseCode()
End Sub
