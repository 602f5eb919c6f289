/*
 * Reads the creature list reply {"creature":{"getList":[...]}} as a flat list of integers.
 */
using System.Collections.Generic;
using UnityEngine;

using ComponentModel = System.ComponentModel;
using Newtonsoft.Json;

using static Librarys;
using static Lib_Cmn;

//アンスト獲得リスト
[JsonObject("Creature_GetList")]
[System.Serializable]
public class Creature_GetList : ErrorManager
{
    [JsonProperty("creature", DefaultValueHandling = DefaultValueHandling.Include)]
    public type Type = new type();
    public class type
    {
        [JsonProperty("getList", DefaultValueHandling = DefaultValueHandling.Include)]
        public List<int> getList = new List<int>();
    }

    public bool ErrorCheck()
    {
        // This reply has no isError field, so ErrorCheck returns false without calling ErrorView.
        return false;
    }
}
