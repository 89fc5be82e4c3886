/*
 * Turns a service call's error code and description, together with the shared last HTTP status,
 * into a ValneVikExecuteResult. It then picks the dialog title and message text for each screen
 * from that result. GetResult runs first. The screen methods handle a few results themselves and
 * pass the rest to GetDialogMessageByShareErrorCodeForEdit and GetDialogTitleForShareErrorCode.
 * Those shared methods call ThrowExceptionIfNeed first, so a value that is not a defined enum
 * member throws instead of getting text. Messages that format "(int)result" show the enum's
 * numeric value as the error code.
 */
using System;
using System.Net;

namespace BBTCore
{
    /// <summary>
    /// Maps service error codes and HTTP status to ValneVikExecuteResult, and chooses the dialog
    /// title and message for each screen.
    /// </summary>
    public static class ValneVikResultHandler
    {

        public static ValneVikExecuteResult GetResult(String errorCode, String errorDescription)
        {
            // Success needs both values null. If only one is null, the code continues, and without
            // a 401 a null code fails int.Parse and ends as DefaultError.
            if(errorCode == null && errorDescription == null)
            {
                return ValneVikExecuteResult.Success;
            }

            // Read from static state on ValneVikService, so the result reflects whatever status
            // that holds when this runs, not anything passed in.
            var status = ValneVikService.LastStatusCode;

            // The 401 checks run before parsing, so any 401 maps to one of the two unauthorized
            // results whatever the code. "C003" is only told apart here because it would not parse
            // as a number.
            if (status.HasValue && status.Value == HttpStatusCode.Unauthorized && errorCode == "C003")
            {
                return ValneVikExecuteResult.UnauthorizedC003;
            } else if(status.HasValue && status.Value == HttpStatusCode.Unauthorized)
            {
                return ValneVikExecuteResult.UnauthorizedOther;
            }

            try
            {
                // int.Parse throws on null, non-numeric or out-of-range text, and the catch turns
                // each of those into DefaultError.
                var errorCodeInt = int.Parse(errorCode);

                // Several server codes collapse into one result here, so a number shown later in a
                // message is the enum's value, not the server code that produced it.
                switch (errorCodeInt)
                {
                    case 1:
                        return ValneVikExecuteResult.ServerIsUnderMaintenance;

                    case 408:
                        return ValneVikExecuteResult.NetworkError;

                    case 12105:
                    case 17105:
                        return ValneVikExecuteResult.InvalidDateForGet;

                    case 11205:
                    case 11206:
                    case 11208:
                    case 12204:
                    case 12205:
                    case 17205:
                        return ValneVikExecuteResult.InvalidDateForSaveOrDelete;

                    case 12209:
                    case 17207:
                        return ValneVikExecuteResult.LocalDataIsNotLatest;

                    case 14101:
                    case 14102:
                    case 14103:
                    case 14104:
                    case 14107:
                    case 14108:
                    case 14109:
                    case 14111:
                    case 14112:
                    case 14114:
                    case 14115:
                    case 14116:
                    case 14117:
                        return ValneVikExecuteResult.ExpectedError;

                    case 13201:
                    case 13202:
                    case 13203:
                    {
                        return ValneVikExecuteResult.BannedNickname;
                    }

                    case 11212:
                    {
                        return ValneVikExecuteResult.DeleteTargetMenstruationIsNotFound;
                    }

                    case 11210:
                    {
                        return ValneVikExecuteResult.RegisterTargetMenstruationIsExist;
                    }
                    // default系
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                    case 6:
                    case 7:
                    case 8:
                    case 99:
                        // A cast to an enum never fails in C#. If one of these numbers is not a
                        // declared member, ThrowExceptionIfNeed throws when a shared title or
                        // message method is later reached.
                        return (ValneVikExecuteResult)errorCodeInt;

                    default:
                        // Any other number, including ones close to the listed codes, becomes
                        // DefaultError.
                        return ValneVikExecuteResult.DefaultError;
                }
            }
            catch
            {
                return ValneVikExecuteResult.DefaultError;
            }
        }

        public static Boolean IsSuccess(ValneVikExecuteResult result)
        {
            return ValneVikExecuteResult.Success == result;
        }

