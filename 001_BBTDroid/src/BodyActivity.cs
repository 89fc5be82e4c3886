using System.Text;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using BBTCore;

namespace BBT.Droid
{
    /// <summary>
    /// "Your body now": the current stage, and for each stage its date ranges with the chance of
    /// bleeding and its two advice texts.
    /// </summary>
    [Activity(
        Label = "@string/body_title",
        ScreenOrientation = ScreenOrientation.Portrait,
        ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden,
        Theme = "@style/CustomActivityTheme")]
    public class BodyActivity : BaseMenuActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.activity_body);

            PrepareMenuScreen();
        }

        /// <summary>
        /// Shown anew on every resume, so records changed on other screens show up.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();

            var dao = new ValneVikInfoDao(ApplicationContext);
            var bodyFacade = new BodyFacade(dao);
            var currentStage = new HomeFacade(dao).getStage();
            FindViewById<TextView>(Resource.Id.body_current_stage).Text = GetStageName(currentStage);

            var text = new StringBuilder();
            foreach (var stage in new[] { StageRangeDto.FourStageType.StageBlue, StageRangeDto.FourStageType.StagePink, StageRangeDto.FourStageType.StageYellow, StageRangeDto.FourStageType.StageGreen })
            {
                text.AppendLine(GetStageName(stage));
                // Without a current stage the cycle gives no ranges (the local list is not made
                // for an invalid cycle).
                if (currentStage != StageRangeDto.FourStageType.StageNone)
                {
                    foreach (var possibility in bodyFacade.GetStagMenstruationPossibilityList(stage))
                    {
                        text.AppendLine(possibility.MenstruationPossibilityDuration + " " + possibility.MenstruationPossibility);
                    }
                }

                foreach (var advice in bodyFacade.GetStageTextList(stage))
                {
                    text.AppendLine(advice);
                }

                text.AppendLine();
            }

            FindViewById<TextView>(Resource.Id.body_text).Text = text.ToString();
        }

        string GetStageName(StageRangeDto.FourStageType stage)
        {
            switch (stage)
            {
                case StageRangeDto.FourStageType.StageBlue:
                    return GetString(Resource.String.body_stage_blue);
                case StageRangeDto.FourStageType.StagePink:
                    return GetString(Resource.String.body_stage_pink);
                case StageRangeDto.FourStageType.StageYellow:
                    return GetString(Resource.String.body_stage_yellow);
                case StageRangeDto.FourStageType.StageGreen:
                    return GetString(Resource.String.body_stage_green);
                default:
                    return GetString(Resource.String.body_stage_none);
            }
        }
    }
}
