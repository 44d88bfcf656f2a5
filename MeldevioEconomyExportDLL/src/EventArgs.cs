namespace Meldevio.Economy.ExportDLL
{
    /// <summary>
    /// XMLEnter event handler
    /// </summary>
    public delegate void XMLEnterEventHandler(object sender, XMLEnterArgs e);
}
