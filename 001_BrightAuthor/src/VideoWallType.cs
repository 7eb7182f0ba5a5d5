namespace BrightAuthor
{
    /// <summary>
    /// How a BrightWall shows its content: each screen its own part of one picture (Regular), the
    /// picture stretched over the screens with their bezels taken out (Stretched), or the same
    /// picture on every screen (CloningVideoWall).
    /// </summary>
    public enum VideoWallType
    {
        Regular,
        Stretched,
        CloningVideoWall
    }
}