        public static Boolean IsExpectedError(ValneVikExecuteResult result)
        {
            return ValneVikExecuteResult.ExpectedError == result;
        }

        public static Boolean IsLocalDataNotLatest(ValneVikExecuteResult result)
        {
            // Both stale-data results count here, so a caller testing this treats them alike.
            return ValneVikExecuteResult.LocalDataIsNotLatest == result || ValneVikExecuteResult.UpdateMenstruationData == result;
        }

        public static Boolean IsRegisterTargetMenstruationExist(ValneVikExecuteResult result)
        {
            return ValneVikExecuteResult.RegisterTargetMenstruationIsExist == result;
        }

        // throw
        public static void ThrowExceptionIfNeed(ValneVikExecuteResult result)
        {
            // Enum.IsDefined is true only for a value equal to a declared member. Every named
            // result passes, and only values produced by a cast with no matching member throw.
            if (Enum.IsDefined(typeof(ValneVikExecuteResult),result)) {
                return;
            }

            throw new Exception("予期せぬステータスコードです");
        }

        // ダイアログメッセージ
        // 同期
        public static String GetDialogMessageForSyncData(ValneVikExecuteResult result)
        {
            // These two results are handled here because the shared edit message has no case for
            // them and would give its generic text with a code.
            if(ValneVikExecuteResult.DiskSpaceShortage == result)
            {
                return "ご利用端末の容量の空きが足りません。\n端末の容量を確認の上、再度実行してください。";
            }

            if(ValneVikExecuteResult.GetExpectedDataIsFailed == result)
            {
                return String.Format("データの更新は完了しましたが、予測データを正しく取得できませんでした。\nアプリ内の予測表示が最新でない場合がございます。\n\nホームやメニューから、再度更新してください。");
            }

            return GetDialogMessageByShareErrorCodeForEdit(result);
        }

        public static String GetDialogTitleForSyncData(ValneVikExecuteResult result)
        {
            // Titles follow the same two special cases as the message; any other result goes
            // through the shared title, which throws for undefined values.
            if (ValneVikExecuteResult.DiskSpaceShortage == result)
            {
                return "容量エラー";
            }

            if (ValneVikExecuteResult.GetExpectedDataIsFailed == result)
            {
                return "エラー";
            }

            return GetDialogTitleForShareErrorCode(result);
        }

        // 初期化
        public static String GetDialogTitleForValneVikInitFlow(ValneVikExecuteResult result)
        {
            // This method never calls ThrowExceptionIfNeed, so an undefined value gets "エラー"
            // instead of throwing.
            if (ValneVikExecuteResult.DiskSpaceShortage == result)
            {
                return "容量エラー";
            }

            if (ValneVikExecuteResult.LocalDataIsNotLatest == result)
            {
                return "確認";
            }

            return "エラー";
        }

        public static String GetDialogMessageForValneVikInitFlow(ValneVikExecuteResult result)
        {
            // Covers the init flow on its own without reaching the shared methods, so an undefined
            // value falls to default and shows its number.
            switch (result)
            {
                case ValneVikExecuteResult.ServerIsUnderMaintenance:
                {
                    return "現在、サーバーのメンテナンス中です。\n\nメンテナンス終了後に再度実行してください。";
                }

                case ValneVikExecuteResult.UnknownError:
                case ValneVikExecuteResult.NetworkError:
                {
                    // UnknownError and NetworkError share this text; only the code shown tells
                    // them apart.
                    return String.Format("通信エラーが発生しました。\n\n電波状況を確認してご利用ください。\n\n（エラーコード：{0}）",(int)result);
                }

                case ValneVikExecuteResult.InvalidParameter:
                case ValneVikExecuteResult.ClientIdIsOutOfAuthorization:
                case ValneVikExecuteResult.InvalidClientId:
                case ValneVikExecuteResult.ClientIdIsNotFound:
                case ValneVikExecuteResult.APIPermissionDeny:
                {
                    return String.Format("エラーが発生しました。\n\n時間をおいて再度実行してみてください。\n\n（エラーコード：{0}）", (int)result);
                }

                case ValneVikExecuteResult.LocalDataIsNotLatest:
                {
                    // This is the only case whose title is "確認" in
                    // GetDialogTitleForValneVikInitFlow.
                    return String.Format("表示データが最新でなかったため、最新データを再取得しました。\n再度、データの選択をしてください。");
                }

                case ValneVikExecuteResult.InvalidClientToken:
                case ValneVikExecuteResult.InvalidAccessToken:
                {
                    return String.Format("エラーが発生しました。\n\n設定よりルナルナIDのログアウトを行い、再ログインしてみてください。\n\n（エラーコード：{0}）",(int)result);
                }

                // The disk-space text carries no code and is the same wording used on the other
                // screens.
                case ValneVikExecuteResult.DiskSpaceShortage:
                {
                    return "ご利用端末の容量の空きが足りません。\n端末の容量を確認の上、再度実行してください。";
                }

                default:
                {
                    return String.Format("エラーが発生しました。\n\n時間をおいて再度実行してみてください。\n\n（エラーコード：{0}）", (int)result);
                }
            }
        }

