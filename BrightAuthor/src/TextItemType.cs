namespace BrightAuthor
{
    /// <summary>
    /// What a live text item shows, in the order of the live text editor's type list.
    /// </summary>
    public enum TextItemType
    {
        ConstantText,
        SystemVariable,
        LiveData,
        MediaCounter,
        UserVariable
    }
}
