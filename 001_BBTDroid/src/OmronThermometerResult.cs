/*
 * Defines the integer result codes returned by the linked thermometer app and turns them into
 * Japanese text for the user. GetOmronCallbackUrlCode reads the actionResults JSON from a callback
 * URI and reduces it to a single code. The three text methods each take such a code. They share
 * the same eleven handled codes (-400 to -406 and -410 to -413), and any other value gets a
 * generic text or -999. No state is kept: every member is either a constant or static.
 */
using System.ComponentModel;
using Android.Content;
using BBTCore;

namespace BBT.Droid
{
    /// <summary>
    /// Success and normal-return codes are zero or positive, while error codes are negative. The
    /// constant name leaves out the minus sign, so CODE_101 holds -101. Each Description attribute
    /// repeats its summary text.
    /// </summary>
    public class OmronThermometerResult
    {
        /// <summary >成功</summary>
        [Description("成功")]
        public const int CODE_0 = 0;
        /// <summary >ユーザー操作による呼び出し元のアプリへの遷移（画面左上のボタンから戻る場合） </summary>
        [Description("ユーザー操作による呼び出し元のアプリへの遷移（画面左上のボタンから戻る場合）")]
        public const int CODE_1 = 1;
        /// <summary >OMRON connectアプリは利用開始されている</summary>
        [Description("OMRON connectアプリは利用開始されている")]
        public const int CODE_2 = 2;
        /// <summary >連携アプリケーションの同意をユーザーがしなかった</summary>
        [Description("連携アプリケーションの同意をユーザーがしなかった")]
        public const int CODE_3 = 3;
        /// <summary >アプリケーション初期登録中である</summary>
        [Description("アプリケーション初期登録中である")]
        public const int CODE_4 = 4;

