namespace NORLAVEX.Lobby.Rest.Api
{
    /// <summary>
    /// A file from the file server and its version (etag). NotModified: the version asked for is
    /// current, no content came, and the copy at hand is to be used.
    /// </summary>
    public sealed class FileLoadedResponse
    {
        public string FileName { get; set; }
        public string Etag { get; set; }
        public bool NotModified { get; set; }
        public string Text { get; set; }
        public byte[] Bytes { get; set; }
    }
}