        // 記録画面
        public static String GetDialogMessageForRecord(ValneVikExecuteResult result)
        {
            // Checked before the switch. The switch then handles disk space and the two
            // invalid-date results, and everything else, including LocalDataIsNotLatest, gets the
            // shared edit text.
            if (ValneVikExecuteResult.GetExpectedDataIsFailed == result)
            {
                return String.Format("データの更新は完了しましたが、予測データを正しく取得できませんでした。\nアプリ内の予測表示が最新でない場合がございます。\n\nホームやメニューから、再度更新してください。");
            }

            switch (result)
            {
                case ValneVikExecuteResult.DiskSpaceShortage:
                {
                    return "ご利用端末の容量の空きが足りません。\n端末の容量を確認の上、再度実行してください。";
                }

                case ValneVikExecuteResult.InvalidDateForSaveOrDelete:
                {
                    return "端末の日付が正しくないため、登録・削除ができません。\n設定を確認して、再度実行してください。";
                }

                case ValneVikExecuteResult.InvalidDateForGet:
                {
                    return "端末の日付が正しくないためデータの取得ができません。\n設定を確認して、再度実行してください。";
                }
            }

            return GetDialogMessageByShareErrorCodeForEdit(result);
        }

        public static String GetDialogTitleForRecord(ValneVikExecuteResult result)
        {
            if (ValneVikExecuteResult.GetExpectedDataIsFailed == result)
            {
                return "エラー";
            }

            // On this screen only LocalDataIsNotLatest gets "確認". UpdateMenstruationData goes to
            // the shared title and gets "エラー", unlike on the list screen.
            if(ValneVikExecuteResult.LocalDataIsNotLatest == result)
            {
                return "確認";
            }

            if(ValneVikExecuteResult.DiskSpaceShortage == result)
            {
                return "容量エラー";
            }

            return GetDialogTitleForShareErrorCode(result);
        }

        // 生理記録一覧
        public static String GetDialogMessageForMensList(ValneVikExecuteResult result)
        {
            if(ValneVikExecuteResult.GetExpectedDataIsFailed == result)
            {
                return String.Format("データの更新は完了しましたが、予測データを正しく取得できませんでした。\nアプリ内の予測表示が最新でない場合がございます。\n\nホームやメニューから、再度更新してください。");
            }

            switch(result)
            {
                // GetResult produces this result from server code 11210; only this screen gives it
                // dedicated text.
                case ValneVikExecuteResult.RegisterTargetMenstruationIsExist:
                {
                    return "入力された日付は既に登録済みです。内容をご確認の上、もう一度入力してください。";
                }

                case ValneVikExecuteResult.UpdateMenstruationData:
                {
                    return String.Format("アプリのデータが最新でなかったため、処理を完了できませんでした。\n最新データを取得したので、再度入力をしてください。");
                }

                case ValneVikExecuteResult.DiskSpaceShortage:
                {
                    return "ご利用端末の容量の空きが足りません。\n端末の容量を確認の上、再度実行してください。";
                }

                case ValneVikExecuteResult.InvalidDateForSaveOrDelete:
                {
                    return "端末の日付が正しくないため、登録・削除ができません。\n設定を確認して、再度実行してください。";
                }

                case ValneVikExecuteResult.InvalidDateForGet:
                {
                    return "端末の日付が正しくないためデータの取得ができません。\n設定を確認して、再度実行してください。";
                }
            }
            
            return GetDialogMessageByShareErrorCodeForEdit(result);
        }

