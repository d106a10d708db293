namespace Mapsui.Samples.Common
{
    /// <summary>
    /// Marks the assembly that embeds the map icons: the pages find them through this type.
    /// </summary>
    public static class AllSamples
    {
    }
}
