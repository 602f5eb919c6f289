/*
 * Reads the reply to a creature capture call, whose only field is the isError flag under
 * creature.capture. ErrorCheck passes that flag and the code "3-1" to the inherited ErrorView and
 * returns its result.
 */
using UnityEngine;

using ComponentModel = System.ComponentModel;
using Newtonsoft.Json;

using static Librarys;
using static Lib_Cmn;

//アンスト獲得
[JsonObject("Creature_Capture_Response")]
[System.Serializable]
public class Creature_Capture_Response : ErrorManager
{
    [JsonProperty("creature", DefaultValueHandling = DefaultValueHandling.Include)]
    public type Type = new type();
    public class type
    {
        [JsonProperty("capture", DefaultValueHandling = DefaultValueHandling.Include)]
        public function Function = new function();
        public class function
        {

            [JsonProperty("isError", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), ComponentModel.DefaultValue(false)]
            public bool isError;
        }
    }


    public bool ErrorCheck()
    {
        return this.ErrorView(this.Type.Function.isError, "3-1");
    }
}
