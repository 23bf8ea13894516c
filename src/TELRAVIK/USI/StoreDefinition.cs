/*
 * A mutable struct that pairs a store's name and parameter string with a data plugin name.
 */
namespace TELRAVIK.USI
{
    public struct StoreDefinition
    {
        public string name;
        public string parameter;
        public string dataPluginName;
    }
}
