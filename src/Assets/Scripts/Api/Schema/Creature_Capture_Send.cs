/*
 * Builds the capture request body {"creature":{"capture":[...]}}, where the capture key holds a
 * plain list of integer ids rather than a nested object.
 */
using System.Collections.Generic;
using UnityEngine;

using ComponentModel = System.ComponentModel;
using Newtonsoft.Json;

using static Librarys;
using static Lib_Cmn;

//アンスト獲得
[JsonObject("Creature_Capture_Send")]
[System.Serializable]
public class Creature_Capture_Send : ErrorManager
{
    [JsonProperty("creature", DefaultValueHandling = DefaultValueHandling.Include)]
    public type Type = new type();
    public class type
    {
        [JsonProperty("capture", DefaultValueHandling = DefaultValueHandling.Include)]
        public List<int> captures = new List<int>();
    }

    public Creature_Capture_Send()
    {

    }

    public Creature_Capture_Send(List<int> captures)
    {
        // Stores the caller's list reference, so changes made to that list later show up when this
        // object is serialized.
        this.Type.captures = captures;
    }
}
