// Stands in for the ID service: its data API under /consumer/api/fw/{version}/, the UID call and the version check, keeping what each client token sends.
using System.Collections.Concurrent;
using System.Globalization;
using BBTCore;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BBT.Server
{
    public sealed class IdServiceApi
    {
        private const string Prefix = "/consumer/api/fw/{version}/";
        private readonly ConcurrentDictionary<string, StandInUser> users = new ConcurrentDictionary<string, StandInUser>();
        private readonly ConcurrentDictionary<string, string> refused = new ConcurrentDictionary<string, string>();
        private readonly Dictionary<string, Func<StandInRequest, (int Status, string Body)>> routes;

        public IdServiceApi(Dictionary<string, Func<StandInRequest, (int Status, string Body)>> routes)
        {
            this.routes = routes;

            Add(Prefix + "bbt/getData", (user, request) => Reply(new ValneVikReceiveBbt { BbtDataList = Records(user.Bbt, request) }, user, "Bbt"));
            Add(Prefix + "bbt/entry", (user, request) => Save(user, "Bbt", user.Bbt, Read<ValneVikSendBbt>(request)?.BbtDataList, bbt => bbt.Date,
                bbt => bbt.Date > DateTime.Today ? Const.ErrorCodeFutureDayForBbt : 0));
            Add(Prefix + "bbt/delete", (user, request) => Delete(user, "Bbt", user.Bbt, Read<ValneVikDelete>(request)?.DateList, 0));

            Add(Prefix + "dailymemo/getData", (user, request) => Reply(new ValneVikReceiveDailyMemo { MemoDataList = Records(user.Memos, request) }, user, "Memo"));
            Add(Prefix + "dailymemo/entry", (user, request) => Save(user, "Memo", user.Memos, Read<ValneVikSendDailyMemo>(request)?.MemoDataList, memo => memo.Date, memo => 0));
            Add(Prefix + "dailymemo/delete", (user, request) => Delete(user, "Memo", user.Memos, Read<ValneVikDelete>(request)?.DateList, 0));

            Add(Prefix + "dailyevent/getData", (user, request) => Reply(new ValneVikReceiveDailyEvent { EventDataList = Records(user.Events, request) }, user, "DailyEvent"));
            Add(Prefix + "dailyevent/entry", (user, request) => Save(user, "DailyEvent", user.Events, Read<ValneVikSendDailyEvent>(request)?.EventDataList, dailyEvent => dailyEvent.Date, dailyEvent => 0,
                (kept, sent) => EventProperties().Where(property => property.GetValue(sent) != null).ToList().ForEach(property => property.SetValue(kept, property.GetValue(sent)))));
            Add(Prefix + "dailyevent/delete", DeleteEventProperties);

            Add(Prefix + "menstruation/getData", (user, request) => Reply(new ValneVikReceiveMenstruation { MensDataList = Records(user.Menstruations, request) }, user, "Menstruation"));
            Add(Prefix + "menstruation/entry", (user, request) => Save(user, "Menstruation", user.Menstruations, Read<ValneVikSendMenstruation>(request)?.MensDataList, mens => mens.Start,
                mens => user.Menstruations.ContainsKey(mens.Start.Date) ? Const.ErrorCodeRegisterTargetMenstruationIsExist : CheckFuture(mens)));
            Add(Prefix + "menstruation/update", UpdateMenstruation);
            Add(Prefix + "menstruation/delete", (user, request) => Delete(user, "Menstruation", user.Menstruations, Read<ValneVikDelete>(request)?.DateList, Const.ErrorCodeDeleteTargetMenstruationIsNotFound));

            Add(Prefix + "userprofile/getData", (user, request) => Reply(Json(new BaseValneVikReceive(), "Profile", user.Profile)));
            Add(Prefix + "userprofile/update", UpdateProfile);
            Add(Prefix + "customprofile/getData", (user, request) => Reply(Json(new BaseValneVikReceive(), "Profile",
                new JObject(user.CustomProfile.Properties().Where(property => Names(request, "ProfileList")?.Contains(property.Name) != false)))));
            Add(Prefix + "customprofile/update", (user, request) => Edit(request, body => body.Properties().ToList().ForEach(property => user.CustomProfile[property.Name] = property.Value)));
            Add(Prefix + "customprofile/delete", (user, request) => Edit(request, body => Names(request, "ProfileList")?.ForEach(name => user.CustomProfile.Remove(name))));

            Add(Prefix + "purpose/getitem", (user, request) => Reply(new ValneVikReceivePurposeItems { PurposeList = PurposeItems }));
            Add(Prefix + "purpose/getData", (user, request) => Reply(new ValneVikReceivePurposeData
            {
                PurposeList = PurposeItems.Select(item => item.Name).Union(user.Purposes).Select(name => new ValneVikPurposeData { Name = name, Status = user.Purposes.Contains(name) ? 1 : 0 }).ToList()
            }));
            Add(Prefix + "purpose/update", (user, request) => Edit(request, body =>
            {
                user.Purposes.Clear();
                user.Purposes.UnionWith(Names(request, "PurposeList") ?? new List<string>());
            }));

            Add(Prefix + "dataexistsconfirm/getData", (user, request) => Reply(new ValneVikReceiveDataExistsV3
            {
                MenstruationIsExist = user.Menstruations.Count > 0,
                BbtIsExist = user.Bbt.Count > 0,
                MemoIsExist = user.Memos.Count > 0,
                DailyEventIsExist = user.Events.Count > 0,
            }));
            Add(Prefix + "lastmodifiedtime/getData", (user, request) =>
            {
                var json = Json(new BaseValneVikReceive());
                foreach (var kind in new[] { "Menstruation", "Bbt", "Memo", "DailyEvent" })
                {
                    json[kind] = user.LastModified.TryGetValue(kind, out var time) ? Time(time) : null;
                }
                return Reply(json);
            });

            Add(Prefix + "forecast/getMenstruation", (user, request) => Reply(Forecast(user).ExpectedMenstruation()));
            Add(Prefix + "forecast/getOvulation", (user, request) => Reply(Forecast(user).ExpectedOvulation()));
            Add(Prefix + "forecast/getAverageCycle", (user, request) => Reply(Forecast(user).AverageCycle()));
            Add(Prefix + "forecast/getPregnancyPossible", (user, request) => Reply(Forecast(user).PregnancyPossible(Date(request, "Date"))));
            Add(Prefix + "forecast/getPregnancyPossiblePeriod", (user, request) => Reply(Forecast(user).PregnancyPossiblePeriod()));
            Add(Prefix + "forecast/getPregnancyPossibleByDateRange", (user, request) => Reply(Forecast(user).PregnancyPossibleByDateRange(Date(request, "StartDate"), Date(request, "EndDate"))));
            Add(Prefix + "forecast/getOvulationByDateRange", (user, request) => Reply(Forecast(user).OvulationByDateRange(Date(request, "StartDate"), Date(request, "EndDate"))));
            Add(Prefix + "forecast/getPeriodStagePeriod", (user, request) => Reply(Forecast(user).PeriodStagePeriod()));

            Add("/consumer/api/user/uid", (user, request) => Reply(new UidProviderTypeReceive { Uid = user.Uid, IdProviderType = user.IdProviderType }));
            routes["/consumer/api/version"] = VersionCheck;
        }

        /// <summary>
        /// The profile a new account starts with, as the sign-up pages (not rebuilt) would have recorded it.
        /// </summary>
        public JObject NewProfile { get; set; } = JObject.FromObject(new { NickName = "ゲスト", Gender = "1", Birthdate = "1990-01-01", AreaCode = "ZZZZ", HopeType = "0", PermissionLicense = "2", KidsNumbers = 0 });

        public List<ValneVikPurposeItem> PurposeItems { get; } = new List<ValneVikPurposeItem>
        {
            new ValneVikPurposeItem { Name = "Pregnancy", DisplayText = "妊娠を希望している", IsEnable = true },
            new ValneVikPurposeItem { Name = "Contraception", DisplayText = "避妊したい", IsEnable = true },
            new ValneVikPurposeItem { Name = "Condition", DisplayText = "体調を管理したい", IsEnable = true },
            new ValneVikPurposeItem { Name = "Treatment", DisplayText = "不妊治療中", IsEnable = true },
        };

        /// <summary>
        /// The version check answers Required below this app version and Optional below LatestVersion (each unset: none).
        /// </summary>
        public string RequiredVersion { get; set; }

        public string LatestVersion { get; set; }

        /// <summary>
        /// When set, the only client tokens the service knows: any other is answered 401 as an unknown token is.
        /// </summary>
        public HashSet<string> KnownTokens { get; set; }

        /// <summary>
        /// While set, every data call is answered with this error code: "1" maintenance, "99" a server error.
        /// </summary>
        public string Failure { get; set; }

        /// <summary>
        /// The account of a client token: any token not refused is a user's key, made on first use.
        /// </summary>
        public StandInUser User(string clientToken)
        {
            return users.GetOrAdd(clientToken, token => new StandInUser { Profile = (JObject)NewProfile.DeepClone() });
        }

        /// <summary>
        /// Whether the token has an account not refused: made by an earlier request with it, or by User.
        /// </summary>
        public bool Knows(string clientToken)
        {
            return clientToken != null && (KnownTokens?.Contains(clientToken) ?? users.ContainsKey(clientToken)) && !refused.ContainsKey(clientToken);
        }

        /// <summary>
        /// Later requests with the token get the 401 "C003" answer (authorization revoked).
        /// </summary>
        public void Revoke(string clientToken)
        {
            refused[clientToken] = Const.ErrorUnathorizedC003;
        }

        /// <summary>
        /// The account is dropped and later requests with the token get the 401 invalid-token answer, as tokens beginning "invalid" do.
        /// </summary>
        public void Forget(string clientToken)
        {
            users.TryRemove(clientToken, out _);
            refused[clientToken] = Const.ErrorCodeInvalidClientToken.ToString();
        }

        private void Add(string path, Func<StandInUser, StandInRequest, (int Status, string Body)> handler)
        {
            routes[path] = request =>
            {
                var token = request.Header(Const.ValneVikRequestHeaderClientTokenKey);
                var code = string.IsNullOrEmpty(token) || token.StartsWith("invalid") || KnownTokens?.Contains(token) == false ? Const.ErrorCodeInvalidClientToken.ToString()
                    : token.StartsWith("revoked") ? Const.ErrorUnathorizedC003
                    : refused.TryGetValue(token, out var refusal) ? refusal : null;
                if (Failure != null)
                {
                    return (500, Json(new BaseValneVikReceive { ErrorCode = Failure, ErrorDescription = "failure" }).ToString(Formatting.None));
                }
                if (code != null)
                {
                    return (401, Json(new BaseValneVikReceive { ErrorCode = code, ErrorDescription = "unauthorized" }).ToString(Formatting.None));
                }
                var user = User(token);
                lock (user)
                {
                    return handler(user, request);
                }
            };
        }

        /// <summary>
        /// Compares the appVersion the app sends with RequiredVersion and LatestVersion, as a version server does.
        /// </summary>
        private (int Status, string Body) VersionCheck(StandInRequest request)
        {
            var version = Version.Parse(request.Query("appVersion"));
            return Reply(new ForceVersionUpFlagReceive
            {
                ForceVersionUpFlag = RequiredVersion != null && version < Version.Parse(RequiredVersion) ? ForceVersionUpFlag.Required
                    : LatestVersion != null && version < Version.Parse(LatestVersion) ? ForceVersionUpFlag.Optional : ForceVersionUpFlag.Unnecessary
            });
        }

        private static T Read<T>(StandInRequest request) where T : class
        {
            return JsonUtils.DeserializeObject<T>(request.Body);
        }

        private static JObject Parse(string json)
        {
            return JsonConvert.DeserializeObject<JObject>(json, new JsonSerializerSettings { DateParseHandling = DateParseHandling.None });
        }

        private static JObject Json(BaseValneVikReceive receive, string name = null, JToken value = null)
        {
            var json = Parse(JsonUtils.SerializeObject(receive));
            if (name != null)
            {
                json[name] = value;
            }
            return json;
        }

        private static List<string> Names(StandInRequest request, string name)
        {
            return (Parse(request.Body)?[name] as JArray)?.Select(item => (string)item).ToList();
        }

        private static string Time(DateTime utc)
        {
            return utc.ToString("yyyy-MM-dd'T'HH:mm:ss.fffffff'Z'", CultureInfo.InvariantCulture);
        }

        private static DateTime Date(StandInRequest request, string name)
        {
            return DateTime.Parse(request.Query(name), CultureInfo.InvariantCulture).Date;
        }

        private static (int Status, string Body) Reply(JObject json)
        {
            return (json["error"]?.Type is JTokenType.String ? 400 : 200, json.ToString(Formatting.None));
        }

        private static (int Status, string Body) Reply(BaseValneVikReceive receive, StandInUser user = null, string kind = null)
        {
            var json = Json(receive);
            if (kind != null && user.LastModified.TryGetValue(kind, out var time))
            {
                json["LastModifiedTime"] = Time(time);
            }
            return Reply(json);
        }

        private static (int Status, string Body) Error(int code)
        {
            return Reply(new BaseValneVikReceive { ErrorCode = code.ToString(), ErrorDescription = "refused (" + code + ")" });
        }

        private static (int Status, string Body) Edit(StandInRequest request, Action<JObject> change)
        {
            var body = Parse(request.Body);
            if (body == null)
            {
                return Error(Const.ErrorCodeInvalidParameter);
            }
            change(body);
            return Reply(new BaseValneVikReceive());
        }

        private static IdServiceForecast Forecast(StandInUser user)
        {
            return new IdServiceForecast(user.Menstruations.Keys);
        }

        private static int CheckFuture(ValneVikMenstruation mens)
        {
            return mens.Start > DateTime.Today ? Const.ErrorCodeFutureDayForStartMens : mens.End > DateTime.Today ? Const.ErrorCodeFutureDayForEndMens : 0;
        }

        private static IEnumerable<System.Reflection.PropertyInfo> EventProperties()
        {
            return typeof(ValneVikDailyEvent).GetProperties().Where(property => property.PropertyType == typeof(string));
        }

        /// <summary>
        /// With Records, the newest that many; otherwise those from StartDate to EndDate (each end optional).
        /// </summary>
        private static T[] Records<T>(SortedDictionary<DateTime, T> store, StandInRequest request)
        {
            if (int.TryParse(request.Query("Records"), out var count))
            {
                return store.Values.Reverse().Take(count).ToArray();
            }
            var from = request.Query("StartDate") == null ? DateTime.MinValue : Date(request, "StartDate");
            var to = request.Query("EndDate") == null ? DateTime.MaxValue : Date(request, "EndDate");
            return store.Where(pair => pair.Key >= from && pair.Key <= to).Select(pair => pair.Value).ToArray();
        }

        private static (int Status, string Body) Save<T>(StandInUser user, string kind, SortedDictionary<DateTime, T> store, T[] items, Func<T, DateTime> dateOf, Func<T, int> check, Action<T, T> merge = null)
        {
            if (items == null)
            {
                return Error(Const.ErrorCodeInvalidParameter);
            }
            var refusal = items.Select(check).FirstOrDefault(code => code != 0);
            if (refusal != 0)
            {
                return Error(refusal);
            }
            foreach (var item in items)
            {
                var date = dateOf(item).Date;
                if (merge != null && store.TryGetValue(date, out var kept))
                {
                    merge(kept, item);
                }
                else
                {
                    store[date] = item;
                }
            }
            user.LastModified[kind] = DateTime.UtcNow;
            return Reply(new BaseValneVikReceive(), user, kind);
        }

        private static (int Status, string Body) Delete<T>(StandInUser user, string kind, SortedDictionary<DateTime, T> store, DateTime[] dates, int missingCode)
        {
            if (dates == null)
            {
                return Error(Const.ErrorCodeInvalidParameter);
            }
            if (missingCode != 0 && dates.Any(date => !store.ContainsKey(date.Date)))
            {
                return Error(missingCode);
            }
            foreach (var date in dates)
            {
                store.Remove(date.Date);
            }
            user.LastModified[kind] = DateTime.UtcNow;
            return Reply(new BaseValneVikReceive(), user, kind);
        }

        private (int Status, string Body) DeleteEventProperties(StandInUser user, StandInRequest request)
        {
            var deletions = Read<ValneVikDeleteDailyEventList>(request)?.EventDataList;
            if (deletions == null)
            {
                return Error(Const.ErrorCodeInvalidParameter);
            }
            foreach (var deletion in deletions.Where(deletion => user.Events.ContainsKey(deletion.Date.Date)))
            {
                var kept = user.Events[deletion.Date.Date];
                foreach (var name in deletion.Properties ?? Array.Empty<string>())
                {
                    EventProperties().FirstOrDefault(property => property.Name == name)?.SetValue(kept, null);
                }
                if (EventProperties().All(property => property.GetValue(kept) == null))
                {
                    user.Events.Remove(deletion.Date.Date);
                }
            }
            user.LastModified["DailyEvent"] = DateTime.UtcNow;
            return Reply(new BaseValneVikReceive(), user, "DailyEvent");
        }

        private (int Status, string Body) UpdateMenstruation(StandInUser user, StandInRequest request)
        {
            var update = Read<ValneVikSendMenstruationUpdate>(request);
            if (update?.NewMens == null)
            {
                return Error(Const.ErrorCodeInvalidParameter);
            }
            if (!user.Menstruations.ContainsKey(update.Start.Date))
            {
                return Error(Const.ErrorCodeDeleteTargetMenstruationIsNotFound);
            }
            if (update.NewMens.Start.Date != update.Start.Date && user.Menstruations.ContainsKey(update.NewMens.Start.Date))
            {
                return Error(Const.ErrorCodeRegisterTargetMenstruationIsExist);
            }
            var refusal = CheckFuture(update.NewMens);
            if (refusal != 0)
            {
                return Error(refusal);
            }
            user.Menstruations.Remove(update.Start.Date);
            user.Menstruations[update.NewMens.Start.Date] = update.NewMens;
            user.LastModified["Menstruation"] = DateTime.UtcNow;
            return Reply(new BaseValneVikReceive(), user, "Menstruation");
        }

        private (int Status, string Body) UpdateProfile(StandInUser user, StandInRequest request)
        {
            var profile = Parse(request.Body)?["Profile"] as JObject;
            if (profile == null)
            {
                return Error(Const.ErrorCodeInvalidParameter);
            }
            var nickName = (string)profile["NickName"];
            if (string.IsNullOrEmpty(nickName))
            {
                return Error(Const.ErrorCodeNickNameIsEmpty);
            }
            if (nickName.Length > Const.ValneVikNickNameCount)
            {
                return Error(Const.ErrorCodeNickNameIsOverCount);
            }
            if (nickName.All(char.IsDigit) || nickName.IndexOfAny("@<>＠＜＞".ToCharArray()) >= 0)
            {
                return Error(Const.ErrorCodeNickNameIsBannedWord);
            }
            foreach (var property in profile.Properties())
            {
                user.Profile[property.Name == "BirthDate" ? "Birthdate" : property.Name] = property.Value;
            }
            return Reply(new BaseValneVikReceive());
        }
    }
}
