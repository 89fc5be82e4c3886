// Stands in for the app maker's own servers: the announcement and version-up JSON files, the appcoop APIs (notice list, charge status, one-time token) and the column list, answered from the members a run sets.
using BBTCore;
using Newtonsoft.Json;

namespace BBT.Server
{
    public sealed class SiteApi
    {
        public SiteApi(Dictionary<string, Func<StandInRequest, (int Status, string Body)>> routes, IdServiceApi idService)
        {
            // The app's string resources information_url and force_versionup_alerm_url.
            routes["/json/information.json"] = request => (200, JsonUtils.SerializeObject(Information));
            routes["/json/versionup.json"] = request => (200, JsonUtils.SerializeObject(VersionUpDialogue));

            routes[new Uri(Const.NoticeAPIUrl).AbsolutePath] = request => Reply(new NoticeContentJson { NoticeList = Notices });
            routes[new Uri(Const.ChargeStatusAPIUrl).AbsolutePath] = request => Reply(new ChargeStatusJson { State = ChargeState });
            routes[new Uri(Const.AppCoopGetOneTimeToken).AbsolutePath] = request => idService.Knows(request.Header(Const.ClientToken))
                ? Reply(new OnetimeTokenJson { OnetimeToken = Guid.NewGuid().ToString("N") })
                : (401, "{\"error\":\"" + Const.ErrorCodeInvalidClientToken + "\",\"error_description\":\"unauthorized\"}");
            routes[new Uri(Const.APIUrl).AbsolutePath] = ColumnList;
        }

        public List<InformationData> Information { get; set; } = new List<InformationData>();

        public VersionUpDialogueText VersionUpDialogue { get; set; } = new VersionUpDialogueText();

        public List<NoticeListItemJson> Notices { get; set; } = new List<NoticeListItemJson>();

        /// <summary>
        /// The billing stand-in answers unpaid unless a test's own call sets otherwise; BBT_SERVER_DATA cannot.
        /// </summary>
        [JsonIgnore]
        public string ChargeState { get; set; } = VersionUpChargeTypes.NotInCharge;

        public List<StandInColumn> Columns { get; set; } = new List<StandInColumn>();

        private static (int Status, string Body) Reply(object value)
        {
            return (200, JsonConvert.SerializeObject(value));
        }

        /// <summary>
        /// Newest first, filtered by the comma lists CategoryId, TagName and TargetId (an empty one filters nothing), a page of PageCount from PageNum 1.
        /// </summary>
        private (int Status, string Body) ColumnList(StandInRequest request)
        {
            var matching = Columns.Where(column => Matches(request, "CategoryId", new[] { column.CategoryId }) && Matches(request, "TagName", column.TagNames)
                    && Matches(request, "TargetId", new[] { column.TargetId }))
                .OrderByDescending(column => DateUtils.DateFromString(column.StartDatetime)).ToList();
            int.TryParse(request.Query("PageNum"), out var pageNum);
            int.TryParse(request.Query("PageCount"), out var pageCount);
            return Reply(new ColumnListJson
            {
                Content = new ColumnListContentJson
                {
                    TotalColumnCount = matching.Count,
                    Columns = matching.Skip(Math.Max(pageNum - 1, 0) * pageCount).Take(pageCount).ToList<ColumnListItemJson>()
                }
            });
        }

        private static bool Matches(StandInRequest request, string name, IEnumerable<string> values)
        {
            var wanted = request.Query(name);
            return string.IsNullOrEmpty(wanted) || wanted.Split(',').Intersect(values ?? Enumerable.Empty<string>()).Any();
        }
    }
}
