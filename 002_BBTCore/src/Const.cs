/*
 * Holds the app's shared constants: display labels, custom HTTP header names and values, web
 * service and authorization URLs, limits for cycles, temperatures and comments, server error
 * codes, and column paging values. Most members are const. The cycle fields,
 * OvaluationNoStageExpectedDay and DateNull are plain mutable statics, so an assignment anywhere
 * changes them for every later reader. The only methods are the GetAuthenticateUrl overloads and
 * GetLunaIdSignUpUrl, which format authorization URLs around a client ID. Some URL constants
 * repeat a host or a whole value, and each copy must be edited on its own.
 */
using BBTCore;
using System;

/**
 * 定数
 */
namespace BBTCore
{
    public static class Const
    {
        // 情報メッセージ

        public const string InformationToStage = "StageSettingInfo.html";
        /// <summary>
        /// The three model labels are plain Japanese strings, so any exact string match against
        /// them depends on these exact characters.
        /// </summary>
        public const string ToshibaModelInfo = "東芝";

        public const string TerumoModelInfo = "テルモ";

        public const string OmronModelInfo = "オムロン";

        // X-PlatformKind付与ダミー値
        public const string PlatformKind_Android = "App_Android";
        /// <summary>
        /// Value for the X-PlatformKind header, one per mobile platform alongside
        /// PlatformKind_Android.
        /// </summary>
        public const string PlatformKind_iOS = "App_iOS";

        // X-ServiceCode付与ダミー値
        public const string ServiceCode_TaionNote = "App_bbt";

        // Custom HTTP header fields for WS02
        public const string NoticePlatformKind = "X-PlatformKind";
        /// <summary>
        /// NoticePlatformKind and PlatformKind hold the same header name, and editing one leaves
        /// the other unchanged.
        /// </summary>
        public const string PlatformKind = "X-PlatformKind";
        public const string NoticeServiceCode = "X-ServiceCode";
        /// <summary>
        /// This is the HTTP header name. ValneVikRequestHeaderClientTokenKey below is a different
        /// key, clientToken, so the two are not interchangeable.
        /// </summary>
        public const string ClientToken = "X-ClientToken";
        public const string NoticeAPIUrl = "https://sp.cyclenote.example/api/appcoop/notice/list";


        /// <summary>
        /// A sign-up request ignores both other flags and goes to the sign-up URL. Otherwise the
        /// three-argument overload decides.
        /// </summary>
        public static string GetAuthenticateUrl(string clientId, bool isSignUp, bool isC003Error, bool isLunaIdLogin)
        {
            if (isSignUp)
            {
                return GetLunaIdSignUpUrl(clientId);
            }
            // Three arguments select the (string, bool, bool) overload rather than this
            // four-argument one, so there is no recursion here.
            return GetAuthenticateUrl(clientId, isC003Error, isLunaIdLogin);
        }

        /// <summary>
        /// 認証画面接続先URL生成
        /// </summary>
        /// <param name="clientId">クライアントID</param>
        /// <returns>認証画面接続先URL</returns>
        public static string GetAuthenticateUrl(string clientId)
        {
            // clientId is inserted as is, without URL escaping, so characters such as & or # in it
            // would split or end the query.
            return string.Format("https://auth.cyclenote.example/web/authenticate?response_type=code&client_id={0}&scope=LNLNLINK", clientId);
        }

        /// <summary>
        /// 認証画面接続先URL生成
        /// </summary>
        /// <param name="clientId"></param>
        /// <returns></returns>
        public static string GetLunaIdSignUpUrl(string clientId)
        {
            return string.Format("https://auth.cyclenote.example/web/authenticate/lnln?response_type=code&client_id={0}&scope=LNLNLINK", clientId);
        }

