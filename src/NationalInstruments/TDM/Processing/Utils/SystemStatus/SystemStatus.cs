/*
 * Models folders, files and data plugins as lists and serializes them to indented JSON with
 * Newtonsoft.Json. SerializeToJson passes in a shared contract resolver that reorders each type's
 * properties so that those declared on base types come first. The ShouldSerialize methods leave
 * empty lists out of the output.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.TDM.Processing.Utils.SystemStatus
{
    public class Element
    {
        [JsonConstructor]
        public Element()
        {
        }

        /// <summary>
        /// The setter is protected, so only derived types or Json.NET, through the JsonProperty
        /// attribute, can assign it.
        /// </summary>
        [JsonProperty("type")]
        public string Type { get; protected set; }

        [JsonProperty("elemid")]
        public long ID { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }
    }

    public class ElementCollectionContractResolver : DefaultContractResolver
    {
        /// <summary>
        /// This single instance is shared because a DefaultContractResolver caches the contracts it
        /// builds, so reusing one avoids building them again.
        /// </summary>
        private static ElementCollectionContractResolver instance = new ElementCollectionContractResolver();

        public static ElementCollectionContractResolver Instance => ElementCollectionContractResolver.instance;

        protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
        {
            IList<JsonProperty> properties = base.CreateProperties(type, memberSerialization);

            if (properties != null)
            {
                // The sort key is the inheritance depth of the declaring type. A property on
                // Element counts 2 (Element, object), and one on a subclass counts 3, so base
                // properties come first. OrderBy is stable, so properties from the same type keep
                // their order.
                return properties.OrderBy(p => p.DeclaringType.BaseTypesAndSelf().Count()).ToList();
            }
            else
            {
                // A null list is passed through unchanged.
                return properties;
            }
        }
    }

    public static class TypeExtensions
    {
        /// <summary>
        /// Yields the type itself, then each ancestor up to object. A null type yields nothing.
        /// </summary>
        public static IEnumerable<Type> BaseTypesAndSelf(this Type type)
        {
            while (type != null)
            {
                yield return type;
                type = type.BaseType;
            }
        }
    }

    public class ElementCollection
    {
        /// <summary>
        /// The lists are created here because the ShouldSerialize methods read Count and need them
        /// to be non-null.
        /// </summary>
        [JsonConstructor]
        public ElementCollection()
        {
            Folders = new List<ElementFolder>();
            Files = new List<ElementFile>();
            DataPlugins = new List<ElementDataPlugin>();
        }

        [JsonProperty("folders", Order = 1)]
        public List<ElementFolder> Folders { get; set; }

        [JsonProperty("files", Order = 2)]
        public List<ElementFile> Files { get; set; }

        [JsonProperty("dataplugins", Order = 3)]
        public List<ElementDataPlugin> DataPlugins { get; set; }

        /// <summary>
        /// Json.NET calls ShouldSerialize plus the property name; returning false omits the
        /// "folders" key entirely.
        /// </summary>
        public bool ShouldSerializeFolders()
        {
            return Folders.Count > 0;
        }

        public bool ShouldSerializeFiles()
        {
            return Files.Count > 0;
        }

        public bool ShouldSerializeDataPlugins()
        {
            return DataPlugins.Count > 0;
        }

        public string SerializeToJson()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings() { ContractResolver = ElementCollectionContractResolver.Instance });
        }
    }
}