        /// <summary >リクエスト長不正</summary>
        [Description("リクエスト長不正")]
        public const int CODE_101 = -101;
        /// <summary >リクエストパラメータの戻り先が未設定</summary>
        [Description("リクエストパラメータの戻り先が未設定")]
        public const int CODE_102 = -102;
        /// <summary >リクエストパラメータの戻り先が呼び出し不可</summary>
        [Description("リクエストパラメータの戻り先が呼び出し不可")]
        public const int CODE_103 = -103;
        /// <summary >アクション名不正</summary>
        [Description("アクション名不正")]
        public const int CODE_105 = -105;
        /// <summary >OMRON connectアプリが利用開始されていない </summary>
        [Description("OMRON connectアプリが利用開始されていない")]
        public const int CODE_106 = -106;
        /// <summary >強制バージョンアップが必要なためOMRON connectアプリが利用できない</summary>
        [Description("強制バージョンアップが必要なためOMRON connectアプリが利用できない")]
        public const int CODE_107 = -107;
        /// <summary >定義ファイルの更新に失敗 </summary>
        [Description("定義ファイルの更新に失敗")]
        public const int CODE_108 = -108;
        /// <summary >定義ファイルの更新タイムアウト </summary>
        [Description("定義ファイルの更新タイムアウト")]
        public const int CODE_109 = -109;
        /// <summary >初回起動時の初期処理タイムアウト </summary>
        [Description("初回起動時の初期処理タイムアウト")]
        public const int CODE_110 = -110;
        /// <summary >Bluetooth設定がOFF </summary>
        [Description("Bluetooth設定がOFF")]
        public const int CODE_111 = -111;
        /// <summary >リクエストパラメータの型番が不正 </summary>
        [Description("リクエストパラメータの型番が不正")]
        public const int CODE_301 = -301;
        /// <summary >リクエストパラメータのカテゴリが不正 </summary>
        [Description("リクエストパラメータのカテゴリが不正")]
        public const int CODE_302 = -302;
        /// <summary >表示可能な連携アプリケーションがない </summary>
        [Description("表示可能な連携アプリケーションがない")]
        public const int CODE_303 = -303;
        /// <summary >指定した地域に対応していない </summary>
        [Description("指定した地域に対応していない")]
        public const int CODE_304 = -304;
        /// <summary >指定したユーザーIDが不正(0以下の数値または数値以外) </summary>
        [Description("指定したユーザーIDが不正(0以下の数値または数値以外)")]
        public const int CODE_305 = -305;
        /// <summary >指定したシリアルIDが不正 </summary>
        [Description("指定したシリアルIDが不正")]
        public const int CODE_306 = -306;
        /// <summary >通信可能な機器が無い </summary>
        [Description("通信可能な機器が無い")]
        public const int CODE_307 = -307;
        /// <summary >指定した機器(シリアルIDと個人IDの組み合わせ)が登録されていない </summary>
        [Description("指定した機器(シリアルIDと個人IDの組み合わせ)が登録されていない")]
        public const int CODE_308 = -308;
        /// <summary >通信結果ステータスUnkown </summary>
        [Description("通信結果ステータスUnkown")]
        public const int CODE_400 = -400;
        /// <summary >機器通信で指定の機器がみつからない </summary>
        [Description("機器通信で指定の機器がみつからない")]
        public const int CODE_401 = -401;
        /// <summary >機器通信でエラー発生 </summary>
        [Description("機器通信でエラー発生")]
        public const int CODE_402 = -402;
        /// <summary >機器通信で指定の機器がみつからない（位置情報OFF）</summary>
        [Description("機器通信で指定の機器がみつからない（位置情報OFF）")]
        public const int CODE_403 = -403;
        /// <summary >機器通信で転送中断処理中のため接続不能 </summary>
        [Description("機器通信で転送中断処理中のため接続不能")]
        public const int CODE_404 = -404;
        /// <summary >機器故障(シーケンスNoリセット) </summary>
        [Description("機器故障(シーケンスNoリセット)")]
        public const int CODE_405 = -405;
        /// <summary >機器の再登録が必要 </summary>
        [Description("機器の再登録が必要")]
        public const int CODE_406 = -406;
        /// <summary >機器またはOS起因による転送中断(Bluetooth OFF等の接続切断など) </summary>
        [Description("機器またはOS起因による転送中断(Bluetooth OFF等の接続切断など)")]
        public const int CODE_410 = -410;
        /// <summary >ユーザー操作による中断(キャンセルタップによる転送中断) </summary>
        [Description("ユーザー操作による中断(キャンセルタップによる転送中断)")]
        public const int CODE_411 = -411;
        /// <summary >機器は検出されたがバイタルデータは未転送の状態 </summary>
        [Description("機器は検出されたがバイタルデータは未転送の状態")]
        public const int CODE_412 = -412;
        /// <summary >バイタルデータ転送中 </summary>
        [Description("バイタルデータ転送中")]
        public const int CODE_413 = -413;
        /// <summary >クラウドが利用できない地域でクラウド設定を呼び出している </summary>
        [Description("クラウドが利用できない地域でクラウド設定を呼び出している")]
        public const int CODE_501 = -501;
        /// <summary >クラウド設定を呼び出した後に通信し、サインアウトを検知した </summary>
        [Description("クラウド設定を呼び出した後に通信し、サインアウトを検知した")]
        public const int CODE_502 = -502;
        /// <summary >その他、OMRON connectアプリ内部エラー </summary>
        [Description("その他、OMRON connectアプリ内部エラー")]
        public const int CODE_901 = -901;


        /// <summary >
        /// エラーコードに応じたタイトルを取得する。エラーの直接表示はUXより禁止である由</summary>
        public static string GetOmronConnectErrorTitle(int code)
        {
            // Fallback title, reading "Could not get data. Please try again." It applies to any
            // code not listed below, including success codes and setup or request errors such as
            // -106 or -901.
            var title = "データが取得できませんでした。\nやり直してください。";
            // -400, -402 and -412 repeat the fallback text. -401 and -403 say the device was not
            // found, and -404 and -411 say the transfer was interrupted.
            switch (code)
            {
                case OmronThermometerResult.CODE_400:
                    title = "データが取得できませんでした。\nやり直してください。";
                    break;
                case OmronThermometerResult.CODE_401:
                    title = "データが取得できませんでした。\n指定の機器がみつかりません。";
                    break;
                case OmronThermometerResult.CODE_402:
                    title = "データが取得できませんでした。\nやり直してください。";
                    break;
                case OmronThermometerResult.CODE_403:
                    title = "データが取得できませんでした。\n指定の機器がみつかりません。";
                    break;
                case OmronThermometerResult.CODE_404:
                    title = "転送が中断されました。\n最初からやり直してください。";
                    break;
                case OmronThermometerResult.CODE_405:
                    title = "データが取得できませんでした。\n機器故障の可能性があります。";
                    break;
                case OmronThermometerResult.CODE_406:
                    title = "データが取得できませんでした。\n機器の再登録が必要です。";
                    break;
                case OmronThermometerResult.CODE_410:
                    title = "データが取得できませんでした。\n正しく設定できていない可能性があります。";
                    break;
                case OmronThermometerResult.CODE_411:
                    title = "転送が中断されました。\n最初からやり直してください。";
                    break;
                case OmronThermometerResult.CODE_412:
                    title = "データが取得できませんでした。\nやり直してください。";
                    break;
                // -413 means data is still being transferred, so its title reports progress rather
                // than failure.
                case OmronThermometerResult.CODE_413:
                    title = "データの転送中です。";
                    break;
            }
            return title;
        }

