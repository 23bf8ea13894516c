/*
 * A mutable struct that holds one data plugin's descriptive fields, its file extensions and its
 * icon bytes.
 */
using System.Collections.Generic;

namespace TELRAVIK.USI
{
    public struct DataPlugin
    {
        public string name;
        public string description;
        /// <summary>
        /// A default-constructed struct leaves this list null until a caller assigns it.
        /// </summary>
        public List<string> extensions;
        public byte[] icon;
        public string type;
        public string version;
        public bool isDocumentPlugin;
        public bool isProtected;
    }
}
