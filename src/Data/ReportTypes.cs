namespace Calvetix.XB.Epma.Data
{
    /// <summary>
    /// Kind of a report entry
    /// </summary>
    public enum ReportDataType
    {
        /// <summary>a graph page</summary>
        Graph,
        /// <summary>the spectrum data</summary>
        Data,
        /// <summary>a text</summary>
        Text,
    }

    /// <summary>
    /// Kind of a report text
    /// </summary>
    public enum CommentType
    {
        /// <summary>the comment and condition of the data</summary>
        CommentData,
    }

    /// <summary>
    /// Programs that show data lists; the name of each is the friendly name of its application domain
    /// </summary>
    public enum ToolType
    {
        /// <summary>the multi-display application</summary>
        Application,
    }
}
