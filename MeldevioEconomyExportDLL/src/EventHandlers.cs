namespace Meldevio.Economy.ExportDLL
{
    /// <summary>
    /// handles event for a change group
    /// </summary>
    public delegate void ChangeGroupEventHandler(object sender, GroupArgs e);

    /// <summary>
    /// handles event for a delete group
    /// </summary>
    public delegate void DeleteGroupEventHandler(object sender, GroupArgs e);

    /// <summary>
    /// handles event for a group node
    /// </summary>
    public delegate void TemplateOutGroupNodeEventHandler(object sender, TemplateOutGroupNodeArgs e);

    /// <summary>
    /// handles event for before SQL reader
    /// </summary>
    public delegate void TemplateOutBeforeSQLReaderStartEventHandler(object sender, TemplateOutBeforeSQLReaderStartArgs e);

    /// <summary>
    /// deep test event handler for comparing
    /// </summary>
    public delegate void DeepTestEventHandler(object sender, DeepTestArgs e);

    /// <summary>
    /// the deep test perform event hander for comparing
    /// </summary>
    public delegate void DeepTestPerformEventHandler(object sender, DeepTestPerformArgs e);

    /// <summary>
    /// the event handler when a comparison data type object has it's compare type set to a new type
    /// </summary>
    public delegate void CompareTypeChangedEvent(object sender, CompareTypeChangedArgs e);
}
