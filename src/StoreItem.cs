/*
 * JSON-mapped store entry in which each field reads the JSON key of the same name. StoreFactory
 * loads arrays of these from Resources.
 */
using Newtonsoft.Json;
using System;
using UnityEngine;

[Serializable]
public class StoreItem
{
    [JsonProperty("id")]
    public string id;

    [JsonProperty("name")]
    public string name;

    [JsonProperty("amount")]
    public int amount;

    [JsonProperty("contents")]
    public string contents;

    [JsonProperty("asset")]
    public string asset;

    [JsonProperty("priceCurrency")]
    public Currency priceCurrency;

    [JsonProperty("price")]
    public int price;

    [JsonProperty("priceText")]
    public string priceText;
}
