// Stand-in for the maker's Sellerix.Json library, which can't be had: hands on to Newtonsoft.Json.
using Newtonsoft.Json;

namespace Sellerix.Json {
    public static class Serializer {
        public static string Serialize(object data) {
            return JsonConvert.SerializeObject(data);
        }

        public static T Deserialize<T>(string value) {
            return JsonConvert.DeserializeObject<T>(value);
        }
    }
}