        public static String GetDialogTitleForMensList(ValneVikExecuteResult result)
        {
            if (ValneVikExecuteResult.GetExpectedDataIsFailed == result)
            {
                return "エラー";
            }

            if (ValneVikExecuteResult.RegisterTargetMenstruationIsExist == result)
            {
                // An empty string, not "エラー", is returned as the title for a duplicate date.
                return "";
            }

            if (result == ValneVikExecuteResult.DiskSpaceShortage)
            {
                return "容量エラー";
            }

            // Both stale-data results get "確認" here, matching IsLocalDataNotLatest.
            if (result == ValneVikExecuteResult.LocalDataIsNotLatest || result == ValneVikExecuteResult.UpdateMenstruationData)
            {
                return "確認";
            }
            
            return GetDialogTitleForShareErrorCode(result);
        }

        // グラフ
        public static String GetDialogMessageForGraph(ValneVikExecuteResult result)
        {
            if(ValneVikExecuteResult.GetExpectedDataIsFailed == result)
            {
                return String.Format("データの更新は完了しましたが、予測データを正しく取得できませんでした。\nアプリ内の予測表示が最新でない場合がございます。\n\nホームやメニューから、再度更新してください。");
            }

            // There is no disk-space case on this screen, so DiskSpaceShortage gets the shared
            // generic text with its code and the title "エラー".
            if(result == ValneVikExecuteResult.InvalidDateForGet)
            {
                return "端末の日付が正しくないためデータの取得ができません。\n設定を確認して、再度実行してください。";
            }

            if(result == ValneVikExecuteResult.InvalidDateForSaveOrDelete)
            {
                return "端末の日付が正しくないため、登録・削除ができません。\n設定を確認して、再度実行してください。";
            }

            return GetDialogMessageByShareErrorCodeForEdit(result);
        }

        public static String GetDialogTitleForGraph(ValneVikExecuteResult result)
        {
           
            if (ValneVikExecuteResult.GetExpectedDataIsFailed == result)
            {
                return "エラー";
            }

            if (ValneVikExecuteResult.LocalDataIsNotLatest == result)
            {
                return "確認";
            }

            return GetDialogTitleForShareErrorCode(result);
        }

        //キャラクター変更
        public static String GetDialogMessageForEditProfile(ValneVikExecuteResult result)
        {
            // Only BannedNickname, which GetResult produces from 13201 to 13203, has its own text;
            // every other result gets the shared edit text.
            if (ValneVikExecuteResult.BannedNickname == result)
            {
                return "ニックネームには以下の文字は利用できません。\n・数字のみ\n・＠、＜、＞\n・禁止ワード\n\n再度登録してください。";
            }

            return GetDialogMessageByShareErrorCodeForEdit(result);
        }

        // プロフィール画面
        public static String GetDialogMessageForProfile(ValneVikExecuteResult result)
        {
            // Profile and stage use the shared edit text unchanged; their title methods add only
            // the "確認" case for LocalDataIsNotLatest.
            return GetDialogMessageByShareErrorCodeForEdit(result);
        }

        public static String GetDialogTitleForProfile(ValneVikExecuteResult result)
        {
            if (ValneVikExecuteResult.LocalDataIsNotLatest == result)
            {
                return "確認";
            }

            return GetDialogTitleForShareErrorCode(result);
        }


        // ステージ
        public static String GetDialogMessageForStage(ValneVikExecuteResult result)
        {
            return GetDialogMessageByShareErrorCodeForEdit(result);
            
        }

        public static String GetDialogTitleForStage(ValneVikExecuteResult result)
        {
            if (ValneVikExecuteResult.LocalDataIsNotLatest == result)
            {
                return "確認";
            }

            return GetDialogTitleForShareErrorCode(result);
        }


        // ログイン
        public static String GetDialogMessageForLogin()
        {
            // Takes no result, so the code shown is always 101 whatever failed; the register
            // message does the same.
            return String.Format("通信エラーが発生し、ログインできませんでした。\n時間をおいて再度実行してみてください。\n（エラーコード：{0}）", 101);
        }

