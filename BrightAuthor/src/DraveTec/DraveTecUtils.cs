// The DraveTec dialogs call the shared helpers by the name DraveTecUtils; they are BrightAuthorUtils.
global using DraveTecUtils = BrightAuthor.BrightAuthorUtils;
