Library "setupCommon.brs"
Library "setupNetworkDiagnostics.brs"

' Simple file networking setup: keeps the settings of current-sync.xml (the publish folder's URL
' and its credentials), then fetches the presentation published there, checking each minute, and
' restarts into it.
Sub Main()
    settings = ApplySetup("current-sync.xml")
    if settings = invalid then return
    RunNetworkDiagnostics(settings)
    while not DownloadPublishedContent(settings)
        sleep(60000)
    end while
    RebootSystem()
End Sub

' Fetches the sync spec the publish left in the folder (base + next, or base/current-sync.xml), each
' file to the pool path its link names, and puts the scripts at the root; false while nothing is
' published there.
Function DownloadPublishedContent(settings as Object) as Boolean
    nextPath = "/current-sync.xml"
    if settings["next"] <> invalid then nextPath = settings["next"]
    transfer = CreateObject("roUrlTransfer")
    ' the folder's credentials are in the setup file's meta/server section
    setup = CreateObject("roXMLElement")
    if setup.Parse(ReadAsciiFile("current-sync.xml")) then
        server = setup.GetNamedElements("meta").GetNamedElements("server")
        if server.GetNamedElements("user").GetText() <> "" then transfer.SetUserAndPassword(server.GetNamedElements("user").GetText(), server.GetNamedElements("password").GetText())
        if LCase(server.GetNamedElements("enableUnsafeAuthentication").GetText()) = "true" then transfer.EnableUnsafeAuthentication(true)
    end if
    transfer.SetUrl(settings.base + nextPath)
    spec = transfer.GetToString()
    xml = CreateObject("roXMLElement")
    if not xml.Parse(spec) then return false
    if xml.GetName() <> "sync" then return false
    for each download in xml.GetNamedElements("files").GetNamedElements("download")
        link = download.GetNamedElements("link").GetText()
        parts = CreateObject("roRegex", "/", "").Split(link)
        folder = parts[0]
        for i = 1 to parts.Count() - 1
            CreateDirectory(folder)
            folder = folder + "/" + parts[i]
        next
        transfer.SetUrl(settings.base + "/" + link)
        if transfer.GetToFile(link) <> 200 then return false
        name = download.GetNamedElements("name").GetText()
        if LCase(Right(name, 4)) = ".brs" then CopyFile(link, name)
    next
    return WriteAsciiFile("current-sync.xml", spec)
End Function
