/*
 * Converts objects to and from JSON text with DataContractJsonSerializer over UTF-8 memory
 * streams. Neither direction throws for bad input or data: null input, serialization errors and
 * contract errors all yield null, so callers must check for null to detect failure.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;

namespace BBTCore
{
    public static class JsonUtils
    {
        // オブジェクトをJSON文字列にする
        public static string SerializeObject(object entity)
        {
            if (entity == null)
                return null;

            string json = null;

            try
            {
                using (var stream = new MemoryStream())
                {
                    // Uses the runtime type rather than object, so members of a derived class are
                    // written too.
                    var serializer = new DataContractJsonSerializer(entity.GetType());
                    serializer.WriteObject(stream, entity);
                    stream.Position = 0;
                    json = Encoding.UTF8.GetString(stream.ToArray());
                }
            }
            catch (SerializationException)
            {
            }
            catch (InvalidDataContractException)
            {
            }

            return json;
        }

        // JSON文字列をオブジェクトにする
        public static T DeserializeObject<T>(string jsonString) where T : class
        {
            // default(T) is null here because T is constrained to class.
            if (jsonString == null)
                return default(T);

            var replacedString = jsonString.Replace("'", "'");
            T result = default(T);

            try
            {
                var bytes = Encoding.UTF8.GetBytes(replacedString);
                using (var stream = new MemoryStream(bytes))
                {
                    var serializer = new DataContractJsonSerializer(typeof(T));
                    stream.Position = 0;
                    // The final catch takes every other exception too, so malformed JSON of any
                    // kind yields null rather than a partial object.
                    result = (T)serializer.ReadObject(stream);
                }
            }
            catch (SerializationException)
            {
            }
            catch (InvalidDataContractException)
            {
            }
            catch (Exception)
            {
            }

            return result;
        }
    }
}
