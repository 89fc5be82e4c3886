using Newtonsoft.Json;

namespace BBT.Droid
{
    /// <summary>
    /// JSON for the screens' extras and the graph page, on Newtonsoft.Json: dates are written as
    /// they are ("0001-01-01T00:00:00" for a date not set), in any time zone.
    /// </summary>
    public static class JsonConverter
    {
        // オブジェクトをJSON文字列にする
        public static string SerializeToString(object entity)
        {
            return JsonConvert.SerializeObject(entity);
        }

        // JSON文字列をオブジェクトにする。null や読めない文字列は null
        public static T DeserializeToObejct<T>(string json) where T : class
        {
            if (json == null)
            {
                return null;
            }
            try
            {
                return JsonConvert.DeserializeObject<T>(json);
            }
            catch (JsonException)
            {
                return null;
            }
        }
    }
}
