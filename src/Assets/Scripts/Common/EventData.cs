/*
 * Holds one event record exchanged as JSON through Newtonsoft.Json, with a nested list of per-team
 * score entries. Each property pairs Ignore handling with a DefaultValue, so a field still at its
 * listed default is left out of serialized output, and a missing JSON key leaves the field
 * initializer's value in place. For example, a record with only event_id set to 5 serializes as
 * {"event_id":5,"join_teams":[],"join_team_strings":[],"scores":[]}.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Newtonsoft.Json;

public class EventData
{
    [JsonProperty("event_type", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), DefaultValue(0)]
    public int event_type = 0;
    [JsonProperty("select_game", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), DefaultValue(0)]
    public int select_game = 0;
    /// <summary>
    /// Here -1, not 0, marks an unset identifier, so -1 is omitted on output while 0 is written as
    /// a real value.
    /// </summary>
    [JsonProperty("event_id", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), DefaultValue(-1)]
    public int event_id = -1;
    [JsonProperty("team_id", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), DefaultValue(-1)]
    public int team_id = -1;
    /// <summary>
    /// With no DefaultValue attribute the comparison default is null, so an empty list is still
    /// written as []; Newtonsoft also adds deserialized items to an existing list, so these start
    /// empty to end up holding only the JSON's items.
    /// </summary>
    [JsonProperty("join_teams", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
    public List<int> join_teams = new List<int>();
    [JsonProperty("join_team_strings", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
    public List<string> join_team_strings = new List<string>();
    /// <summary>
    /// An empty string is the default for this and the two date fields, so empty text is omitted;
    /// the dates stay raw strings and are not parsed here.
    /// </summary>
    [JsonProperty("event_content", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), DefaultValue("")]
    public string event_content = System.String.Empty;
    [JsonProperty("event_start_date", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), DefaultValue("")]
    public string event_start_date = System.String.Empty;
    [JsonProperty("event_end_date", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), DefaultValue("")]
    public string event_end_date = System.String.Empty;
    [JsonProperty("reward_collect_win_coin", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), DefaultValue(0)]
    public int reward_collect_win_coin = 0;
    [JsonProperty("reward_collect_lose_coin", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), DefaultValue(0)]
    public int reward_collect_lose_coin = 0;
    [JsonProperty("reward_game_win_coin", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), DefaultValue(0)]
    public int reward_game_win_coin = 0;
    [JsonProperty("reward_game_lose_coin", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), DefaultValue(0)]
    public int reward_game_lose_coin = 0;
    [JsonProperty("scores", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
    public List<Scores> scores = new List<Scores>();


    /// <summary>
    /// One entry per team in scores; its team_id treats 0 as the unset value and omits it, unlike
    /// the outer team_id, whose unset marker is -1.
    /// </summary>
    public class Scores
    {
        [JsonProperty("team_id", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), DefaultValue(0)]
        public int team_id = 0;
        [JsonProperty("game_score", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), DefaultValue(0)]
        public ulong game_score = 0;
        [JsonProperty("creature_count", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), DefaultValue(0)]
        public ulong creature_count = 0;
    }

}
