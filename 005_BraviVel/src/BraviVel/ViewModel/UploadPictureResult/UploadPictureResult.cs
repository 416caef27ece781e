/*
 * Holds the JSON reply of a picture upload; Newtonsoft.Json fills each field from the key named in
 * its JsonProperty attribute.
 */
using Newtonsoft.Json;
using System;

namespace BraviVel.ViewModel.UploadPictureResult
{
    public class UploadPictureResult
    {
        [JsonProperty("Data")]
        public Data Data;
        [JsonProperty("IsSucceed")]
        public Boolean IsSucceed;
        [JsonProperty("Message")]
        public String Message;
        [JsonProperty("Items")]
        public Items Items;
    }
}
