namespace VELVATIX.Service
{
    /// <summary>
    /// How a service draws its tiles. Tiles are served as the map's origin gives them.
    /// </summary>
    public enum VisualStyle
    {
        None
    }
}
