/*
 * Holds one day's record input: a temperature string, a comment, and flags for body, discharge,
 * pain and infection items. Each comment assignment passes through
 * StringTrimmer.TrimCommentIfNeed, and IsEmpty reports whether nothing was entered.
 */
using System;

namespace BBTCore
{
    public class StatusDto
    {
        public string Temperature { get; set; }
        private string comment;
        public string Comment
        {
            get { return comment; }
            // Trimming runs on every assignment, object initializers included, so the stored
            // comment can differ from the value assigned.
            set { comment = StringTrimmer.TrimCommentIfNeed(value); }
        }
        // カラダ
        public bool Medicine { get; set; }//お薬

        public bool Drink { get; set; }   //飲酒

        public bool Time { get; set; }    //時間外

        public bool Late { get; set; }    //寝坊

        // おりもの
        public bool MenstruationStartDay { get; set; }//生理開始日

        public bool Sex { get; set; }  //性行為

        public bool Ovulation { get; set; } //排卵検査薬

        public bool AbnormalBlood { get; set; } //不正出血

        // 痛み
        public bool AbdominalPain { get; set; }//おなか/腰

        public bool MenstrualPain { get; set; }    //生理痛

        public bool OvulationPain { get; set; }    //排卵痛

        //感染症
        public bool Leukorrhea { get; set; }    //おりもの多い


        public DateTime Day { get; set; }

        /// <summary>
        /// 空の入力状態の場合TRUE
        /// </summary>
        public bool IsEmpty
        {
            get 
            { 
                // Empty requires the temperature to be exactly "--.--", a null or blank comment
                // and every flag false. Day is not checked. A null temperature, or "36.50" with
                // nothing else set, counts as not empty.
                if(Temperature == "--.--" 
                   && (String.IsNullOrEmpty(Comment) || String.IsNullOrWhiteSpace(Comment))
                   && Medicine == false
                   && Drink == false
                   && Time == false
                   && Late == false
                   && MenstruationStartDay == false
                   && Sex == false
                   && Ovulation == false
                   && AbdominalPain == false
                   && AbnormalBlood == false
                   && MenstrualPain == false
                   && OvulationPain == false
                   && Leukorrhea == false
                   )
                {
                    return true;
                }

                return false;
            }
        }
    }
}
