/*
 * Maps a life-stage code from COMMON_GRAPH_PAGE to the fixed tag names, category IDs and tracking
 * query string used when listing column articles. For pick-up lists a stage is served either by
 * tag names or by category IDs. StageToTagNameForPickUp gives an empty string exactly for
 * HINNIN_STAGE, and StageToCategoryIdForPickUp gives IDs only for that stage. Unknown stage codes
 * get the NINKI_STAGE result in every method except StageToTagNameForPickUp, which has a broader
 * fallback list of its own.
 */
namespace BBTCore
{
    public static class ColumnUtils
    {
         // ステージ別のタグ名を取得する　pick up用
        public static string StageToTagNameForPickUp(int stage){
            string returnString = "";
            switch(stage){
                // The empty string leaves this stage to the category IDs returned by
                // StageToCategoryIdForPickUp.
                case COMMON_GRAPH_PAGE.HINNIN_STAGE:
                    //避妊の場合はなし（pactカテゴリで取得する）
                    break;
                case COMMON_GRAPH_PAGE.NINSIN_STAGE:
                    //妊娠の場合
                    returnString = "妊娠中のトラブル・病気,マタニティライフ,妊娠初期,妊娠中期,妊娠後期,育児エピソード,赤ちゃんの病気・トラブル,赤ちゃんのお世話";
                    break;
                case COMMON_GRAPH_PAGE.NINKI_STAGE:
                    //妊活の場合
                    returnString = "妊活,不妊治療,体外受精,顕微授精,不妊";
                    break;
                // This fallback tag list differs from the NINKI_STAGE list above, so an unknown
                // stage gets more tags than NINKI_STAGE does.
                default:
                    //なにかしらの理由で取得できなかった場合は妊活にしておく
                     returnString = "妊活,妊娠,妊娠がわかったら,妊娠初期,妊娠超初期症状,妊娠報告,妊娠＆出産エピソード";
                    break;
            }

            return returnString;
        }

        // ステージ別のカテゴリIDを取得する　pick up用
        public static string StageToCategoryIdForPickUp(int stage){
            string returnString = "";
            switch(stage){
                // Only HINNIN_STAGE has category IDs. Every other stage, known or not, gets an
                // empty string.
                case COMMON_GRAPH_PAGE.HINNIN_STAGE:
                    //避妊の場合
                    returnString = "10003,10005,10006";
                    break;
                default:
                    //なし
                    returnString = "";
                    break;
            }

            return returnString;
        }
        // タグ名を取得する　pick up用
        public static string TagNameForPR(){
            // Every value that StageToTagNameForPR can return appears in this comma-separated
            // list.
            return "妊娠希望のあなたへ,避妊希望のあなたへ,妊娠中のあなたへ";
        }        

        // ステージ別のタグ名を取得する
        public static string StageToTagNameForPR(int stage){
            // The initial value equals both the NINKI_STAGE case and the default case, so any
            // stage that is not matched ends up with it.
            string tagName = "妊娠希望のあなたへ";
            switch(stage){
                case COMMON_GRAPH_PAGE.HINNIN_STAGE:
                    tagName = "避妊希望のあなたへ";
                    break;  
                case COMMON_GRAPH_PAGE.NINKI_STAGE:
                    tagName = "妊娠希望のあなたへ";
                    break;
                case COMMON_GRAPH_PAGE.NINSIN_STAGE:
                    tagName = "妊娠中のあなたへ";
                    break;
                default:
                    tagName = "妊娠希望のあなたへ";
                    break;
            }

            return tagName;
        }

        // ステージ別のURLパラメーターを取得する
        public static string GetUrlParam(int stage,int index){

            // The utm_source value is stored already percent-encoded and is joined in without
            // further escaping.
            string columnListPrUrl = "?utm_source=%E3%83%AB%E3%83%8A%E3%83%AB%E3%83%8A%20%E4%BD%93%E6%B8%A9%E3%83%8E%E3%83%BC%E3%83%88&utm_medium=inlink&utm_content=";
            var stageStr = "";
            var columnListPr2Url = "_column_list_pr";
            var columnListPr2UrlGA = "&utm_campaign=inlink";
            var retStr = string.Empty;

            switch(stage){
                case COMMON_GRAPH_PAGE.HINNIN_STAGE:
                    stageStr = "hinin";
                    break;  
                case COMMON_GRAPH_PAGE.NINKI_STAGE:
                    stageStr = "ninki";
                    break;
                case COMMON_GRAPH_PAGE.NINSIN_STAGE:
                    stageStr = "ninsin";
                    break;
                default:
                    stageStr = "ninki";
                    break;
            }

            // For example, NINSIN_STAGE with index 2 ends the query in
            // utm_content=ninsin_column_list_pr2&utm_campaign=inlink. The index is written as
            // plain decimal text.
            retStr = columnListPrUrl + stageStr + columnListPr2Url + index + columnListPr2UrlGA;
            return retStr;
        }
    }
}