        public static String GetDialogTitleForLogin()
        {
            return "エラー";
        }

        // 新規アカウント作成
        public static String GetDialogMessageForRegister()
        {
            return String.Format("通信エラーが発生し、新規作成できませんでした。\n時間をおいて再度実行してみてください。\n（エラーコード：{0}）", 101);
        }

        // ログアウト
        public static String GetDialogMessageForLogout(ValneVikExecuteResult result)
        {
            // Maintenance is grouped with the network results here and shown as a communication
            // failure with its code.
            if(result == ValneVikExecuteResult.ServerIsUnderMaintenance || result == ValneVikExecuteResult.UnknownError || result == ValneVikExecuteResult.NetworkError)
            {
                return String.Format("通信エラーが発生し、ログアウトできませんでした。\n時間をおいて再度実行してみてください。\n（エラーコード：{0}）", (int)result);
            }

            if(result == ValneVikExecuteResult.DiskSpaceShortage)
            {
                return "ご利用端末の容量の空きが足りません。\n端末の容量を確認の上、再度実行してください。";
            }

            if(result == ValneVikExecuteResult.GetExpectedDataIsFailed)
            {
                // This result and UpdateMenstruationData get the proceed-without-saving question
                // with no code. Any result not matched above gets the same question with its code.
                return "エラーにより、最新のデータを取得できませんでした。\n\n最新データをアプリに保存せずに、ログアウトをすすめますか？";
            }

            if(result == ValneVikExecuteResult.UpdateMenstruationData)
            {
                return "エラーにより、最新のデータを取得できませんでした。\n\n最新データをアプリに保存せずに、ログアウトをすすめますか？";
            }
            
            return String.Format("エラーにより、最新のデータを取得できませんでした。\n\n最新データをアプリに保存せずに、ログアウトをすすめますか？\n（エラーコード：{0}）", (int)result);
            
        }

        public static String GetDialogTitleForLogout(ValneVikExecuteResult result)
        {
            if (result == ValneVikExecuteResult.DiskSpaceShortage)
            {
                return "容量エラー";
            }

            return GetDialogTitleForShareErrorCode(result);
        }


        // データ復元
        public static String GetDialogMessageForDataRepair(ValneVikExecuteResult result)
        {
            // Like the init-flow message, this switch never calls ThrowExceptionIfNeed.
            // GetDialogTitleForDataRepair does, through the shared title.
            switch (result)
            {
                case ValneVikExecuteResult.ServerIsUnderMaintenance:
                {
                    return "現在、サーバーのメンテナンス中です。\n\nメンテナンス終了後に再度実行してください。";
                }

                case ValneVikExecuteResult.DiskSpaceShortage:
                {
                    return "ご利用端末の容量の空きが足りません。\n端末の容量を確認の上、再度実行してください。";
                }
                
                case ValneVikExecuteResult.UnknownError:
                case ValneVikExecuteResult.NetworkError:
                {
                    return String.Format("通信エラーが発生しました。\n\n通信エラーの状態ではデータの復元ができません。\n\n電波状況を確認して再接続してください。\n（エラーコード：{0}）", (int)result);
                }
                default:
                {
                    return String.Format("エラーにより、データを更新できませんでした。\n\nエラーの状態ではデータの更新ができません。\n\n時間をおいて再度実行してみてください。\n\n（エラーコード：{0}）", (int)result);
                }
            }
        }

        public static String GetDialogTitleForDataRepair(ValneVikExecuteResult result)
        {
            if(result == ValneVikExecuteResult.DiskSpaceShortage)
            {
                return "容量エラー";
            }

            return GetDialogTitleForShareErrorCode(result);
        }

