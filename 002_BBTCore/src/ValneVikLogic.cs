/*
 * Wraps a health-data web API behind blocking calls. Each public method builds an endpoint URL
 * through ValneVikApiUrlCreator, makes a JSON body by serializing or by hand, and waits on one of
 * two private async senders that add the clientToken and platformId headers and send a POST or GET
 * through the shared httpClient. SendRequestAsync deserializes the response straight into the
 * requested receive type. SendRequest4StrAsync returns the raw string, so GetReceiveJsonByType can
 * pick the receive class from the master type T. SaveData first splits its entity into chunks with
 * DivideSendEntities and posts them in order, stopping at the first unsuccessful result. Both
 * senders write the static ValneVikService.LastStatusCode, so it reflects the latest request made
 * by any instance.
 */
using System.Text;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace BBTCore
{
    /// <summary>
    /// データ送受信クラス
    /// </summary>
    public class ValneVikLogic
    {
        /// <summary>
        /// Set once by the constructor, to either the injected client or one from
        /// InitDefaultClient, and reused by every request this instance sends. It is protected, so
        /// subclasses reach the same client.
        /// </summary>
        protected HttpClient httpClient;

        /// <summary>
        /// Stored unchanged by the constructor and added as the clientToken header by both senders,
        /// unless a caller of SendRequestAsync supplies its own header set.
        /// </summary>
        private readonly string clientToken;
        /// <summary>
        /// webApi実行クラス
        /// </summary>
        public ValneVikService service { get; set; } = new ValneVikService();

        /// <summary>
        /// Only InitDefaultClient applies this value. An injected client keeps whatever timeout it
        /// already has. A request running past 30 seconds is cancelled, and the caller's task.Wait
        /// surfaces that as an AggregateException.
        /// </summary>
        protected static readonly int TIMEOUT_SECONDS = 30;

        /// <summary>
        /// Used only by GetData for the Menstruation category, where this count goes to
        /// CreateUrlGetData in place of the start and end dates.
        /// </summary>
        private const int numberOfGetMenstruationData = 12;

        /// <summary>
        /// Chains to the two-argument constructor with a null client, so a default HttpClient is
        /// always created on this path.
        /// </summary>
        public ValneVikLogic(string clientToken)
            : this(clientToken, null) { }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ValneVikLogic(string clientToken, HttpClient client = null)
        {
            // Kept as given; it is read again on every request by SendRequestAsync and
            // SendRequest4StrAsync.
            this.clientToken = clientToken;

            // A null client leads to a fresh default client. A non-null client is used as is, with
            // none of the default timeout or cache settings applied to it.
            if (client == null)
            {
                // 通信用クライアントが渡されなかった場合は、デフォルトを作成する
                InitDefaultClient();
            }
            else
            {
                // 渡されたら、そちらを使用する（ユニットテストなどで使用）
                httpClient = client;
            }
        }
        /// <summary>
        /// Creates a separate HttpClient for each ValneVikLogic built without an injected client.
        /// </summary>
        private void InitDefaultClient()
        {
            httpClient = new HttpClient();
            // TIMEOUT_SECONDS of 30 gives a 30-second limit per request.
            httpClient.Timeout = TimeSpan.FromSeconds(TIMEOUT_SECONDS);
            // Adds Cache-Control: no-cache to every request from this client, so intermediaries
            // are asked not to serve stored responses.
            httpClient.DefaultRequestHeaders.CacheControl = new CacheControlHeaderValue() { NoCache = true };
        }

        /// <summary>
        /// 送信データエンティティを分割する
        /// </summary>
        protected List<BaseValneVikSend> DivideSendEntities(BaseValneVikSend sendEntity)
        {
            // The returned list is never null. SaveData loops over it, so an empty list means
            // nothing is sent.
            List<BaseValneVikSend> divideEntities = new List<BaseValneVikSend>();

            // With a null entity, the empty list makes SaveData skip its loop and return null
            // without any request.
            if (sendEntity == null)
            {
                return divideEntities;
            }

            // Each of the five list-bearing send types follows one pattern. Its array is copied
            // into a List<ValneVikTwoWayData>, Specification.DivideSendEntities splits it, and
            // each chunk is wrapped in a new entity of the same send type.
            if (sendEntity is ValneVikSendBbt sendBbt)
            {
                // A null BbtDataList adds nothing, so SaveData sends no request for it and returns
                // null.
                if (sendBbt.BbtDataList != null)
                {
                    // Copying the array into a new list lets Specification.DivideSendEntities work
                    // on the base element type without touching the caller's array.
                    List<List<ValneVikTwoWayData>> divideList = Specification.DivideSendEntities((new List<ValneVikTwoWayData>(sendBbt.BbtDataList)));

                    // One new send entity per chunk, in the order the chunks come back, which is
                    // also the order SaveData posts them.
                    foreach (List<ValneVikTwoWayData> list in divideList)
                    {
                        // Cast<ValneVikBbt> needs every element of the chunk to be a ValneVikBbt,
                        // or ToArray throws. Only BbtDataList is set on the new entity, so any
                        // other property of the incoming entity is not carried into the chunks.
                        divideEntities.Add(new ValneVikSendBbt() { BbtDataList = list.Cast<ValneVikBbt>().ToArray() });
                    }
                }
            }
            else if (sendEntity is ValneVikSendDailyMemo sendDailyMemo)
            {
                // Same split as the Bbt branch. A null MemoDataList yields no chunks and no
                // request.
                if (sendDailyMemo.MemoDataList != null)
                {
                    List<List<ValneVikTwoWayData>> divideList = Specification.DivideSendEntities((new List<ValneVikTwoWayData>(sendDailyMemo.MemoDataList)));

                    foreach (List<ValneVikTwoWayData> list in divideList)
                    {
                        // Each chunk element must be a ValneVikDailyMemo for the cast to succeed,
                        // and only MemoDataList is copied into the new entity.
                        divideEntities.Add(new ValneVikSendDailyMemo() { MemoDataList = list.Cast<ValneVikDailyMemo>().ToArray() });
                    }
                }
            }
            else if (sendEntity is ValneVikSendDailyPlan sendDailyPlan)
            {
                // Same split as the Bbt branch, for PlanDataList. A null list yields no chunks.
                if (sendDailyPlan.PlanDataList != null)
                {
                    List<List<ValneVikTwoWayData>> divideList = Specification.DivideSendEntities((new List<ValneVikTwoWayData>(sendDailyPlan.PlanDataList)));

                    foreach (List<ValneVikTwoWayData> list in divideList)
                    {
                        // Each chunk element must be a ValneVikDailyPlan, and only PlanDataList is
                        // carried over.
                        divideEntities.Add(new ValneVikSendDailyPlan() { PlanDataList = list.Cast<ValneVikDailyPlan>().ToArray() });
                    }
                }
            }
            else if (sendEntity is ValneVikSendDailyHealth sendDailyHealth)
            {
                // Same split as the Bbt branch, for HealthDataList. A null list yields no chunks.
                if (sendDailyHealth.HealthDataList != null)
                {
                    List<List<ValneVikTwoWayData>> divideList = Specification.DivideSendEntities((new List<ValneVikTwoWayData>(sendDailyHealth.HealthDataList)));

                    foreach (List<ValneVikTwoWayData> list in divideList)
                    {
                        // Each chunk element must be a ValneVikDailyHealth, and only
                        // HealthDataList is carried over.
                        divideEntities.Add(new ValneVikSendDailyHealth() { HealthDataList = list.Cast<ValneVikDailyHealth>().ToArray() });
                    }
                }
            }
            else if (sendEntity is ValneVikSendDailyEvent sendDailyEvent)
            {
                // Same split as the Bbt branch, for EventDataList. A null list yields no chunks.
                if (sendDailyEvent.EventDataList != null)
                {
                    List<List<ValneVikTwoWayData>> divideList = Specification.DivideSendEntities((new List<ValneVikTwoWayData>(sendDailyEvent.EventDataList)));

                    foreach (List<ValneVikTwoWayData> list in divideList)
                    {
                        // Each chunk element must be a ValneVikDailyEvent, and only EventDataList
                        // is carried over.
                        divideEntities.Add(new ValneVikSendDailyEvent() { EventDataList = list.Cast<ValneVikDailyEvent>().ToArray() });
                    }
                }
            }
            else
            {
                // Any other send type goes through whole as a one-element list, so SaveData posts
                // it exactly once with all its properties.
                divideEntities.Add(sendEntity);
            }

            // The list holds either the chunks in order, the single untouched entity, or nothing.
            return divideEntities;
        }

        /// <summary>
        /// エンドポイントにデータ登録を行う
        /// 
        /// 登録用エンドポイント処理
        /// </summary>
        /// <typeparam name="T">対象型</typeparam>
        /// <param name="sendEntity">送信データエンティティ</param>
        /// <returns>送信結果</returns>
        public virtual BaseValneVikReceive SaveData<T>(BaseValneVikSend sendEntity)
        {
            // The split comes first, so each POST carries one chunk rather than the whole list.
            List<BaseValneVikSend> divideEntities = this.DivideSendEntities(sendEntity);

            // This stays null when the split list is empty, and that null is then what SaveData
            // returns.
            BaseValneVikReceive result = null;

            // 送信用データを分割して送る（分割データなしの場合は、ここも１回のみ）
            foreach (BaseValneVikSend baseSendEntity in divideEntities)
            {
                // Each chunk is handled on its own: the API type and URL are rebuilt from T, its
                // JSON is serialized, and one POST is sent.
                if (baseSendEntity != null)
                {
	                // apiタイプを取得
	                ValneVikApiUrlCreator.APIType apiType = ValneVikApiUrlCreator.GetApiTypeWithLocalMasterType(typeof(T));

	                // 登録系（update）apiのurlを作成
	                string createUrl = ValneVikApiUrlCreator.CreateUrlEntryData(apiType);

	                // 送信用データをJson文字列にシリアライズ
	                string jsonParam = JsonUtils.SerializeObject(baseSendEntity);

                    // This stays null if the request fails, and the null is then passed on to
                    // GetReceiveJsonByType.
                    string jsonStr = null;
                    try
                    {
                        // Wait blocks the calling thread until the POST finishes. A fault or
                        // timeout comes back as an AggregateException.
                        Task<string> task = SendRequest4StrAsync("POST", createUrl, jsonParam);
                        task.Wait();
                        jsonStr = task.Result;
                    }			
                    catch (AggregateException aggregate)
                    {
                        // キャンセルした際の処理
                        foreach (var ex in aggregate.InnerExceptions)
                        {
                            // Only each inner message is written to the console, so the loop
                            // continues with jsonStr still null.
                            Console.WriteLine(ex.Message);
                        }
                    }

                    // Each chunk's result replaces the previous one, so SaveData returns the last
                    // result it got. If T is not one of the four types GetReceiveJsonByType
                    // handles, the chunk has already been posted before the exception is thrown
                    // here.
                    result = GetReceiveJsonByType<T>(jsonStr);
                    // GetResult turns the server's error code and description into a value that
                    // IsSuccess can test.
                    var resultResult = ValneVikResultHandler.GetResult(result.ErrorCode, result.ErrorDescription);
                    // Example with three chunks: if the second fails, the loop stops, the third is
                    // never posted, and the second's result is returned. If all three succeed, the
                    // third's result is returned.
                    if (!ValneVikResultHandler.IsSuccess(resultResult))
                    {
                        // 失敗したら、以降の分割送信は行わず、終了
                        break;
                    }
                }
            }

            // This is null when there were no chunks; otherwise it is the receive object for the
            // last chunk processed.
            return result;
        }

        /// <summary>
        /// ディスクリプションデータ削除
        /// </summary>
        /// <typeparam name="T">対象型</typeparam>
        /// <param name="deleteEntity">送信データエンティティ</param>
        /// <returns>取得結果</returns>
        public virtual BaseValneVikReceive DeleteData<T>(ValneVikDelete deleteEntity)
        {
            // apiタイプを取得
            ValneVikApiUrlCreator.APIType apiType = ValneVikApiUrlCreator.GetApiTypeWithLocalMasterType(typeof(T));

            // 登録系（update）apiのurlを作成
            string createUrl = ValneVikApiUrlCreator.CreateUrlDeleteData(apiType);

            // 送信用データをJson文字列にシリアライズ
            string jsonParam = JsonUtils.SerializeObject(deleteEntity);

            // This stays null on a failed request and is still passed on to GetReceiveJsonByType.
            string jsonStr = null;
            try
            {
                // The delete is sent as a POST with the serialized ValneVikDelete as its body.
                Task<string> task = SendRequest4StrAsync("POST", createUrl, jsonParam);
                task.Wait();
                jsonStr = task.Result;
            }
            catch (AggregateException aggregate)
            {
                // キャンセルした際の処理
                foreach (var ex in aggregate.InnerExceptions)
                {
                    // Logging only. Execution continues to build the receive object from a null
                    // string.
                    Console.WriteLine(ex.Message);
                }
            }

            // T must be one of the four master types GetReceiveJsonByType knows. Any other T
            // throws, but only after the delete request has already gone out.
            return GetReceiveJsonByType<T>(jsonStr);
        }

        /// <summary>
        /// ディスクリプションデータ削除(DailyEventのみ)
        /// </summary>
        /// <param name="deleteEntity">送信データエンティティ</param>
        /// <returns>取得結果</returns>
        public virtual BaseValneVikReceive DeleteDailyEventData(ValneVikDeleteDailyEventList deleteEntity)
        {
            // 登録系（update）apiのurlを作成
            string createUrl = ValneVikApiUrlCreator.CreateUrlDeleteDailyEventData();

            // 送信用データをJson文字列にシリアライズ
            string jsonParam = JsonUtils.SerializeObject(deleteEntity);

            // This stays null if the request fails, and then reaches GetReceiveJsonByType as null.
            string jsonStr = null;
            try
            {
                // The URL comes from a dedicated creator method, so no API type lookup from T is
                // needed.
                Task<string> task = SendRequest4StrAsync("POST", createUrl, jsonParam);
                task.Wait();
                jsonStr = task.Result;
            }
            catch (AggregateException aggregate)
            {
                // キャンセルした際の処理
                foreach (var ex in aggregate.InnerExceptions)
                {
                    // Only the messages are printed; the method goes on to build its receive
                    // object.
                    Console.WriteLine(ex.Message);
                }
            }

            // DailyEventMaster is fixed here because this endpoint only deletes daily events, so
            // the receive type is always ValneVikReceiveDailyEvent.
            return GetReceiveJsonByType<DailyEventMaster>(jsonStr);
        }

        /// <summary>
        /// データを取得する
        /// </summary>
        /// <typeparam name="T">対象型</typeparam>
        /// <returns>取得結果</returns>
        public virtual BaseValneVikReceive GetData<T>(DateTime startDate, DateTime endDate)
        {
            // apiタイプを取得
            ValneVikApiUrlCreator.APIType apiType = ValneVikApiUrlCreator.GetApiTypeWithLocalMasterType(typeof(T));
            // Exactly one of the two branches below assigns the URL, unless the early return is
            // taken.
            string createUrl = null;
            // getapiのurlを作成
            if (apiType.Category == ValneVikApiUrlCreator.Category.Menstruation)
            {
                 // For Menstruation the date range is not used at all. The URL asks for
                 // numberOfGetMenstruationData entries instead, and NullDate arguments are
                 // accepted.
                 createUrl = ValneVikApiUrlCreator.CreateUrlGetData(apiType, numberOfGetMenstruationData);
            }
            else
            {
                // For every other category, a NullDate in either argument returns null without any
                // request. The caller therefore gets null rather than an error object.
                if (startDate == DateUtils.NullDate || endDate == DateUtils.NullDate)
                    return null;
                // Both dates go to the URL creator unchanged; their order is not checked here.
                createUrl = ValneVikApiUrlCreator.CreateUrlGetData(apiType, startDate, endDate);
            }

            // This stays null on failure and is then passed to GetReceiveJsonByType.
            string jsonStr = null;
            try
            {
                // A GET with no body, because a null requestParamJson attaches no content.
                Task<string> task = SendRequest4StrAsync("GET", createUrl, null);
                task.Wait();
                jsonStr = task.Result;
            }
            catch (AggregateException aggregate)
            {
                // キャンセルした際の処理
                foreach (var ex in aggregate.InnerExceptions)
                {
                    Console.WriteLine(ex.Message);
                }
            }

            // Chooses the receive class from T. Any type other than the four supported masters
            // throws after the GET has run.
            return GetReceiveJsonByType<T>(jsonStr);
        }

        /// <summary>
        /// 全てのデータの最終更新を取得する
        /// </summary>
        /// <returns>取得結果</returns>
        public virtual ValneVikReceiveLastModifiedTime GetAllTypeLastModifiedDate(string DataTypes)
        {
            // getapiのurlを作成
            // DataTypes（ex:BBT,MENST,DMEMO,DPLAN）
            string createUrl = ValneVikApiUrlCreator.CreateUrlGetlastmodifiedtime(DataTypes);

            // Stays null if the request fails. Unlike the string-based path, this method does not
            // substitute an error object.
            ValneVikReceiveLastModifiedTime ret = null;
            try
            {
                // DataTypes is passed to the URL creator as given, and the response is
                // deserialized straight into ValneVikReceiveLastModifiedTime.
                Task<ValneVikReceiveLastModifiedTime> task = SendRequestAsync<ValneVikReceiveLastModifiedTime>("GET", createUrl, null);
                task.Wait();
                ret = task.Result;
            }
            catch (AggregateException aggregate)
            {
                // キャンセルした際の処理
                foreach (var ex in aggregate.InnerExceptions)
                {
                    // Messages only. The method then returns whatever ret holds, which is null
                    // after a failure.
                    Console.WriteLine(ex.Message);
                }
            }
            return ret;
        }

        /// <summary>
        /// プロフィールデータを取得する
        /// </summary>
        /// <returns>取得結果</returns>
        public virtual ValneVikReceiveProfile GetProfileData()
        {
            // apiタイプを取得
            ValneVikApiUrlCreator.APIType apiType = ValneVikApiUrlCreator.GetProfileApiType();
            // getapiのurlを作成
            string createUrl = ValneVikApiUrlCreator.CreateUrlGetData(apiType);

            // Null is returned when the GET fails, since no error object is built here.
            ValneVikReceiveProfile ret = null;
            try
            {
                // The profile API type comes from GetProfileApiType rather than from a master
                // type.
                Task<ValneVikReceiveProfile> task = SendRequestAsync<ValneVikReceiveProfile>("GET", createUrl, null);
                task.Wait();
                ret = task.Result;
            }
            catch (AggregateException aggregate)
            {
                // キャンセルした際の処理
                foreach (var ex in aggregate.InnerExceptions)
                {
                    Console.WriteLine(ex.Message);
                }
            }
            return ret;
        }

        /// <summary>
        /// データ有無確認API(V3)
        /// </summary>
        /// <returns>取得結果</returns>
        public virtual ValneVikReceiveDataExists GetDataExistsV3()
        {
            // getapiのurlを作成
            string createUrl = ValneVikApiUrlCreator.CreateUrlGetDataExistsConfirmV3();

            // Declared as the base type, so the V3 result can be returned through the older return
            // type.
            ValneVikReceiveDataExists ret = null;
            try
            {
                // The body is deserialized as the V3 type; callers that need V3 members must cast
                // the result back.
                Task<ValneVikReceiveDataExistsV3> task = SendRequestAsync<ValneVikReceiveDataExistsV3>("GET", createUrl, null);
                task.Wait();
                // The V3 response type is assigned to the ValneVikReceiveDataExists return type,
                // so it must stay derived from that type.
                ret = task.Result;
            }
            catch (AggregateException aggregate)
            {
                // キャンセルした際の処理
                foreach (var ex in aggregate.InnerExceptions)
                {
                    Console.WriteLine(ex.Message);
                }
            }
            return ret;
        }

        /// <summary>
        /// ユーザプロフィールを更新する
        /// </summary>
        /// <param name="profileEntity">ユーザプロフィール情報</param>
        /// <returns>更新結果</returns>
        public virtual BaseValneVikReceive UpdateProfileData(ValneVikSendProfile profileEntity)
        {
            // apiタイプを取得
            ValneVikApiUrlCreator.APIType apiType = ValneVikApiUrlCreator.GetProfileApiType();

            // updateapiのurlを作成
            string createUrl = ValneVikApiUrlCreator.CreateUrlUpdateData(apiType);

            // プロフィール情報をJSONにシリアライズ
            string jsonParam = JsonUtils.SerializeObject(profileEntity);

            // Null on failure, with no error object substituted.
            BaseValneVikReceive ret = null;
            try
            {
                // POSTs the serialized ValneVikSendProfile to the update URL built from the same
                // profile API type that GetProfileData uses.
                Task<BaseValneVikReceive> task = SendRequestAsync<BaseValneVikReceive>("POST", createUrl, jsonParam);
                task.Wait();
                ret = task.Result;
            }
            catch (AggregateException aggregate)
            {
                // キャンセルした際の処理
                foreach (var ex in aggregate.InnerExceptions)
                {
                    Console.WriteLine(ex.Message);
                }
            }
            return ret;
        }

        /// <summary>
        /// 生理登録（予測にも反映）API<POST>
        /// </summary>
        /// <param name="mensEntity">生理登録情報</param>
        /// <returns>generic object <BaseValneVikReceive></returns>
        public virtual BaseValneVikReceive UpdateMenstruationData(ValneVikSendMenstruationUpdate mensEntity)
        {
            // apiタイプを取得
            ValneVikApiUrlCreator.APIType apiType = ValneVikApiUrlCreator.GetApiTypeWithLocalMasterType(typeof(MenstruationMaster));

            // updateapiのurlを作成
            string createUrl = ValneVikApiUrlCreator.CreateUrlUpdateData(apiType);

            // 生理登録情報をJSONにシリアライズ
            string jsonParam = JsonUtils.SerializeObject(mensEntity);

            // Null on failure, with no error object substituted.
            BaseValneVikReceive ret = null;
            try
            {
                // The API type is fixed to MenstruationMaster whatever the entity holds, so this
                // always targets the menstruation update endpoint.
                Task<BaseValneVikReceive> task = SendRequestAsync<BaseValneVikReceive>("POST", createUrl, jsonParam);
                task.Wait();
                ret = task.Result;
            }
            catch (AggregateException aggregate)
            {
                // キャンセルした際の処理
                foreach (var ex in aggregate.InnerExceptions)
                {
                    Console.WriteLine(ex.Message);
                }
            }
            return ret;
        }

        /// <summary>
        /// クレデンシャルを指定したIDプロバイダ区分を取得する。
        /// </summary>
        /// <returns>IDプロバイダ区分Receive</returns>
        public virtual UidProviderTypeReceive GetUidProviderType()
        {
            // This absolute URL is fixed and does not use ValneVikApiUrlCreator. It still carries
            // the clientToken and platformId headers.
            String url = "https://auth-client.service.example/consumer/api/user/uid";

            // Stays null if the request fails.
            UidProviderTypeReceive ret = null;
            try
            {
                // A GET with no body. It still carries the default clientToken and platformId
                // headers because no custom headers are passed.
                Task<UidProviderTypeReceive> task = SendRequestAsync<UidProviderTypeReceive>("GET", url, null);
                task.Wait();
                ret = task.Result;
            }
            catch (AggregateException aggregate)
            {
                // キャンセルした際の処理
                foreach (var ex in aggregate.InnerExceptions)
                {
                    Console.WriteLine(ex.Message);
                }
            }
            return ret;
        }

        /// <summary>
        /// マスタエンティティから対象のデータ（基礎体温、生理...）Json受信クラスを生成する
        /// </summary>
        /// <typeparam name="T">対象型</typeparam>
        /// <param name="masterEntityList">マスタエンティティリスト</param>
        /// <returns>Json受信をまとめたクラス</returns>
        protected BaseValneVikReceive GetReceiveJsonByType<T>(string masterEntityList)
        {
            // Every case either assigns this or throws, so a non-throwing call never returns null.
            BaseValneVikReceive ret = null;
            // The fallback description and code are used only when deserialization gives null, for
            // example when the request failed and the string passed in is null.
            string resultErrorDesc = "通信中にエラーが発生しました";
            // The unknown-error constant is converted to text, because ErrorCode is compared as a
            // string downstream in ValneVikResultHandler.GetResult.
            string errorCode = Const.ErrorCodeUnknown.ToString();

            //型 = typeof(BbtMaster)と同意
            switch (typeof(T))
            {
                // The Type _ pattern matches any Type; the when guard does the actual comparison
                // against each master type.
                case Type _ when typeof(T) == typeof(BbtMaster):
                    ret = JsonUtils.DeserializeObject<ValneVikReceiveBbt>(masterEntityList);
                    // The ?? guarantees a non-null ValneVikReceiveBbt, so callers such as SaveData
                    // can read ErrorCode without a null check.
                    ret = ret ?? new ValneVikReceiveBbt() { ErrorCode = errorCode, ErrorDescription = resultErrorDesc };
                    break;
                case Type _ when typeof(T) == typeof(MenstruationMaster):
                    // Same pattern for MenstruationMaster, falling back to an error-filled
                    // ValneVikReceiveMenstruation.
                    ret = JsonUtils.DeserializeObject<ValneVikReceiveMenstruation>(masterEntityList);
                    ret = ret ?? new ValneVikReceiveMenstruation() { ErrorCode = errorCode, ErrorDescription = resultErrorDesc };
                    break;
                case Type _ when typeof(T) == typeof(DailyMemoMaster):
                    // Same pattern for DailyMemoMaster, falling back to an error-filled
                    // ValneVikReceiveDailyMemo.
                    ret = JsonUtils.DeserializeObject<ValneVikReceiveDailyMemo>(masterEntityList);
                    ret = ret ?? new ValneVikReceiveDailyMemo() { ErrorCode = errorCode, ErrorDescription = resultErrorDesc };
                    break;
                case Type _ when typeof(T) == typeof(DailyEventMaster):
                    // Same pattern for DailyEventMaster, which DeleteDailyEventData always passes.
                    ret = JsonUtils.DeserializeObject<ValneVikReceiveDailyEvent>(masterEntityList);
                    ret = ret ?? new ValneVikReceiveDailyEvent() { ErrorCode = errorCode, ErrorDescription = resultErrorDesc };
                    break;
                default:
                    // Any other T, for example a master type not listed above, throws here.
                    // Callers reach this only after their request has been sent.
                    throw new Exception("実装されていないタイプです");
            }

            return ret;
        }

        /// <summary>
        /// 予測情報を取得する
        /// </summary>
        /// <typeparam name="T">対象型</typeparam>
        /// <returns>予測情報の結果</returns>
        public virtual T GetExpectedData<T>() where T : BaseValneVikReceive
        {
            // apiタイプを取得
            ValneVikApiUrlCreator.ApiForecastType apiType = ValneVikApiUrlCreator.GetApiForecastTypeWithValneVikReceiveType(typeof(T));

            // getapiのurlを作成
            string createUrl = ValneVikApiUrlCreator.CreateUrlGetForecastData(apiType);

            // Null on failure, since the result is deserialized directly into T.
            T ret = null;
            try
            {
                // T chooses both the forecast API type and the response class, so it must be a
                // type that GetApiForecastTypeWithValneVikReceiveType maps.
                Task<T> task = SendRequestAsync<T>("GET", createUrl, null);
                task.Wait();
                ret = task.Result;
            }
            catch (AggregateException aggregate)
            {
                // キャンセルした際の処理
                foreach (var ex in aggregate.InnerExceptions)
                {
                    Console.WriteLine(ex.Message);
                }
            }
            return ret;
        }

        /// <summary>
        /// 指定した日の妊娠しやすい日を取得する
        /// </summary>
        /// <typeparam name="T">ValneVikReceivePregnancyPossible</typeparam>
        /// <param name="targetDate">対象日</param>
        /// <returns>妊娠しやすい日取得結果</returns>
        public virtual T GetExpectedData<T>(DateTime targetDate) where T : BaseValneVikReceive
        {
            // Only ValneVikReceivePregnancyPossible is supported. Any other T gives null without a
            // request.
            if (typeof(T) != typeof(ValneVikReceivePregnancyPossible))
            {
                return null;
            }

            // APIのURLを作成
            string createUrl = ValneVikApiUrlCreator.CreateUrlGetPregnancyPossible(targetDate);

            // Reached only when T is ValneVikReceivePregnancyPossible; it stays null if the
            // request fails.
            T ret = null;
            try
            {
                // The target date is passed into the URL by CreateUrlGetPregnancyPossible; nothing
                // is sent as a body.
                Task<T> task = SendRequestAsync<T>("GET", createUrl, null);
                task.Wait();
                ret = task.Result;
            }
            catch (AggregateException aggregate)
            {
                // キャンセルした際の処理
                foreach (var ex in aggregate.InnerExceptions)
                {
                    Console.WriteLine(ex.Message);
                }
            }
            return ret;
        }

        /// <summary>
        /// 現在日から 90 日（超微細・微細・微細スキップを含む対象者の最大期間）先までの最も近い辺縁期の始点と終点を取得する
        /// </summary>
        /// <returns>辺縁期情報</returns>
        public virtual ValneVikReceivePregnancyPossiblePeriod GetPregnancyPossiblePeriod()
        {
            // APIのURLを作成
            string createUrl = ValneVikApiUrlCreator.CreateUrlGetPregnancyPossiblePeriod();

            // Null on failure, with no error object substituted.
            ValneVikReceivePregnancyPossiblePeriod ret = null;
            try
            {
                // A GET with no parameters; the URL creator supplies the whole request target.
                Task<ValneVikReceivePregnancyPossiblePeriod> task = SendRequestAsync<ValneVikReceivePregnancyPossiblePeriod>("GET", createUrl, null);
                task.Wait();
                ret = task.Result;
            }
            catch (AggregateException aggregate)
            {
                // キャンセルした際の処理
                foreach (var ex in aggregate.InnerExceptions)
                {
                    Console.WriteLine(ex.Message);
                }
            }
            return ret;
        }

        /// <summary>
        /// 指定した期間の予測成功確率を取得する
        /// </summary>
        /// <param name="startDate">開始日</param>
        /// <param name="endDate">終了日</param>
        /// <returns>予測成功確率の結果</returns>
        public virtual ValneVikReceivePregnancyPossibleRange GetPregnancyPossibleByDateRange(DateTime startDate, DateTime endDate)
        {
            // GETのURLを作成
            string createUrl = ValneVikApiUrlCreator.CreateUrlGetPregnancyPossibleByDateRange(startDate, endDate);

            // Null on failure.
            ValneVikReceivePregnancyPossibleRange ret = null;
            try
            {
                // Both dates go to the URL creator unchanged; their order is not checked here.
                Task<ValneVikReceivePregnancyPossibleRange> task = SendRequestAsync<ValneVikReceivePregnancyPossibleRange>("GET", createUrl, null);
                task.Wait();
                ret = task.Result;
            }
            catch (AggregateException aggregate)
            {
                // キャンセルした際の処理
                foreach (var ex in aggregate.InnerExceptions)
                {
                    Console.WriteLine(ex.Message);
                }
            }

            return ret;
        }

        /// <summary>
        /// 予測成功確率データの情報を取得する。
        /// 指定期間のリスト件数は100件とする。（１年分）
        /// </summary>
        /// <param name="startDate">開始日</param>
        /// <param name="endDate">終了日</param>
        /// <returns>予測成功確率データの情報 <ValneVikReceiveOvulation></returns>
        public virtual ValneVikReceiveExpectedOvulation GetOvulationByDateRange(DateTime startDate, DateTime endDate)
        {
            // APIのURLを作成
            string createUrl = ValneVikApiUrlCreator.CreateUrlGetOvulationByDateRange(startDate, endDate);

            // Null on failure.
            ValneVikReceiveExpectedOvulation ret = null;
            try
            {
                // Both dates go to the URL creator unchanged; their order is not checked here.
                Task<ValneVikReceiveExpectedOvulation> task = SendRequestAsync<ValneVikReceiveExpectedOvulation>("GET", createUrl, null);
                task.Wait();
                ret = task.Result;
            }
            catch (AggregateException aggregate)
            {
                // キャンセルした際の処理
                foreach (var ex in aggregate.InnerExceptions)
                {
                    Console.WriteLine(ex.Message);
                }
            }

            return ret;
        }

        /// <summary>
        /// 現在日から 30 日（超微細・微細・微細スキップを含む対象者の最大期間）先までの最も近い
        /// 卵胞期入口・排卵日・安全日（超微細|微細|微細スキップ に該当する日）を取得する
        /// </summary>
        public virtual ValneVikReceivePeriodStagePeriod GetPeriodStagePeriod()
        {
            // APIのURLを作成
            string createUrl = ValneVikApiUrlCreator.CreateUrlGetPeriodStagePeriod();

            // Null on failure.
            ValneVikReceivePeriodStagePeriod ret = null;
            try
            {
                // A GET with no parameters and no body.
                Task<ValneVikReceivePeriodStagePeriod> task = SendRequestAsync<ValneVikReceivePeriodStagePeriod>("GET", createUrl, null);
                task.Wait();
                ret = task.Result;
            }
            catch (AggregateException aggregate)
            {
                // キャンセルした際の処理
                foreach (var ex in aggregate.InnerExceptions)
                {
                    Console.WriteLine(ex.Message);
                }
            }

            return ret;
        }

        /// <summary>
        /// 個別プロフィール取得API
        /// GET /health/profile/custom
        /// </summary>
        /// <returns>ValneVikReceiveCustomProfile</returns>
        public virtual ValneVikReceiveCustomProfile GetCustomProfileData()
        {
            // GETのURLを作成
            string createUrl = ValneVikApiUrlCreator.CreateUrlGetData(ValneVikApiUrlCreator.GetCustomProfileApiType());

            // Null on failure.
            ValneVikReceiveCustomProfile ret = null;
            try
            {
                // Although the URL comes from CreateUrlGetData, the request is a POST. Its fixed
                // body asks for nine field names, which are the same nine fields
                // UpdateCustomProfileData can write.
                Task<ValneVikReceiveCustomProfile> task = SendRequestAsync<ValneVikReceiveCustomProfile>("POST", createUrl, "{\"ProfileList\":[\"PregnancyTreatmentStep\",\"OutpatientStatus\",\"OutpatientHospitalId\",\"OutpatientHospitalName\",\"DesiredPregnancyTime\",\"MarriageDate\",\"HopePregnancyStartDate\",\"PillStartTime\",\"Child\"]}");
                task.Wait();
                ret = task.Result;
            }
            catch (AggregateException aggregate)
            {
                // キャンセルした際の処理
                foreach (var ex in aggregate.InnerExceptions)
                {
                    Console.WriteLine(ex.Message);
                }
            }

            return ret;
        }

        /// <summary>
        /// 個別プロフィール更新API
        /// POST /health/profile/custom
        /// </summary>
        /// <param name="customProfileEntity">ユーザプロフィール情報</param>
        /// <returns>更新結果</returns>
        public virtual BaseValneVikReceive UpdateCustomProfileData(ValneVikSendCustomProfile customProfileEntity)
        {
            // 更新のURLを作成
            string createUrl = ValneVikApiUrlCreator.CreateUrlUpdateData(ValneVikApiUrlCreator.GetCustomProfileApiType());

            // プロフィール情報をJSON文字列に組み立てる
            var sb = new StringBuilder();
            // The object is built by hand so that null, empty or whitespace fields are left out
            // instead of being sent. JsonConvert.ToString quotes and escapes each value. A null
            // customProfileEntity throws before any request is made.
            sb.Append("{");
            // OutpatientHospitalId
            if (!string.IsNullOrWhiteSpace(customProfileEntity.OutpatientHospitalId))
            {
                // Each included field adds "name":value followed by a comma. The final comma is
                // removed after the last field.
                sb.Append(string.Format("\"{0}\":{1},", "OutpatientHospitalId", JsonConvert.ToString(customProfileEntity.OutpatientHospitalId)));
            }

            // OutpatientHospitalName
            if (!string.IsNullOrWhiteSpace(customProfileEntity.OutpatientHospitalName))
            {
                // Added only when OutpatientHospitalName has non-whitespace text.
                sb.Append(string.Format("\"{0}\":{1},", "OutpatientHospitalName", JsonConvert.ToString(customProfileEntity.OutpatientHospitalName)));
            }

            // OutpatientStatus
            if (!string.IsNullOrWhiteSpace(customProfileEntity.OutpatientStatus))
            {
                // Added only when OutpatientStatus has non-whitespace text.
                sb.Append(string.Format("\"{0}\":{1},", "OutpatientStatus", JsonConvert.ToString(customProfileEntity.OutpatientStatus)));
            }

            // PregnancyTreatmentStep
            if (!string.IsNullOrWhiteSpace(customProfileEntity.PregnancyTreatmentStep))
            {
                // Added only when PregnancyTreatmentStep has non-whitespace text.
                sb.Append(string.Format("\"{0}\":{1},", "PregnancyTreatmentStep", JsonConvert.ToString(customProfileEntity.PregnancyTreatmentStep)));
            }

            // DesiredPregnancyTime
            if (!string.IsNullOrWhiteSpace(customProfileEntity.DesiredPregnancyTime))
            {
                // Added only when DesiredPregnancyTime has non-whitespace text.
                sb.Append(string.Format("\"{0}\":{1},", "DesiredPregnancyTime", JsonConvert.ToString(customProfileEntity.DesiredPregnancyTime)));
            }

            // MarriageDate
            if (!string.IsNullOrWhiteSpace(customProfileEntity.MarriageDate))
            {
                // Sent as the string given, without parsing or reformatting the date.
                sb.Append(string.Format("\"{0}\":{1},", "MarriageDate", JsonConvert.ToString(customProfileEntity.MarriageDate)));
            }

            // HopePregnancyStartDate
            if (!string.IsNullOrWhiteSpace(customProfileEntity.HopePregnancyStartDate))
            {
                // Sent as the string given, without parsing or reformatting the date.
                sb.Append(string.Format("\"{0}\":{1},", "HopePregnancyStartDate", JsonConvert.ToString(customProfileEntity.HopePregnancyStartDate)));
            }

            // PillStartTime
            if (!string.IsNullOrWhiteSpace(customProfileEntity.PillStartTime))
            {
                // Added only when PillStartTime has non-whitespace text.
                sb.Append(string.Format("\"{0}\":{1},", "PillStartTime", JsonConvert.ToString(customProfileEntity.PillStartTime)));
            }

            // Child
            if (!string.IsNullOrWhiteSpace(customProfileEntity.Child))
            {
                // Added only when Child has non-whitespace text.
                sb.Append(string.Format("\"{0}\":{1},", "Child", JsonConvert.ToString(customProfileEntity.Child)));
            }

            // Drops the trailing comma. If no field was added, the last character is the opening
            // brace, which is kept, so the body becomes {}. With only Child set to "x", the body
            // is {"Child":"x"}.
            if (sb[sb.Length - 1] == ',')
            {
                sb.Length--;
            }
            // Closes the object, so the body is always valid JSON even when no fields were set.
            sb.Append("}");

            // The response is read as ValneVikReceiveCustomProfile but returned through the base
            // type.
            ValneVikReceiveCustomProfile ret = null;
            try
            {
                // The hand-built JSON string is sent as the POST body.
                Task<ValneVikReceiveCustomProfile> task = SendRequestAsync<ValneVikReceiveCustomProfile>("POST", createUrl, sb.ToString());
                task.Wait();
                ret = task.Result;
            }
            catch (AggregateException aggregate)
            {
                // キャンセルした際の処理
                foreach (var ex in aggregate.InnerExceptions)
                {
                    Console.WriteLine(ex.Message);
                }
            }

            return ret;
        }

        /// <summary>
        /// 個別プロフィール削除API
        /// POST health/profile/custom/delete
        /// </summary>
        /// <returns> BaseValneVikReceive</returns>
        public virtual BaseValneVikReceive DeleteCustomProfile(List<string> toDeleteField)
        {
            // The delete endpoint is reached with a POST, like the other write calls in this
            // class.
            String createUrl = ValneVikApiUrlCreator.CreateUrlDeleteCustomProfile();

            // Builds {"ProfileList":[...]} with each field name quoted and escaped by
            // JsonConvert.ToString. A null list throws before any request is made.
            StringBuilder stringJson = new StringBuilder();
            stringJson.Append("{\"ProfileList\":[");
            // Names are sent in list order, and duplicates are sent as they are.
            foreach (String str in toDeleteField)
            {
                stringJson.Append(string.Format("{0},", JsonConvert.ToString(str)));
            }
            // With an empty list, the last character is '[' and is kept, so the body is
            // {"ProfileList":[]}.
            if (stringJson[stringJson.Length - 1] == ',')
            {
                stringJson.Length--;
            }
            stringJson.Append("]}");

            // Null on failure.
            BaseValneVikReceive ret = null;
            try
            {
                // Posted with the default headers, like every other call in this class.
                Task<BaseValneVikReceive> task = SendRequestAsync<BaseValneVikReceive>("POST", createUrl, stringJson.ToString());
                task.Wait();
                ret = task.Result;
            }
            catch (AggregateException aggregate)
            {
                // キャンセルした際の処理
                foreach (var ex in aggregate.InnerExceptions)
                {
                    Console.WriteLine(ex.Message);
                }
            }
            return ret;
        }

        /// <summary>
        /// 利用目的データ取得API
        /// GET /health/purpose/items
        /// </summary>
        /// <returns>取得結果</returns>
        public virtual ValneVikReceivePurposeItems GetPurposeItemsData()
        {
            // GETのURLを作成
            string createUrl = ValneVikApiUrlCreator.CreateUrlGetPurposeItems();

            // Null on failure.
            ValneVikReceivePurposeItems ret = null;
            try
            {
                // A GET with no body.
                Task<ValneVikReceivePurposeItems> task = SendRequestAsync<ValneVikReceivePurposeItems>("GET", createUrl, null);
                task.Wait();
                ret = task.Result;
            }
            catch (AggregateException aggregate)
            {
                // キャンセルした際の処理
                foreach (var ex in aggregate.InnerExceptions)
                {
                    Console.WriteLine(ex.Message);
                }
            }
            return ret;
        }

        /// <summary>
        /// 利用目的取得API
        /// GET /health/purpose
        /// </summary>
        /// <returns>ValneVikReceivePurposeData</returns>
        public virtual ValneVikReceivePurposeData GetPurposeData()
        {
            // GETのURLを作成
            string createUrl = ValneVikApiUrlCreator.CreateUrlGetPurposeData();

            // Null on failure.
            ValneVikReceivePurposeData ret = null;
            try
            {
                // A GET with no body.
                Task<ValneVikReceivePurposeData> task = SendRequestAsync<ValneVikReceivePurposeData>("GET", createUrl, null);
                task.Wait();
                ret = task.Result;
            }
            catch (AggregateException aggregate)
            {
                // キャンセルした際の処理
                foreach (var ex in aggregate.InnerExceptions)
                {
                    Console.WriteLine(ex.Message);
                }
            }
            return ret;
        }

        /// <summary>
        ///  利用目的保存API
        /// POST /health/purpose
        /// </summary>
        /// <returns> BaseValneVikReceive</returns>
        public virtual BaseValneVikReceive SavePurposeData(PurposeDto dto)
        {
            // POSTのURLを作成
            string createUrl = ValneVikApiUrlCreator.CreateUrlSavePurposeData();

            // Only the names of items whose Status is true are sent. For example, items A (true),
            // B (false) and C (true) give {"PurposeList":["A","C"]}.
            StringBuilder stringJson = new StringBuilder();
            stringJson.Append("{\"PurposeList\":[");
            foreach (Purpose item in dto.Purposes)
            {
                if (item.Status)
                {
                    stringJson.Append(string.Format("{0},", JsonConvert.ToString(item.Name)));
                }
            }
            // If no item is selected, the '[' stays and the list is sent empty, which the server
            // receives as no purposes at all.
            if (stringJson[stringJson.Length - 1] == ',')
            {
                stringJson.Length--;
            }
            stringJson.Append("]}");

            // Null on failure.
            BaseValneVikReceive ret = null;
            try
            {
                // The hand-built JSON is posted with the default headers.
                Task<BaseValneVikReceive> task = SendRequestAsync<BaseValneVikReceive>("POST", createUrl, stringJson.ToString());
                task.Wait();
                ret = task.Result;
            }
            catch (AggregateException aggregate)
            {
                // キャンセルした際の処理
                foreach (var ex in aggregate.InnerExceptions)
                {
                    Console.WriteLine(ex.Message);
                }
            }
            return ret;
        }

        /// <summary>
        /// バージョン強制アップフラグの取得
        /// </summary>
        public virtual ForceVersionUpFlagReceive GetForceVersionUpFlag(String clientId, String osVersion, String appVerison)
        {
            // A fixed absolute URL that is not built by ValneVikApiUrlCreator.
            String createUrl = "https://auth-client.service.example/consumer/api/version";
            // The query string is built by concatenation without URL encoding, so callers must
            // pass values that are already valid in a query string. The os value is fixed at 1.
            createUrl = createUrl + "?os=1&osVersion=" + osVersion + "&appVersion=" + appVerison + "&clientId=" + clientId;

            // Null on failure.
            ForceVersionUpFlagReceive ret = null;
            try
            {
                // The empty string counts as no body in SendRequestAsync, so the GET is sent
                // without content.
                Task<ForceVersionUpFlagReceive> task = SendRequestAsync<ForceVersionUpFlagReceive>("GET", createUrl, "");
                task.Wait();
                ret = task.Result;
            }
            catch (AggregateException aggregate)
            {
                // キャンセルした際の処理
                foreach (var ex in aggregate.InnerExceptions)
                {
                    Console.WriteLine(ex.Message);
                }
            }
            return ret;
        }

        /// <summary>
        /// HttpClientを使用してリクエストを送信する
        /// </summary>
        /// <typeparam name="T">戻り値</typeparam>
        /// <param name="methodType">POSTorGET</param>
        /// <param name="url">URL</param>
        /// <param name="requestParamJson">パラメータ</param>
        /// <param name="customHeaders">独自ヘッダ</param>
        /// <returns>レスポンス</returns>
        async private Task<T> SendRequestAsync<T>(string methodType, string url, string requestParamJson, Dictionary<string, string> customHeaders = null)
            where T : BaseValneVikReceive
        {
            // Only "POST", in any letter case, gives a POST. Any other value, including "DELETE",
            // becomes a GET.
            var method = string.Equals(methodType, "POST", StringComparison.OrdinalIgnoreCase) ? HttpMethod.Post : HttpMethod.Get;

            // The using declaration disposes the request message when the method returns.
            using var request = new HttpRequestMessage(method, url);
            var headers = request.Headers;

            // A non-null customHeaders replaces the default headers completely, so neither
            // clientToken nor platformId is sent unless the caller includes them. None of the
            // calls in this class pass custom headers.
            if (customHeaders == null)
            {
                headers.Add("clientToken", clientToken);
                headers.Add("platformId", "LNLNLINK");
            }
            else
            {
                foreach (var header in customHeaders)
                {
                    headers.Add(header.Key, header.Value);
                }
            }

            // A null or empty body attaches no content. Otherwise the body is sent as UTF-8 with
            // an application/json content type.
            if (!string.IsNullOrEmpty(requestParamJson))
            {
                request.Content = new StringContent(requestParamJson, Encoding.UTF8, "application/json");
            }
            try
            {
                // Cleared before sending, so a request that throws leaves LastStatusCode null
                // instead of showing an earlier response's status.
                ValneVikService.LastStatusCode = null;
                // The await uses ConfigureAwait(false), so the rest of the method does not need
                // the caller's context. Callers block on the task with Wait.
                using var result = await this.httpClient.SendAsync(request).ConfigureAwait(false);
                // Recorded for any status, including error statuses. The response is not checked
                // for success, so error bodies are deserialized just like successful ones.
                ValneVikService.LastStatusCode = result.StatusCode;
                var resultContentStr = await result.Content.ReadAsStringAsync().ConfigureAwait(false);
                // The body is deserialized into T, the receive type the caller asked for.
                return JsonUtils.DeserializeObject<T>(resultContentStr);
            }
            catch (Exception e)
            {
                // Rethrown to the caller, whose task.Wait wraps it in an AggregateException that
                // is then logged.
                throw e;
            }
        }

        /// <summary>
        /// Works like SendRequestAsync but always sends the default headers and returns the raw
        /// body, so GetReceiveJsonByType can choose the class and supply an error object.
        /// </summary>
        async private Task<string> SendRequest4StrAsync(string methodType, string url, string requestParamJson)
        {
            var method = string.Equals(methodType, "POST", StringComparison.OrdinalIgnoreCase) ? HttpMethod.Post : HttpMethod.Get;

            using var request = new HttpRequestMessage(method, url);

            var headers = request.Headers;
            // The same headers as the default branch of SendRequestAsync; this method has no
            // custom-header option.
            headers.Add("clientToken", clientToken);
            headers.Add("platformId", "LNLNLINK");

            // A null or empty body attaches no content; otherwise the body is sent as UTF-8
            // application/json.
            if (!string.IsNullOrEmpty(requestParamJson))
            {
                request.Content = new StringContent(requestParamJson, Encoding.UTF8, "application/json");
            }
            try
            {
                // Cleared first, so a thrown send leaves the status null.
                ValneVikService.LastStatusCode = null;
                using var result = await this.httpClient.SendAsync(request).ConfigureAwait(false);
                // Recorded whatever the status code is, before the body is read.
                ValneVikService.LastStatusCode = result.StatusCode;
                var resultContentStr = await result.Content.ReadAsStringAsync().ConfigureAwait(false);
                // Returned without any deserialization or status check.
                return resultContentStr;
            }
            catch (Exception e)
            {
                // Rethrown; the blocking caller receives it wrapped in an AggregateException.
                throw e;
            }
        }

    }

}
