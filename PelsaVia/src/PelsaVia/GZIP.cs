namespace PelsaVia
{
    /// <summary>
    /// Passed to the HTTP helpers: says whether a gzip reply is wanted and, after a request,
    /// holds the reply's Content-Encoding when it was gzip.
    /// </summary>
    public class GZIP
    {
        /// <summary>
        /// When true, a gzip reply is unpacked before it is read, and HttpPost asks for gzip.
        /// </summary>
        public bool AcceptGZIP { get; set; }

        /// <summary>
        /// HttpPost sets it to the reply's Content-Encoding ("gzip") when gzip was accepted and the
        /// reply came compressed; null until then.
        /// </summary>
        public string gzip { get; set; }
    }
}
