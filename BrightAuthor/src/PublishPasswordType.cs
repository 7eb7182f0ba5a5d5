namespace BrightAuthor
{
    /// <summary>
    /// What a local storage publish does with the player's content update password.
    /// </summary>
    public enum PublishPasswordType
    {
        KeepPassword,
        SetPassword,
        ClearPassword
    }
}
