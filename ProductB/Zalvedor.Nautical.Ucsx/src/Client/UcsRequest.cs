/*
 * Holds what the channel needs to build one HTTP message; ServerMethods fills it and
 * UcsHttpsChannel reads it again on every attempt.
 */
using System;
using System.Collections.Generic;

namespace Zalvedor.Nautical.Ucsx.Client
{
    /// <summary>
    /// Encapsulates UCS service end point and metadata (method, query string, headers)
    /// </summary>
    public class UcsRequest
    {
        public string ActionPath { get; set; }
        public string[] Parameters { get; set; }
        public string Method { get; set; }
        public TokenRequired UseToken { get; set; }
        public Dictionary<string, string> Headers { get; set; }
        public DateTime? IfModifiedSince { get; set; }
        public decimal ApiVersion { get; set; }
        public object PostData { get; set; }
        public Dictionary<string, string> QueryStringParameters { get; set; }
        /// <summary>
        /// Stores a fresh GUID under qid, replacing any earlier one; the null check covers a
        /// dictionary set to null through the public setter.
        /// </summary>
        internal void AddQid() {
            if (QueryStringParameters == null) {
                QueryStringParameters = new Dictionary<string, string>();
            }
            QueryStringParameters["qid"] = Guid.NewGuid().ToString();
        }
        /// <summary>
        /// Starts as GET with empty dictionaries, so builders add entries without null checks.
        /// </summary>
        internal UcsRequest() {
            Method = "GET";
            QueryStringParameters = new Dictionary<string, string>();
            Headers = new Dictionary<string, string>();
        }
    }
}