        /// <summary>
        /// Builds the login URL and optionally adds a provider type. isC003Error does not change
        /// the result.
        /// </summary>
        public static string GetAuthenticateUrl(string clientId, bool isC003Error, bool isLunaIdLogin)
        {
            string url = "";

            // Both branches build the same text, so for clientId "abc" the query ends
            // "client_id=abc&scope=LNLNLINK" whichever way isC003Error is set.
            if (isC003Error)
            {
                // エラー時の取得方法は以前のものを使用する(ロールバック)
                url = string.Format("https://auth.cyclenote.example/web/authenticate?response_type=code&client_id={0}&scope=LNLNLINK", clientId);
            }
            else
            {
                // エラー時の取得方法は以前のものを使用する(ロールバック)
                url = string.Format("https://auth.cyclenote.example/web/authenticate?response_type=code&client_id={0}&scope=LNLNLINK", clientId);
            }

            // Appended after scope, giving "client_id=abc&scope=LNLNLINK&provider_type=5" for
            // clientId "abc".
            if (isLunaIdLogin)
            {
                // ランタメントサーバパラメータを付与する
                url = url + "&provider_type=5";
            }
            return url;
        }


        /// <summary>
        /// 半年（月数）
        /// </summary>
        public const int halfAyear = 6;

        // Content-Type
        public const string ContentTypeJson = "application/json";

        // Method-Type
        public const string MethodTypePost = "POST";
        public const string MethodTypeGet = "GET";

        // ValneVikと連携しているか判別用
        public static int MenstruationMinListCount = 2;
        /// <summary>
        /// Specification.GetLocalMensListInRange and GetMasterMensListInRange keep at most this
        /// many newest entries, for example 12 out of 15.
        /// </summary>
        public static int MenstruationMaxCycleCount = 12;
        /// <summary>
        /// These are cycle bounds of 15 and 45 days. The stage bounds and the 10 to 80 limits below
        /// are separate fields and are not derived from them.
        /// </summary>
        public static int MenstruationMaxCycle = 45;
        public static int MenstruationMinCycle = 15;
        public static int MenstruationMaxCycleDiff = 5;
        public static int MenstruationMinCycleDiff = -5;

        /// <summary>
        /// Unlike the cycle fields above, these are readonly, so the wider 10 to 80 limits cannot
        /// be reassigned at run time.
        /// </summary>
        public static readonly int MenstruationMaxCycleLimit = 80;
        public static readonly int MenstruationMinCycleLimit = 10;

        /// <summary>
        /// The stage window is 24 to 45 days. Its upper end equals MenstruationMaxCycle but is a
        /// separate field.
        /// </summary>
        public static readonly int MenstruationStageMinCycleDay = 24;
        public static readonly int MenstruationStageMaxCycleDay = 45;
        /// <summary>
        /// This lower bound of 20 is four days below the 24 of MenstruationStageMinCycleDay.
        /// </summary>
        public static readonly int LinkMenstruationStageMinCycleDay = 20;

        public static int OvaluationNoStageExpectedDay = -15;

        /// <summary>
        /// Temperature bounds of 32.00 and 42.00 as decimals, so two-place values such as
        /// ParseUtils.DecimalParse("36.50") compare exactly.
        /// </summary>
        public static readonly decimal minTemperature = 32.00m;
        public static readonly decimal maxTemperature = 42.00m;

        /// <summary>
        /// This is the integer 0, not DateUtils.NullDate, which is a DateTime.
        /// </summary>
        public static int DateNull = 0;

        /// <summary>
        /// StringTrimmer.TrimCommentIfNeed cuts comments so their UTF-16 length stays at or below
        /// 200.
        /// </summary>
        public static readonly int CommentLength = 200;

        /// <summary>
        /// Progress values run from a minimum of 0 to a maximum of 100. The connection maximum of
        /// 90 leaves 10 points below the top. LoadingMilliSeconds is 20.
        /// </summary>
        public static readonly int LoadingMilliSeconds = 20;
        public static readonly int LoadingMaxProgress = 100;
        public static readonly int LoadingConnectionMaxProgress = 90;
        public static readonly int LoadingMinProgress = 0;

        // ランタメント認証URL
        public const string AuthorizationProviderUrlDomain = "auth.cyclenote.example";
        /// <summary>
        /// Both scope constants and ValneVikUrlPlatformId hold the same value; changing one does
        /// not change the others.
        /// </summary>
        public const string AuthorizationProviderUrlScopeAuthentication = "LNLNLINK";
        public const string AuthorizationProviderUrlScopeValneVik = "LNLNLINK";


