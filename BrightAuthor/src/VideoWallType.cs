namespace BrightAuthor
{
    /// <summary>
    /// How a BrightWall shows its content: each screen its own part of one picture (Regular), or
    /// the picture stretched over the screens with their bezels taken out (Stretched).
    /// </summary>
    public enum VideoWallType
    {
        Regular,
        Stretched,
        // the network service's walls that are not regular: the stretched walls
        CloningVideoWall = Stretched
    }
}
