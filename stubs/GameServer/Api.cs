// A stand-in for CatLight's game API server, which is not available: one handler a schema class of the client.
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Server
    {
        const string DateFormat = "yyyy/MM/dd HH:mm:ss";

        Dictionary<string, Func<UserState, JToken, JToken>> Handlers() => new Dictionary<string, Func<UserState, JToken, JToken>>
        {
            ["user.add"] = UserAdd,
            ["user.get"] = UserGet,
            ["user.saveAction"] = UserSaveAction,
            ["user.languageChange"] = UserLanguageChange,
            ["user.lightChange"] = UserLightChange,
            ["user.bgChange"] = UserBgChange,
            ["login.timeGet"] = LoginTimeGet,
            ["login.login"] = LoginLogin,
            ["login.eventReward"] = LoginEventReward,
            ["coin.add"] = CoinAdd,
            ["creature.capture"] = CreatureCapture,
            ["creature.getList"] = (u, r) => new JArray(u.Captured),
            ["coinShop.get"] = CoinShopGet,
            ["coinShop.pay"] = CoinShopPay,
            ["purchaseShop.get"] = (u, r) => Ok(new JObject { ["shopLists"] = catalog["purchaseItems"].DeepClone() }),
            ["purchaseShop.pay"] = PurchaseShopPay,
            ["purchaseShop.useItem"] = PurchaseShopUseItem,
            ["badge.masterGet"] = BadgeMasterGet,
            ["badge.userGet"] = (u, r) => Ok(new JObject { ["users"] = new JArray(u.Badges) }),
            ["badge.update"] = BadgeUpdate,
            ["news.get"] = NewsGet,
            ["event.eventGet"] = EventGet,
            ["event.join"] = EventJoin,
            ["event.scoreSave"] = EventScoreSave,
            ["inheriting.issue"] = InheritingIssue,
            ["inheriting.validate"] = InheritingValidate,
            ["inheriting.accept"] = InheritingAccept,
            ["ads.show"] = AdsShow,
            ["company.anotherGames"] = CompanyAnotherGames,
        };

        // ---- helpers ----
        static JObject Ok(JObject o) { o["isError"] = false; return o; }
        static JObject Error() => new JObject { ["isError"] = true };
        static int Int(JToken req, string name, int dflt = 0)
        {
            var t = (req as JObject)?[name];
            if (t == null || t.Type == JTokenType.Null) return dflt;
            try { return t.Value<int>(); } catch (Exception) { return dflt; }
        }
        static string Str(JToken req, string name) => (req as JObject)?[name]?.Type == JTokenType.String ? (string)req[name] : "";
        static LightState Light(UserState u, int id) => u.Lights.FirstOrDefault(l => l.LightId == id);
        static string NewToken() => Guid.NewGuid().ToString("N");

        // Catalogue dates are offsets in days to today: start at 00:00:00, end at 23:59:59 (server local time).
        static DateTime StartOf(JToken o) => DateTime.Today.AddDays((int)o["startDay"]);
        static DateTime EndOf(JToken o) => DateTime.Today.AddDays((int)o["endDay"] + 1).AddSeconds(-1);
        static bool Running(JToken o) { var now = DateTime.Now; return StartOf(o) <= now && now <= EndOf(o); }
        static bool Ended(JToken o) => EndOf(o) < DateTime.Now;
        IEnumerable<JObject> Events => catalog["events"].Children<JObject>();

        // ---- user ----
        JToken UserAdd(UserState _, JToken req)
        {
            var u = new UserState
            {
                UserId = state.NextUserId++,
                Token = NewToken(),
                Timezone = Str(req, "timezone"),
                Language = Str(req, "language"),
                CreatedAt = DateTime.Now.ToString(DateFormat),
            };
            u.Lights.Add(new LightState { LightId = 1, Colors = { 0 }, SelectedColor = 0 });
            u.CurrentLight = 1;
            u.Backgrounds.Add(1);
            u.CurrentBackground = 1;
            state.Users[u.UserId] = u;
            dirty = true;
            return Ok(new JObject { ["user_id"] = u.UserId, ["token"] = u.Token, ["timezone"] = u.Timezone, ["language"] = u.Language });
        }

        JToken UserGet(UserState u, JToken req)
        {
            var lights = new JArray();
            foreach (var l in u.Lights.OrderBy(l => l.LightId))
            {
                bool current = l.LightId == u.CurrentLight;
                // Only the current light's colour is marked: the client takes the last marked colour of all lights.
                var colors = new JArray(l.Colors.OrderBy(c => c).Select(c => new JObject
                {
                    ["color_no"] = c,
                    ["current_select"] = current && c == l.SelectedColor ? 1 : 0,
                }));
                lights.Add(new JObject
                {
                    ["light_id"] = l.LightId,
                    ["brightness_level"] = l.BrightnessLevel,
                    ["keeping_level"] = l.KeepingLevel,
                    ["current_select"] = current ? 1 : 0,
                    ["has_colors"] = colors,
                });
            }
            var bgs = new JArray(u.Backgrounds.OrderBy(b => b).Select(b => new JObject
            {
                ["background_id"] = b,
                ["current_select"] = b == u.CurrentBackground ? 1 : 0,
            }));
            return Ok(new JObject
            {
                ["user_id"] = u.UserId,
                ["coin"] = u.Coin,
                ["purchase_battery_count"] = u.PurchaseBatteryCount,
                ["language"] = u.Language,
                ["last_login_date"] = u.LastLoginDate,
                ["current_continue_login_num"] = u.ContinueLoginNum,
                ["max_continue_login_num"] = u.MaxContinueLoginNum,
                ["lights"] = lights,
                ["backgrounds"] = bgs,
            });
        }

        JToken UserSaveAction(UserState u, JToken req)
        {
            int id = Int(req, "actionId");
            if (id <= 0) return Error();
            u.Actions[id] = u.Actions.GetValueOrDefault(id) + 1;
            dirty = true;
            return Ok(new JObject { ["actionId"] = id });
        }

        JToken UserLanguageChange(UserState u, JToken req)
        {
            string language = Str(req, "language");
            if (language == "") return Error();
            u.Language = language;
            dirty = true;
            return Ok(new JObject { ["language"] = language });
        }

        JToken UserLightChange(UserState u, JToken req)
        {
            int lightId = Int(req, "lightId"), colorNo = Int(req, "colorNo");
            var l = Light(u, lightId);
            if (l == null || !l.Colors.Contains(colorNo)) return Error();
            u.CurrentLight = lightId;
            l.SelectedColor = colorNo;
            dirty = true;
            return Ok(new JObject { ["lightId"] = lightId, ["colorNo"] = colorNo });
        }

        JToken UserBgChange(UserState u, JToken req)
        {
            int id = Int(req, "backgroundId");
            if (!u.Backgrounds.Contains(id)) return Error();
            u.CurrentBackground = id;
            dirty = true;
            return Ok(new JObject { ["backgroundId"] = id });
        }

        // ---- login ----
        JToken LoginTimeGet(UserState u, JToken req)
        {
            // The game's day/night cycle is two halves of 6 hours (Main.FLOW_OF_TIME): 00-06 dark, 06-12 noon,
            // 12-18 dark, 18-24 noon. The elapsed values are totals since the current half began (the client
            // uses elapsedSeconds as its cycle position).
            var now = DateTime.Now;
            int half = now.Hour / 6;
            var elapsed = now - now.Date.AddHours(half * 6);
            return Ok(new JObject
            {
                ["y"] = now.Year, ["m"] = now.Month, ["d"] = now.Day,
                ["h"] = now.Hour, ["i"] = now.Minute, ["s"] = now.Second,
                ["date"] = now.ToString(DateFormat),
                ["isNoon"] = half % 2 == 1,
                ["elapsedHour"] = (int)elapsed.TotalHours,
                ["elapseMinutes"] = (int)elapsed.TotalMinutes,
                ["elapsedSeconds"] = (int)elapsed.TotalSeconds,
            });
        }

        JToken LoginLogin(UserState u, JToken req)
        {
            var now = DateTime.Now;
            string today = now.ToString("yyyy-MM-dd"), yesterday = now.AddDays(-1).ToString("yyyy-MM-dd");
            bool todayLogin = u.LoginDates.Contains(today);
            var list = (JArray)catalog["loginBonus"];
            var answer = new JObject { ["isTodayLogin"] = todayLogin, ["lastLoginDate"] = u.LastLoginDate };
            int index = -1;
            if (!todayLogin)
            {
                u.ContinueLoginNum = u.LoginDates.LastOrDefault() == yesterday ? u.ContinueLoginNum + 1 : 1;
                u.MaxContinueLoginNum = Math.Max(u.MaxContinueLoginNum, u.ContinueLoginNum);
                u.LoginDates.Add(today);
                if (list.Count > 0)
                {
                    index = (u.ContinueLoginNum - 1) % list.Count;
                    GiveReward(u, (int)list[index]["kind"], (int)list[index]["num"]);
                }
            }
            u.LastLoginDate = now.ToString(DateFormat);
            dirty = true;
            answer["bonus"] = new JObject { ["index"] = index, ["list"] = list.DeepClone() };
            return Ok(answer);
        }

        // Login bonus kinds: 1 coins, 2 auto batteries (purchase_battery_count).
        static void GiveReward(UserState u, int kind, int num)
        {
            if (kind == 1) u.Coin += num;
            else if (kind == 2) u.PurchaseBatteryCount += num;
        }

        JToken LoginEventReward(UserState u, JToken req)
        {
            var list = new JArray();
            foreach (var ev in Events.Where(Ended))
            {
                int id = (int)ev["event_id"];
                if (!u.JoinedEvents.ContainsKey(id) || u.RewardedEvents.Contains(id)) continue;
                var data = EventData(ev, u);
                u.Coin += EventRewardCoin(data);
                u.RewardedEvents.Add(id);
                dirty = true;
                list.Add(data);
            }
            return Ok(new JObject { ["timezone"] = Str(req, "timezone"), ["eventList"] = list });
        }

        // The same sum the client shows on the result screen (EventStatus.EventResultOpen).
        static int EventRewardCoin(JObject data)
        {
            var s = (JArray)data["scores"];
            bool first = (int)data["team_id"] == (int)data["join_teams"][0];
            int Part(string field, string win, string lose)
            {
                long a = (long)s[0][field], b = (long)s[1][field];
                if (a == b) return ((int)data[win] + (int)data[lose]) / 2;
                return (a > b) == first ? (int)data[win] : (int)data[lose];
            }
            return Part("game_score", "reward_game_win_coin", "reward_game_lose_coin")
                 + Part("creature_count", "reward_collect_win_coin", "reward_collect_lose_coin");
        }

        // ---- coin / creature ----
        JToken CoinAdd(UserState u, JToken req)
        {
            int coin = Int(req, "coin");
            if (u.Coin + (long)coin < 0 || u.Coin + (long)coin > int.MaxValue) return Error();
            u.Coin += coin;
            dirty = true;
            return Ok(new JObject { ["coin"] = u.Coin });
        }

        JToken CreatureCapture(UserState u, JToken req)
        {
            // Creature_Capture_Send posts {"creature":{"capture":[numbers]}}; the answer is {"creature":{"capture":{"isError":...}}}.
            if (!(req is JArray numbers) || numbers.Any(n => n.Type != JTokenType.Integer)) return Error();
            foreach (int n in numbers.Select(n => (int)n))
                if (!u.Captured.Contains(n)) u.Captured.Add(n);
            u.Captured.Sort();
            u.CaptureCount += numbers.Count;
            foreach (var ev in Events.Where(Running))
                if (u.JoinedEvents.TryGetValue((int)ev["event_id"], out int team))
                    Score((int)ev["event_id"], team).CreatureCount += numbers.Count;
            dirty = true;
            return Ok(new JObject());
        }

        // ---- coin shop ----
        JToken CoinShopGet(UserState u, JToken req)
        {
            var byLight = new JArray(catalog["coinShop"]["lights"].Children<JObject>()
                .GroupBy(i => (int)i["light_id"])
                .Select(g => new JArray(g.Select(i => i.DeepClone()))));
            return Ok(new JObject { ["shopLists"] = byLight, ["backgroundLists"] = catalog["coinShop"]["backgrounds"].DeepClone() });
        }

        JToken CoinShopPay(UserState u, JToken req)
        {
            int productId = Int(req, "productId"), buyType = Int(req, "buyType", -1);
            var item = catalog["coinShop"]["lights"].Concat(catalog["coinShop"]["backgrounds"])
                .FirstOrDefault(i => (int)i["product_id"] == productId);
            if (item == null || (buyType != -1 && buyType != (int)item["buy_type"])) return Error();
            int type = (int)item["buy_type"], price = (int)item["buy_coin"], limit = (int)item["purchase_limit"];
            int lightId = (int?)item["light_id"] ?? 0, colorNo = (int?)item["color_no"] ?? 0, bgId = (int?)item["background_id"] ?? 0;
            var light = Light(u, lightId);
            bool can = type switch
            {
                0 => light == null,
                1 => light != null && !light.Colors.Contains(colorNo),
                2 => light != null && light.BrightnessLevel < limit,
                3 => light != null && light.KeepingLevel < limit,
                4 => !u.Backgrounds.Contains(bgId),
                _ => false,
            };
            if (!can || u.Coin < price) return Error();
            u.Coin -= price;
            switch (type)
            {
                case 0: u.Lights.Add(new LightState { LightId = lightId, Colors = { 0 } }); break;
                case 1: light.Colors.Add(colorNo); break;
                case 2: light.BrightnessLevel++; break;
                case 3: light.KeepingLevel++; break;
                case 4: u.Backgrounds.Add(bgId); break;
            }
            dirty = true;
            var answer = (JObject)item.DeepClone();
            answer["productId"] = productId;
            answer["buyType"] = type;
            return Ok(answer);
        }

        // ---- purchase shop ----
        JToken PurchaseShopPay(UserState u, JToken req)
        {
            // No store receipt is checked here, so none is accepted: code 3 is "invalid purchase" (Purchaser.cs).
            return new JObject
            {
                ["isError"] = true,
                ["code"] = 3,
                ["reason"] = "the stand-in server accepts no store receipt",
                ["purchaseId"] = Str(req, "purchaseId"),
                ["purchase_battery_count"] = u.PurchaseBatteryCount,
            };
        }

        JToken PurchaseShopUseItem(UserState u, JToken req)
        {
            int n = Int(req, "useNum");
            if (n < 0 || n > u.PurchaseBatteryCount) return Error();
            u.PurchaseBatteryCount -= n;
            dirty = true;
            return Ok(new JObject { ["useNum"] = n, ["purchase_battery_count"] = u.PurchaseBatteryCount });
        }

        // ---- badges ----
        JToken BadgeMasterGet(UserState u, JToken req)
        {
            var masters = new JArray(catalog["badges"].Select(b => new JObject
            {
                ["badge_id"] = b["badge_id"],
                ["reward_coin"] = b["reward_coin"],
                ["badge_term_localize"] = b["badge_term_localize"],
            }));
            return Ok(new JObject { ["masters"] = masters });
        }

        JToken BadgeUpdate(UserState u, JToken req)
        {
            int count = 0;
            foreach (var b in catalog["badges"])
            {
                int id = (int)b["badge_id"];
                if (u.Badges.Contains(id) || !BadgeMet(u, b["condition"])) continue;
                u.Badges.Add(id);
                u.Coin += (int?)b["reward_coin"] ?? 0;
                count++;
            }
            if (count > 0) dirty = true;
            return Ok(new JObject { ["updateCount"] = count });
        }

        // Conditions: {"kind":"action","actionId":n,"count":c}, {"kind":"capture","count":c} (distinct creatures), {"kind":"coin","count":c} (coins held).
        static bool BadgeMet(UserState u, JToken c)
        {
            int count = (int?)c?["count"] ?? 0;
            switch ((string)c?["kind"])
            {
                case "action": return u.Actions.GetValueOrDefault((int)c["actionId"]) >= count;
                case "capture": return u.Captured.Count >= count;
                case "coin": return u.Coin >= count;
                default: return false;
            }
        }

        // ---- news / events ----
        JToken NewsGet(UserState u, JToken req)
        {
            var list = new JArray(catalog["news"].Where(Running).Select(n => new JObject
            {
                ["post_start_date"] = StartOf(n).ToString(DateFormat),
                ["post_end_date"] = EndOf(n).ToString(DateFormat),
                ["news_title"] = n["news_title"],
                ["news_content"] = n["news_content"],
            }));
            return Ok(new JObject { ["timezone"] = Str(req, "timezone"), ["newsList"] = list });
        }

        TeamScore Score(int eventId, int teamId)
        {
            if (!state.TeamScores.TryGetValue(eventId, out var teams)) state.TeamScores[eventId] = teams = new Dictionary<int, TeamScore>();
            if (!teams.TryGetValue(teamId, out var score)) teams[teamId] = score = new TeamScore();
            return score;
        }

        /// <summary>An EventData (EventData.cs) for the user: team_id -1 before joining, scores of both teams.</summary>
        JObject EventData(JObject ev, UserState u)
        {
            int id = (int)ev["event_id"];
            var scores = new JArray();
            foreach (int team in ev["join_teams"].Select(t => (int)t))
            {
                var baseScore = ev["baseScores"]?.FirstOrDefault(s => (int)s["team_id"] == team);
                state.TeamScores.TryGetValue(id, out var teams);
                TeamScore added = null;
                teams?.TryGetValue(team, out added);
                scores.Add(new JObject
                {
                    ["team_id"] = team,
                    ["game_score"] = ((long?)baseScore?["game_score"] ?? 0) + (added?.GameScore ?? 0),
                    ["creature_count"] = ((long?)baseScore?["creature_count"] ?? 0) + (added?.CreatureCount ?? 0),
                });
            }
            var data = new JObject
            {
                ["event_type"] = ev["event_type"],
                ["select_game"] = ev["select_game"],
                ["event_id"] = id,
                ["team_id"] = u.JoinedEvents.TryGetValue(id, out int myTeam) ? myTeam : -1,
                ["join_teams"] = ev["join_teams"].DeepClone(),
                ["join_team_strings"] = ev["join_team_strings"].DeepClone(),
                ["event_content"] = ev["event_content"],
                ["event_start_date"] = StartOf(ev).ToString(DateFormat),
                ["event_end_date"] = EndOf(ev).ToString(DateFormat),
            };
            foreach (var f in new[] { "reward_collect_win_coin", "reward_collect_lose_coin", "reward_game_win_coin", "reward_game_lose_coin" })
                data[f] = ev[f];
            data["scores"] = scores;
            return data;
        }

        JToken EventGet(UserState u, JToken req)
        {
            var list = new JArray(Events.Where(Running).Select(ev => EventData(ev, u)));
            return Ok(new JObject { ["timezone"] = Str(req, "timezone"), ["eventList"] = list });
        }

        JToken EventJoin(UserState u, JToken req)
        {
            // resultCode (NCMB_EventSchema.cs): -1 system error, 0 outside the period, 1 already joined, 2 joined.
            int eventId = Int(req, "eventId", -1), teamId = Int(req, "teamId", -1);
            var ev = Events.FirstOrDefault(e => (int)e["event_id"] == eventId);
            int code;
            if (ev == null || !ev["join_teams"].Any(t => (int)t == teamId)) code = -1;
            else if (!Running(ev)) code = 0;
            else if (u.JoinedEvents.TryGetValue(eventId, out int joined)) { code = 1; teamId = joined; }
            else
            {
                u.JoinedEvents[eventId] = teamId;
                Score(eventId, teamId);
                dirty = true;
                code = 2;
            }
            return Ok(new JObject { ["eventId"] = eventId, ["teamId"] = teamId, ["resultCode"] = code });
        }

        JToken EventScoreSave(UserState u, JToken req)
        {
            // Adds to the user's team in the current event (the first running one, as the client takes eventList[0]).
            int score = Int(req, "score");
            var ev = Events.FirstOrDefault(Running);
            if (score < 0) return Error();
            if (ev == null || !u.JoinedEvents.TryGetValue((int)ev["event_id"], out int team))
                return Ok(new JObject { ["score"] = 0, ["updateScore"] = 0 }); // not in a team: nothing to add
            int id = (int)ev["event_id"];
            Score(id, team).GameScore += score;
            u.EventScores[id] = u.EventScores.GetValueOrDefault(id) + score;
            dirty = true;
            return Ok(new JObject { ["score"] = u.EventScores[id], ["updateScore"] = score });
        }

        // ---- transfer (inheriting) ----
        JToken InheritingIssue(UserState u, JToken req)
        {
            const string letters = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";
            string password;
            do password = new string(Enumerable.Range(0, 10).Select(_ => letters[Random.Shared.Next(letters.Length)]).ToArray());
            while (state.Users.Values.Any(x => x.TransferPassword == password));
            u.TransferPassword = password; // a new password replaces the old one
            dirty = true;
            return Ok(new JObject { ["password"] = password });
        }

        UserState TransferUser(JToken req)
        {
            string password = Str(req, "password").Trim();
            int userId = Int(req, "userId");
            return password != "" && state.Users.TryGetValue(userId, out var u) && string.Equals(u.TransferPassword, password, StringComparison.OrdinalIgnoreCase) ? u : null;
        }

        JToken InheritingValidate(UserState _, JToken req)
        {
            var u = TransferUser(req);
            if (u == null) return new JObject { ["isError"] = true, ["userId"] = Int(req, "userId"), ["user_id"] = 0 };
            return Ok(new JObject { ["userId"] = u.UserId, ["user_id"] = u.UserId });
        }

        JToken InheritingAccept(UserState _, JToken req)
        {
            var u = TransferUser(req);
            if (u == null) return new JObject { ["isError"] = true, ["userId"] = Int(req, "userId"), ["user_id"] = 0 };
            u.Token = NewToken(); // the old device's token stops working too
            u.TransferPassword = null;
            dirty = true;
            return Ok(new JObject { ["userId"] = u.UserId, ["user_id"] = u.UserId, ["token"] = u.Token });
        }

        // ---- ads / company ----
        JToken AdsShow(UserState u, JToken req)
        {
            u.AdsShown++;
            dirty = true;
            return Ok(new JObject { ["adsId"] = Int(req, "adsId"), ["total_ads_view_count"] = u.AdsShown });
        }

        JToken CompanyAnotherGames(UserState u, JToken req)
        {
            // Relative icon/banner paths ("img/icon1.png") point at this server's blank PNGs.
            string Abs(JToken t) => ((string)t ?? "").StartsWith("http") ? (string)t : Url + ((string)t ?? "").TrimStart('/');
            var list = new JArray(catalog["anotherGames"].Select(g => new JObject
            {
                ["icon"] = Abs(g["icon"]),
                ["google"] = g["google"],
                ["banner"] = Abs(g["banner"]),
            }));
            return Ok(new JObject { ["gameList"] = list });
        }
    }
}