        public const string ValneVikUrlPlatformId = "LNLNLINK";
        /// <summary>
        /// Scheme and path carry their own separators, "://" plus leading and trailing "/". A bare
        /// host such as ValneVikUrlDomainCooperationSystem therefore fits between them with no
        /// extra slash.
        /// </summary>
        public const string ValneVikUrlScheme = "https://";
        public const string ValneVikUrlPath = "/consumer/api/fw/";
        public const string ValneVikRequestHeaderClientTokenKey = "clientToken";
        public const string ValneVikRequestHeaderPlatformIdKey = "platformId";
        /// <summary>
        /// Nickname count limit of 20. Codes 13201 to 13203 below cover empty, over-count and
        /// banned nicknames.
        /// </summary>
        public const int ValneVikNickNameCount = 20;

        /// <summary>
        /// Dotted version text. StringUtil.CompareAppVersion compares such strings part by part as
        /// integers, so 4.10.4 ranks above 4.9.9.
        /// </summary>
        public const string TwentyAnniversaryReleaseVersionOfAndroidApp = "4.10.4";

        /// <summary>
        /// Error codes are five digits whose first two digits group related cases: 12 here, then
        /// 17, 11, 14 and 13. The lists are not in numeric order, so look codes up by name.
        /// </summary>
        public const int ErrorCodeGetDataLimitPeridForBbt = 12105;
        public const int ErrorCodeRegisterLimitPeridForBbt = 12205;
        public const int ErrorCodeRegisterExistTargetForBbt = 12209;
        public const int ErrorCodeFutureDayForBbt = 12204;

        public const int ErrorCodeGetDataLimitPeridForDailyPlan = 17105;
        public const int ErrorCodePastDayForDailyMemo = 17205;
        public const int ErrorCodeDeleteExistTargetForDailyPlan = 17207;

        public const int ErrorCodeFutureDayForStartMens = 11205;
        public const int ErrorCodeFutureDayForEndMens = 11206;
        public const int ErrorCodePastDayForMens = 11208;
        public const int ErrorCodeRegisterTargetMenstruationIsExist = 11210;
        public const int ErrorCodeDeleteTargetMenstruationIsNotFound = 11212;

        /// <summary>
        /// Each prediction kind has its own code for the same condition, such as fewer than one
        /// registered menstruation: 14101, 14102, 14108, 14116 and 14109.
        /// </summary>
        public const int ErrorCodeNumberOfRegisteredMenstruationIsLessThanOneForExpectedMens = 14101;
        public const int ErrorCodeNumberOfRegisteredMenstruationIsLessThanOneForExpectedOvul = 14102;
        public const int ErrorCodeAverageCycleIsOutOfRangeForExpectedMens = 14103;
        public const int ErrorCodeAverageCycleIsOutOfRangeForExpectedOvul = 14104;
        public const int ErrorCodeTargetDateIsBeforeLatestMenstruation = 14107;
        public const int ErrorCodeNumberOfRegisteredMenstruationIsLessThanOneForPregnancyPossible = 14108;
        public const int ErrorCodeAverageCycleIsOutOfRangeForPregnancyPossible = 14111;
        public const int ErrorCodeTodayAndTargetDateIsOverExpectedMenstruationForPregnancyPossible = 14114;
        public const int ErrorCodeNumberOfRegisteredMenstruationIsLessThanOneForAverageCycle = 14116;
        public const int ErrorCodeAllAverageCycleIsOutOfRangeForAverageCycle = 14117;
        public const int ErrorCodeNumberOfRegisteredMenstruationIsLessThanOneForPeriodStagePeriod = 14109;
        public const int ErrorCodeAllAverageCycleIsOutOfRangeForPeriodStagePeriod = 14112;
        public const int ErrorCodeTodayAndTargetDateIsOverExpectedMenstruationForPeriodStagePeriod = 14115;

        public const int ErrorCodeNickNameIsEmpty = 13201;
        public const int ErrorCodeNickNameIsOverCount = 13202;
        public const int ErrorCodeNickNameIsBannedWord = 13203;

        /// <summary>
        /// Codes 1 to 8 and 99 match the values of the same names in ValneVikExecuteResult, so the
        /// two can be converted by casting.
        /// </summary>
        public const int ErrorCodeServerError = 1;
        // 002	パラメータが不正
        public const int ErrorCodeInvalidParameter = 2;
        // 003	認可が有効でない
        public const int ErrorCodeClientIdIsOutOfAuthorization = 3;
        // 004	クライアントトークン不正
        public const int ErrorCodeInvalidClientToken = 4;
        // 005	アクセストークン不正
        public const int ErrorCodeInvalidAccessToken = 5;
        // 006	クライアントID不正
        public const int ErrorCodeInvalidClientId = 6;
        // 007	クライアントID不一致
        public const int ErrorCodeClientIdIsNotFound = 7;
        // 008	API権限なし
        public const int ErrorCodeAPIPermissionDeny = 8;
        public const int ErrorCodeUnknown = 99;

