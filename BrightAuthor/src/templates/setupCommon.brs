' Shared by the setup scripts: keeps the entries of the setup file's meta/client section (as the
' setup dialog writes them: setup.xml for a local setup, current-sync.xml for a networked one) in
' the player's registry, and returns them.
Function ApplySetup(fileName as String) as Object
    xml = CreateObject("roXMLElement")
    if not xml.Parse(ReadAsciiFile(fileName)) then
        print "Setup file "; fileName; " is missing or not valid"
        return invalid
    end if

    settings = {}
    registrySection = CreateObject("roRegistrySection", "networking")
    for each client in xml.GetNamedElements("meta").GetNamedElements("client")
        for each entry in client.GetChildElements()
            settings[entry.GetName()] = entry.GetText()
            registrySection.Write(entry.GetName(), entry.GetText())
        next
    next
    registrySection.Flush()
    return settings
End Function

' A networked setup has nothing to play until the network sends a presentation.
Sub WaitForContent()
    port = CreateObject("roMessagePort")
    while true
        wait(0, port)
    end while
End Sub
