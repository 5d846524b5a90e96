namespace Calvetix.XB.Epma.Data
{
    /// <summary>
    /// Constants of the data classes (the graph classes import it under the aliases DC and EPMA_DC)
    /// </summary>
    public static class DataConstants
    {
    }
}