        // 招待リンク
        // 認可済み無効
        public const string ErrorUnathorizedC003 = "C003";
        /// <summary>
        /// Written as key=value, not just a key, so a match on this text needs the value 1 as well.
        /// </summary>
        public const string OpenUrlString = "lnln_ob=1";
        public const string HospitalString = "ValneVikNotLoginHospital";
        public const string SaitamaString = "ValneVikNotLoginSaitama";

        //招待リンク動線
        public const string MedicoDialogKey = "ValneVikLoginPoPUp";
        public const string OtParamater = "ot";

        // 体温ノートにてナビ
        public const string BBTAppPublicLunaIdActivityName = "jp.co.lorriria.android.lunalunalite.presentation.activity.BBTAppPublicLunaIdActivity";
        // ルナルナだけを入れていてパブリックIDで連携していない
        public const int LunaLite1User1UidVersionCode = 114;

        // WSアクセス用URL
        // WS01
        public const string APIUrl = "https://column.cyclenote.example/v1/Column/List";

        // WS02 BBTは前方一致
        public const string ChargeStatusAPIUrl = "https://sp.cyclenote.example/api/appcoop/charge/getstatus";
        // WS03
        public const string AppCoopGetOneTimeToken = "https://sp.cyclenote.example/api/appcoop/onetimetoken/create";

        // お知らせ一覧ページ
        public const string NoticeListUrl = "https://sp.cyclenote.example/news/notice";

        // お知らせ詳細ページ
        public const string NoticeDetailUrl = "https://sp.cyclenote.example/news/notice/detail";


        // WS04 WS01/WS02/WS03/ActivityHospital
        public const string NoticeMdicoptUrl = "https://clinic.cyclenote.example/";

        // WS05 WS09
        public const string MedicoUrl = "https://clinic.cyclenote.example/ap";

        // WS06 ActivityHospital
        public const string MedicoAddressUrl = "https://clinic.cyclenote.example/localgov/area";

        // WS07 ActivityHospital/Android/medico
        public const string MedicoDoctormedicoUrl = "https://clinic.cyclenote.example/ap";

        // WS08 ActivityHospital
        public const string MedicoSearchreservationUrl = "https://clinic.cyclenote.example/clinic";

        // WS09 ActivityHospital
        public const string HospitalUrl = "https://clinic.cyclenote.example/hospital?utm_source=%E3%83%AB%E3%83%8A%E3%83%AB%E3%83%8A%20%E4%BD%93%E6%B8%A9%E3%83%8E%E3%83%BC%E3%83%88&utm_medium=referral&utm_campaign=referral&utm_content=all_medico_hospital_bottom_text";

        // WS10 ActivityHospital
        public const string MedicoUseguideUrl = "https://clinic.cyclenote.example/support/useguide";

        // WS11 ActivityHospital
        public const string MedicoHospitalUrl = "https://clinic.cyclenote.example/clinic/prefecture";

        // WS12 ActivityHospitalClinicDetailTabWeek
        public const string MedicoIssueUrl = "https://clinic.cyclenote.example/issue";

        // WS13 ActivityHospitalClinicDetailTabWeek/MainActivity/Add/Edit/ActivityHospitalSearchHospital
        public const string MedicoSaitamaUrl = "https://clinic.cyclenote.example/Saitama";

        // ValneVikサーバー接続用ドメイン
        public const string ValneVikUrlDomainCooperationSystem = "auth-client.cyclenote.example";

        // コラム
        public const string ColumnPlatformId = "PlatformId";
        public const string ColumnAuthKey = "AuthKey";

        // コラムサムネイル
        public const string ColumnImageHtml = "html/thumbnail.html";

        /// <summary>
        /// Both this base and ColumnImageHtml contain "html/", so concatenating them gives
        /// ".../html/html/thumbnail.html". ColumnImageHtml reads as relative to the parent folder.
        /// </summary>
        public const string ColumnImageHtmlBase = "file:///android_asset/html/";