        // ルナルナ共通
        // 記録更新・保存系
        public static String GetDialogMessageByShareErrorCodeForEdit(ValneVikExecuteResult result)
        {
            // Runs before the switch, so an undefined value throws instead of reaching default.
            ThrowExceptionIfNeed(result);

            switch (result)
            {
                case ValneVikExecuteResult.ServerIsUnderMaintenance:
                {
                    return "現在、サーバーのメンテナンス中です。\n\nメンテナンス時はデータの更新ができません。\n\nメンテナンス終了後に再度実行してください。";
                }

                case ValneVikExecuteResult.UnknownError:
                case ValneVikExecuteResult.NetworkError:
                {
                    return String.Format("通信エラーが発生しました。\n\n通信エラーの状態ではデータの更新ができません。\n\n電波状況を確認してご利用ください。\n\n（エラーコード：{0}）",(int)result);
                }

                case ValneVikExecuteResult.LocalDataIsNotLatest:
                case ValneVikExecuteResult.UpdateMenstruationData:
                {
                    return "アプリのデータが最新でなかったため、処理を完了できませんでした。\n最新データを取得したので、再度入力をしてください。";
                }

                case ValneVikExecuteResult.InvalidClientToken:
                case ValneVikExecuteResult.InvalidAccessToken:
                {
                    return String.Format("エラーにより、データを更新できませんでした。\nエラーの状態ではデータの更新ができません。\n\n設定よりルナルナIDのログアウトを行い、再ログインしてみてください。\n\n（エラーコード：{0}）", (int)result);
                }

                default:
                {
                    // Everything not listed, including DiskSpaceShortage, GetExpectedDataIsFailed
                    // and the two unauthorized results, gets this text with its numeric code.
                    return String.Format("エラーにより、データを更新できませんでした。\n\nエラーの状態ではデータの更新ができません。\n\n時間をおいて再度実行してみてください。\n\n（エラーコード：{0}）", (int)result);
                }
            }
        }

        // フォアグラウンド取得系
        public static String GetDialogMessageByShareErrorCodeForGet(ValneVikExecuteResult result)
        {
            // Same guard as the edit version: undefined values throw before any text is chosen.
            ThrowExceptionIfNeed(result);
            switch (result)
            {
                case ValneVikExecuteResult.ServerIsUnderMaintenance:
                {
                    return "現在、サーバーのメンテナンス中です。\n\nアプリ内のデータが最新でない場合がございます。\n\nメンテナンス終了後に再度実行してください。";
                }

                // Unlike the edit version, this has a case for GetExpectedDataIsFailed and none
                // for the two stale-data results, which fall through to the text after the switch.
                case ValneVikExecuteResult.GetExpectedDataIsFailed:
                {
                    return "エラーにより、最新のデータを取得できませんでした。\n\nアプリ内のデータが最新でない場合がございます。\n\n時間をおいて再度実行してみてください。";
                }

                case ValneVikExecuteResult.UnknownError:
                case ValneVikExecuteResult.NetworkError:
                {
                    return String.Format("通信エラーが発生しました。\n\n通信エラーの状態では\nアプリ内のデータが最新でない場合がございます。\n\n電波状況を確認してご利用ください。\n\n（エラーコード：{0}）",(int)result);
                }

                case ValneVikExecuteResult.InvalidClientToken:
                case ValneVikExecuteResult.InvalidAccessToken:
                {
                    return String.Format("エラーにより、最新のデータを取得できませんでした。\nアプリ内のデータが最新でない場合がございます。\n\n設定よりルナルナIDのログアウトを行い、再ログインしてみてください。\n\n（エラーコード：{0}）", (int)result);
                }
            }

            // Reached by every defined result not matched above, with the same effect as a default
            // label.
            return String.Format("エラーにより、最新のデータを取得できませんでした。\n\nアプリ内のデータが最新でない場合がございます。\n\n時間をおいて再度実行してみてください。\n\n（エラーコード：{0}）", (int)result);
        }

        public static String GetDialogTitleForShareErrorCode(ValneVikExecuteResult result)
        {
            // The title is the same for every defined result. The call only makes undefined values
            // throw, so every title method that ends here can throw.
            ThrowExceptionIfNeed(result);

            return "エラー";
        }

        /// <summary>
        /// Fixed title and message that take no result. GetResult's two unauthorized values have no
        /// case of their own anywhere else in this class.
        /// </summary>
        public static String GetDialogTitleForUnauthrized()
        {
            return "認証エラー";
        }

        public static String GetDialogMessageForUnauthrized()
        {
            return "エラーにより、ユーザー情報を確認できませんでした。\n\nこの状態では、データの取得・更新ができません。\n\nお手数ですが、以下より再度ルナルナIDへログインし直してください。";
        }
    }
}
