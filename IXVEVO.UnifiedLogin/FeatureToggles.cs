/*
 * Maps the JSON keys Country and WeChatIcon to a string and a flag.
 */
using Newtonsoft.Json;

public class FeatureToggles
{
    [JsonProperty(PropertyName = "Country")]
    public string Country;

    [JsonProperty(PropertyName = "WeChatIcon")]
    public bool WeChatIcon;
}