        /// <summary >
        /// エラーコードに応じたメッセージを取得する。エラーの直接表示はUXより禁止である由</summary>
        public static string GetOmronConnectErrorMessage(int code)
        {
            // Fallback message for unhandled codes. It points the user to the help entry under the
            // settings menu and ends with (-999) instead of the real code.
            var msg = "くりかえしこちらの画面が表示される場合は、お手数をおかけいたしますが、 メニュー＞設定＞データが送れないときは をご確認いただきますよう、お願い申し上げます。\n（-999）";
            switch (code)
            {
                case OmronThermometerResult.CODE_400:
                case OmronThermometerResult.CODE_401:
                case OmronThermometerResult.CODE_402:
                case OmronThermometerResult.CODE_403:
                case OmronThermometerResult.CODE_404:
                case OmronThermometerResult.CODE_405:
                case OmronThermometerResult.CODE_406:
                case OmronThermometerResult.CODE_410:
                case OmronThermometerResult.CODE_411:
                case OmronThermometerResult.CODE_412:
                    // Interpolates the actual code, so -401 gives a message ending in （-401）. The
                    // full-width brackets come from the literal.
                    msg = $"くりかえしこちらの画面が表示される場合は、お手数をおかけいたしますが、 メニュー＞設定＞データが送れないときは をご確認いただきますよう、お願い申し上げます。\n（{code}）";
                    break;
                case OmronThermometerResult.CODE_413:
                    // -413 gets wording about the transfer not completing, with its code fixed in
                    // the literal.
                    msg = "くりかえしこちらの画面が表示され、転送が完了しない場合は、お手数をおかけいたしますが、 メニュー＞設定＞データが送れないときは をご確認いただきますよう、お願い申し上げます。\n（-413）";
                    break;
            }
            return msg;
        }

        /// <summary>
        /// For the eleven handled codes, builds a label ending in the code, so -402 gives "オムロン連携
        /// エラーコード-402". Every other code, including success, maps to the -999 label, matching the
        /// fallback in the message method.
        /// </summary>
        public static string GetOmronConnectErrorGa(int code)
        {
            if (code is CODE_400 or CODE_401 or CODE_402 or CODE_403 or CODE_404 or CODE_405 or CODE_406 or CODE_410 or CODE_411 or CODE_412 or CODE_413)
            {
                return $"オムロン連携 エラーコード{code}";
            }
            return "オムロン連携 エラーコード-999";
        }

        /// <summary>
        /// Reduces the callback URI's actionResults query parameter to one code. A missing or empty
        /// parameter leaves CODE_0, so an absent result counts as success. A JSON list that is null
        /// or empty gives -400. Any exception thrown while reading or parsing, including one from a
        /// null uri, gives -901.
        /// </summary>
        public static int GetOmronCallbackUrlCode(Android.Net.Uri uri)
        {
            int code = CODE_0;
            try
            {
                string actionResult = UriUtils.ExtractsParamFromQuery(uri.Query, "actionResults");
                if (!string.IsNullOrEmpty(actionResult))
                {
                    var list = JsonUtils.DeserializeObject<List<OmronThermometerActionResult>>(actionResult);
                    if (list == null || list.Count == 0)
                    {
                        code = CODE_400;
                    }
                    else
                    {
                        if (list != null && list.Count > 0)
                        {
                            // Success wins if any entry succeeded, so [{result:-402},{result:0}]
                            // yields 0. Only when no entry succeeded is the first entry's code
                            // used, so [{result:-402},{result:-401}] yields -402.
                            if (!list.Any(r => r.result == CODE_0))
                            {
                                code = list[0].result;
                            }
                            else
                            {
                                code = CODE_0;
                            }
                        }
                    }
                }
            }
            catch(Exception)
            {
                code = CODE_901;
            }
            return code;
        }
    }

    /// <summary>
    /// One entry of the actionResults list. The result property is compared against the codes
    /// above, and serialId is not read by this class.
    /// </summary>
    public class OmronThermometerActionResult
    {
        public string serialId { get; set; }
        public int result { get; set; }
    }
}
