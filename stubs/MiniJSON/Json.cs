// Replacement for MiniJSON: turns dictionaries, lists, strings, numbers and bools into JSON text (System.Text.Json).
using System.Text.Json;

namespace MiniJSON
{
    public static class Json
    {
        public static string Serialize(object obj)
        {
            return JsonSerializer.Serialize<object>(obj);
        }
    }
}