        public const string MimeType = "text/html";

        public const string EnCoding = "UTF-8";

        /// <summary>
        /// 20 columns per page and at most 50 pages give a ceiling of 20 × 50 = 1000 columns.
        /// </summary>
        public const int MaxColumnInPage = 20;

        public const int MaxColumnPageNumber = 50;

        public const int MaxPickUpPageNumber = 3;

        // コラムリファラー
        public const string ColumnReferer = "https://bbtapp.cyclenote.example/columdblist";

        // グーグルプレイパッケージ名
        public const string GooglePlayPackageName = "com.android.vending";

        // OMRONconnectパッケージ名
        public const string OmronConnectPackageName = "jp.co.omron.healthcare.omron_connect";

        // Google Playのアプリ詳細ページのリンク
        public const string OmronConnectGooglePlayDownloadPath = "market://details?id=jp.co.omron.healthcare.omron_connect";

        // Google Playのアプリ詳細ページのリンク。
        // ブラウザのリンクなので、Androidデバイス以外のブラウザでも見られる。
        public const string OmronConnectBrowserDownloadPath = "https://play.google.com/store/apps/details?id=jp.co.omron.healthcare.omron_connect";

        // OMRON転送指示用URLスキーム
        public const string OmronConnectTransferAllStr = "omronconnect://transferAll?appName=体温ノート&returnUrl=";

        // OMRON転送指示用URLスキーム(月経の登録・削除)
        public const string OmronConnectTransferMCStr = "omronconnect://transferMC?appName=体温ノート&returnUrl=";

        // OMRON戻りモード用URLスキーム(登録時)（other）
        public const string OmronConnectReturnActivity_Record_Schema = "jp.co.lorriria.bbt.omron.record";

        // OMRONプラグイン連携用ホスト
        public const string OmronConnectReturnActivity_Setting_Host = "omroncallback";

        // OMRON戻りモード用URLスキーム(登録時)（ホーム画面）
        public const string OmronConnectReturnActivity_Home_Schema = "jp.co.lorriria.bbt.omron.home";

        // OMRONプラグイン連携用ホスト
        public const string OmronConnectReturnActivity_Home_Host = "omroncallback";

        // OMRONプラグイン連携用ホスト
        public const string OmronConnectReturnActivity_Record_Host = "omroncallback";

        // プラグイン連携用ID
        public const string OmronConnectCooperationId = "YOUR_OMRON_COOPERATION_ID";

        // プラグイン連携-対象検査データ分類（予測＋実測）
        public const string OmronConnectThermometerDataIndex_Forcast_And_Real = "1281,1282";

        // プラグイン連携-戻り値(転送指示系)
        public const string OmronConnectReturnParameterResult = "result";

        // プラグイン連携-戻り値(入力のみ系)
        public const string OmronConnectReturnParameterActionResults = "actionResults";

        // OMRON戻りモード用URLスキーム(連携設定時)
        public const string OmronConnectReturnActivity_Setting_Schema = "jp.co.lorriria.bbt.omron.setting";

        // OK地域のベースドメイン
        public const string OKWebDomain = "https://secure.okbiz.";

        public const string PlayStoreDetailPageURL = "https://play.google.com/store/apps/details?id=jp.co.lorriria.bbt";

        public const string TaionNoteEnqueteURL = "https://jp.surveymonkey.com/r/taion026";

        /// <summary>
        /// Kept as year-month-day text. DateUtils.DateFromString turns unparsable text into
        /// NullDate instead of throwing.
        /// </summary>
        public const string StoreReviewReleaseDate = "2020-11-24";

        // リリースバージョン
        public const string NewSchemeOmronConnectVersionName = "006.005.0000";

        // データファイルAES暗号化キー（32バイト文字列）
        public const string AesEncryptKey = "YOUR_AES_ENCRYPT_KEY";
        // データファイルAES暗号化IV（16バイト文字列）
        public const string AesEncryptIv = "YOUR_AES_ENCRYPT_IV";

        // Luna公式ログインへ遷移
        public const string LunaChargeResignPath = "lp/applp/?page=resignbbt";

        // LunaId逆連携の際必要なscheme
        public const string InquiryFormScheme = "/support/inquiry/input";
    }
}
