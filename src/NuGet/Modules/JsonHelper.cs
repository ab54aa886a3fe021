using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.IO;

namespace NuGet.Modules
{
    public static class JsonHelper
    {
        /// <summary>
        /// Shared by all calls so files and strings use camelCase property names in both
        /// directions.
        /// </summary>
        private static readonly JsonSerializerSettings JsonSerializerSettings = new JsonSerializerSettings
        {
            ContractResolver = new CamelCasePropertyNamesContractResolver()
        };

        ///<summary>
        ///Serializes an object an wirtes it to a file.
        ///</summary>
        ///<param name="path">The path to the file.</param>
        ///<param name="obj">The object that should be serialized.</param>
        public static void Serialize<T>(string path, T obj)
        {
            // A bare file name yields an empty directory, and the write then goes to the current
            // working directory.
            var directory = Path.GetDirectoryName(path);

            if (!string.IsNullOrWhiteSpace(directory) && !Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }

            // Replaces any existing file completely.
            File.WriteAllText(path, ToJson(obj));
        }

        ///<summary>
        ///Reads the file and Deserializes its contents to an object of the specified type.
        ///</summary>
        ///<param name="path">The path to the file.</param>
        public static T Deserialize<T>(string path)
        {
            // Throws if the file does not exist; no default object is returned.
            var json = File.ReadAllText(path);
            return FromJson<T>(json);
        }

        ///<summary>
        ///Serializes an object to a Json string.
        ///</summary>
        ///<param name="obj">The object that should be serialized.</param>
        public static string ToJson<T>(T obj)
        {
            return JsonConvert.SerializeObject(obj, JsonSerializerSettings);
        }

        ///<summary>
        ///Deserializes a Json string to an object of the specified type.
        ///</summary>
        ///<param name="json">The serialized json string.</param>
        public static T FromJson<T>(string json)
        {
            // Reading uses the same settings, so camelCase names map back to the properties.
            return JsonConvert.DeserializeObject<T>(json, JsonSerializerSettings);
        }
    }
}
