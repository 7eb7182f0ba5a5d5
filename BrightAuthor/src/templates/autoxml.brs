Library "autoplugins.brs"

' The presentation's autorun: plays in turn, full screen, the images and videos that the published
' sync spec lists (local-sync.xml, or current-sync.xml with simple file networking), each from the
' pool file it links to.
Sub Main()
    files = ReadSyncSpecFiles()
    if files.Count() = 0 then return

    port = CreateObject("roMessagePort")
    videoPlayer = CreateObject("roVideoPlayer")
    videoPlayer.SetPort(port)
    imagePlayer = CreateObject("roImagePlayer")
    while true
        played = false
        for each file in files
            name = LCase(file.name)
            extension = Right(name, 4)
            if extension = ".jpg" or extension = ".png" or extension = ".bmp" or Right(name, 5) = ".jpeg" then
                played = true
                imagePlayer.DisplayFile(file.link)
                sleep(5000)
            else if extension = ".mp4" or extension = ".mov" or extension = ".mpg" or extension = ".wmv" or Right(name, 3) = ".ts" then
                played = true
                if videoPlayer.PlayFile(file.link) then
                    ' 8: the video ended
                    while true
                        msg = wait(0, port)
                        if type(msg) = "roVideoEvent" and msg.GetInt() = 8 then exit while
                    end while
                end if
            end if
        next
        ' nothing to show (a setup card lists only its own files)
        if not played then return
    end while
End Sub

' The sync spec's downloads outside a group (the scripts have one): name and pool link.
Function ReadSyncSpecFiles() as Object
    files = []
    xml = CreateObject("roXMLElement")
    if not xml.Parse(ReadAsciiFile("local-sync.xml")) then
        if not xml.Parse(ReadAsciiFile("current-sync.xml")) then return files
    end if
    for each download in xml.GetNamedElements("files").GetNamedElements("download")
        if download.GetNamedElements("group").Count() = 0 then
            link = download.GetNamedElements("link").GetText()
            ' a local network publish names no link: the player keeps each file as pool/sha1-<hash>
            if download.GetNamedElements("link").Count() = 0 then link = "pool/sha1-" + download.GetNamedElements("hash").GetText()
            files.Push({ name: download.GetNamedElements("name").GetText(), link: link })
        end if
    next
    return files
End Function
