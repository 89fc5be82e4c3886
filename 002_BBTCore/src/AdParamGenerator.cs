/*
 * Builds advertising parameters from the stored menstruation records: the current cycle stage, a
 * cycle error state, a usage-period bucket, and a stage plus countdown pair. Each menstruation
 * method first reads the records through menstruationLogic. When a client token exists it takes
 * the average cycle, and where needed the next menstruation and ovulation dates, from
 * expectedMasterLogic; otherwise calculationLogic derives them from the records. The results go
 * through stageLogic and AdParam's conversion methods. GetMenstrualCycle and GetCycleError replace
 * the valneVikInfoLogic field with a new instance on every call.
 */
using System;
using System.Web;

namespace BBTCore
{
	/// Ad設定用のGenerator
	public class AdParamGenerator
	{
		/// <summary>
		/// Not set at construction; GetMenstrualCycle and GetCycleError assign it from their DAO
		/// argument before reading the token.
		/// </summary>
		public ValneVikInfoLogic valneVikInfoLogic;
		
		public MenstruationCalculationLogic calculationLogic = new MenstruationCalculationLogic();
		public MenstruationLogic menstruationLogic = new MenstruationLogic();
		public StageLogic stageLogic = new StageLogic();
		public ExpectedMasterLogic expectedMasterLogic = new ExpectedMasterLogic();

		/// <summary>
		/// 生理期の状態を取得する
		/// </summary>
		/// <returns></returns>
		public AdParam.MenstrualCycle GetMenstrualCycle(IValneVikInfoDao valneVikInfoDao)
		{
			var menstruationList = menstruationLogic.Get();
            var recentMenstruation = menstruationLogic.GetRecentDate(menstruationList);

            var averageCycle = 0;
			
			// Rebuilt on every call, so the token check always uses the DAO passed to this call.
			valneVikInfoLogic = new ValneVikInfoLogic(valneVikInfoDao);

			// 生理予定日情報を元に算出
			if (valneVikInfoLogic.GetClientToken() != null)
			{
				var expected = expectedMasterLogic.Get();
				averageCycle = expected == null ? 0 : expected.AveragePeriod;
			}
			// アプリの情報を元に算出
			else
			{
				averageCycle = calculationLogic.CalculateAverageCycle(menstruationList);
			}
			
			StageLogic.StageType menstrualCycle = stageLogic.GetCurrentMenstruationStage(recentMenstruation, averageCycle);
			
			return new AdParam().ToMenstrualCycle(menstrualCycle);
		}

		/// <summary>
		/// 生理周期のエラー状態を取得する
		/// </summary>
		/// <returns></returns>
		public AdParam.CycleError GetCycleError(IValneVikInfoDao valneVikInfoDao)
		{
			var menstruationList = menstruationLogic.Get();

			// Checked before any cycle calculation, so too few records always gives
			// non_input_menstruation, whatever the cycle would be.
			if (menstruationList.Count < Const.MenstruationMinListCount)
			{
				return AdParam.CycleError.non_input_menstruation;
			}

            var nextMenstruation = DateUtils.NullDate;
            var averageCycle = 0;
			var recentMenstruation = menstruationLogic.GetRecentDate(menstruationList);

			valneVikInfoLogic = new ValneVikInfoLogic(valneVikInfoDao);
			// 生理予定日情報を元に算出
			if (valneVikInfoLogic.GetClientToken() != null)
			{  
				var expected = expectedMasterLogic.Get();
				averageCycle = expected == null ? 0 : expected.AveragePeriod;
				nextMenstruation = expected == null ? DateUtils.NullDate : expected.Menstruation;
			}
			// アプリの情報を元に算出
			else
			{
				averageCycle = calculationLogic.CalculateAverageCycle(menstruationList);
				nextMenstruation = calculationLogic.CalculateMenstruationPeriod(recentMenstruation, averageCycle);
			}

			// 周期がエラーか
			if (averageCycle < Const.MenstruationMinCycle || averageCycle > Const.MenstruationMaxCycle)
			{
				return AdParam.CycleError.cycle_error;
			}
			// 予定日が今日以前か
			else if (nextMenstruation != DateUtils.NullDate &&
				nextMenstruation <= DateTime.Today
				)
			{
				return AdParam.CycleError.choka;
			}
			return AdParam.CycleError.cycle_normal;
		}

		public string GetUsePeriod(DateTime firstOpenTime)
		{
			// Only the date parts are compared, so the time of first launch does not matter:
			// opened at 23:00 exactly 60 days ago gives 60 days and Over60Days, and 59 days gives
			// Under60Days.
			if ((DateTime.Today - firstOpenTime.Date).Days >= 60)
			{
				return AdParam.UsePeriod.Over60Days.ToString();
			}
			return AdParam.UsePeriod.Under60Days.ToString();
		}
		
		public AdParam.MenstruationParams GetMenstrualParams(IValneVikInfoDao dao)
		{
			var menstruationList = menstruationLogic.Get();
			var recentMenstruation = menstruationLogic.GetRecentDate(menstruationList);
			var menstruationStart = DateUtils.NullDate;
			var ovulationDay = DateUtils.NullDate;
			var averageCycle = 0;
			
			// Unlike the other two methods, this asks the DAO directly, and an empty token counts
			// the same as a missing one.
			if (!string.IsNullOrEmpty(dao.GetClientToken()))
			{
				var expected = expectedMasterLogic.Get();
				averageCycle = expected == null ? 0 : expected.AveragePeriod;
				menstruationStart = expected == null ? DateUtils.NullDate : expected.Menstruation;
				ovulationDay = expected == null ? DateUtils.NullDate : expected.Ovulation;
			}
			else
			{
				averageCycle = calculationLogic.CalculateAverageCycle(menstruationList);
				menstruationStart = calculationLogic.CalculateMenstruationPeriod(recentMenstruation,averageCycle);
				ovulationDay = calculationLogic.CalculateOvulationDay(recentMenstruation,menstruationStart,averageCycle);
			}
			// The stage uses the recent record and average cycle from either branch, while the
			// stage ID and countdown also use the forecast dates.
			var currentStage = stageLogic.GetCurrentMenstruationStage(recentMenstruation, averageCycle);
			var stageId = new AdParam().ToStage(currentStage, menstruationStart);
			var countDownId = new AdParam().ToForecastCountDown(menstruationStart, ovulationDay);
			
			return new AdParam.MenstruationParams
			{
				Stage = stageId,
				ForecastCountDown = countDownId
			};
		}
	}
}
