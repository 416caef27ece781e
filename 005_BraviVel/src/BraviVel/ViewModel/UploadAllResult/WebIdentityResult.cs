/*
 * Maps a JSON reply holding a success flag, a message and an Items object that carries an integer
 * Code.
 */
using Newtonsoft.Json;

namespace BraviVel.ViewModel.UploadAllResult
{
    public class UploadAllResult
    {
        [JsonProperty("IsSucceed")]
        public bool IsSucceed;
        [JsonProperty("Message")]
        public string Message;
        [JsonProperty("Items")]
        public Items Items;
    }
    public class Items
    { 
        [JsonProperty("Code")]
        public int Code;
    }
}
