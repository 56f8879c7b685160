/*
 * Notification payload of title, body and type; the JsonProperty attributes bind them to the
 * lowercase JSON keys title, body and type.
 */
using System;
using Newtonsoft.Json;

namespace RalleLia.Models
{
    public class MessageNotification
    {
        [JsonProperty("title")]
        public string Title
        {
            get; set;
        }

        [JsonProperty("body")]
        public string Body
        {
            get; set;
        }

        [JsonProperty("type")]
        public string Type
        {
            get; set;
        }

    }
}
