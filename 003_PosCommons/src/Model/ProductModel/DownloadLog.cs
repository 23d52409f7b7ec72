namespace PosCommons.Model.ProductModel
{
    /// <summary>
    /// A DOWNLOAD_LOG row.
    /// </summary>
    public class DownloadLog
    {
    }
}
