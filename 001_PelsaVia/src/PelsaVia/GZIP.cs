namespace PelsaVia
{
    /// <summary>
    /// Passed to the HTTP helpers: says whether a gzip reply is wanted and, after a request,
    /// holds the reply's Content-Encoding when it was gzip.
    /// </summary>
    public class GZIP
    {
        /// <summary>
        /// When true, the request asks for gzip and a gzip reply is unpacked before it is read.
        /// </summary>
        public bool AcceptGZIP { get; set; }

        /// <summary>
        /// Set by HTTP to the reply's Content-Encoding ("gzip") when the reply came compressed;
        /// null until then.
        /// </summary>
        public string gzip { get; set; }
    }
}
