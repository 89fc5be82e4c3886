/*
 * Holds one patient's fertility profile (treatment step, outpatient status and hospital, several
 * dates, wish for a child) together with one changed-flag per field. The flags are filled by the
 * equality operator: comparing old == new (or old != new) writes each field's difference onto the
 * right-hand operand, so callers must put the edited copy on the right. Clone produces a copy
 * whose flags can then be recomputed against the original.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel;

namespace BBTCore
{
	/// <summary>患者独自の妊活情報</summary>
	public class CustomProfileDto : ICloneable
	{
		/// <summary>妊活状況（タイミング法？）</summary>
		public PregnancyTreatmentStepCode PregnancyTreatmentStep { get; set; }

		/// <summary>通院中か</summary>
		public OutpatientStatusCode OutpatientStatus { get; set; }

		/// <summary>通院中の病院ID </summary>
		public int OutpatientHospitalId { get; set; }

		/// <summary> 通院中の病院名</summary>
		public string OutpatientHospitalName { get; set; }

		/// <summary>結婚した日 </summary>
		public DateTime MarriageDate { get; set; }

		/// <summary>子供が欲しい日 </summary>
		public DateTime DesiredPregnancyTime { get; set; }

		/// <summary>妊娠希望日</summary>
		public DateTime HopePregnancyStartDate { get; set; }

		/// <summary>ピル使用開始日 </summary>
		public DateTime PillStartTime { get; set; }

		/// <summary>子供が欲しい</summary>
		public ChildStatusCode Child { get; set; }

		/// <summary>
		/// These flags are set only by operator ==, on its right-hand operand. Assigning the
		/// matching property does not touch them.
		/// </summary>
		public bool PregnancyTreatmentStepIsChanged { get; set; }
		public bool OutpatientStatusIsChanged { get; set; }
		public bool OutpatientHospitalIdIsChanged { get; set; }
		public bool OutpatientHospitalNameIsChanged { get; set; }
		public bool MarriageDateIsChanged { get; set; }
		public bool DesiredPregnancyTimeIsChanged { get; set; }
		public bool HopePregnancyStartDateIsChanged { get; set; }
		public bool PillStartTimeIsChanged { get; set; }
		public bool ChildIsChanged { get; set; }

#region Construction
		/// <summary>
		/// Fields keep their defaults: DateTime.MinValue for dates, 0 for the id, and 0 for the
		/// enums. For PregnancyTreatmentStep, 0 means None, not NotSpecified (-1).
		/// </summary>
		public CustomProfileDto()
		{
		}
#endregion
		/// <summary>
		/// ==演算子"を比較する
		/// </summary>
		/// <param name="oldInfo"></param>
		/// <param name="newInfo"></param>
		/// <returns></returns>
		public static bool operator ==(CustomProfileDto oldInfo, CustomProfileDto newInfo)
		{
			// Casting to object makes these null tests use reference comparison instead of calling
			// this operator again.
			var l = ((object)oldInfo == null);
			var r = ((object)newInfo == null);
			// Two nulls count as equal. A single null counts as unequal, and in both cases no
			// flags are written.
			if (l && r) return true;
			if (l) return false;
			if (r) return false;

			// The flags land on newInfo, so operand order matters. For example, if only
			// MarriageDate differs, a == b sets b.MarriageDateIsChanged to true and leaves a's
			// flags untouched.
			newInfo.PregnancyTreatmentStepIsChanged = oldInfo.PregnancyTreatmentStep != newInfo.PregnancyTreatmentStep;
			newInfo.DesiredPregnancyTimeIsChanged = oldInfo.DesiredPregnancyTime != newInfo.DesiredPregnancyTime;
			newInfo.HopePregnancyStartDateIsChanged = oldInfo.HopePregnancyStartDate != newInfo.HopePregnancyStartDate;
			newInfo.OutpatientHospitalIdIsChanged = oldInfo.OutpatientHospitalId != newInfo.OutpatientHospitalId;
			// String != compares by value, so null versus an empty string counts as a change.
			newInfo.OutpatientHospitalNameIsChanged = oldInfo.OutpatientHospitalName != newInfo.OutpatientHospitalName;
			newInfo.OutpatientStatusIsChanged = oldInfo.OutpatientStatus != newInfo.OutpatientStatus;
			newInfo.PillStartTimeIsChanged = oldInfo.PillStartTime != newInfo.PillStartTime;
			newInfo.MarriageDateIsChanged = oldInfo.MarriageDate != newInfo.MarriageDate;
			newInfo.ChildIsChanged = oldInfo.Child != newInfo.Child;

			// Every field difference is ORed into retValue, and the result is its negation. With
			// only MarriageDate differing, retValue becomes true and == returns false.
			var retValue = false;
			retValue |= oldInfo.PregnancyTreatmentStep != newInfo.PregnancyTreatmentStep;
			retValue |= oldInfo.OutpatientStatus != newInfo.OutpatientStatus;
			retValue |= oldInfo.OutpatientHospitalId != newInfo.OutpatientHospitalId;
			retValue |= oldInfo.OutpatientHospitalName != newInfo.OutpatientHospitalName;
			retValue |= oldInfo.MarriageDate != newInfo.MarriageDate;
			retValue |= oldInfo.DesiredPregnancyTime != newInfo.DesiredPregnancyTime;
			retValue |= oldInfo.HopePregnancyStartDate != newInfo.HopePregnancyStartDate;
			retValue |= oldInfo.PillStartTime != newInfo.PillStartTime;
			retValue |= oldInfo.Child != newInfo.Child;
			return !retValue;
		}
		/// <summary>
		/// !=演算子"を比較する
		/// </summary>
		/// <param name="oldInfo"></param>
		/// <param name="newInfo"></param>
		/// <returns></returns>
		public static bool operator !=(CustomProfileDto oldInfo, CustomProfileDto newInfo)
		{
			// Because this delegates to ==, it updates newInfo's flags in the same way.
			return !(oldInfo == newInfo);
		}
		public object Clone()
		{
			// The copy is shallow and also carries the current IsChanged flags.
			return this.MemberwiseClone();
		}

		/// <summary>子が欲しい状態を表す</summary>
		public enum ChildStatusCode
		{
			/// <summary>未設定</summary>
			Default = 0,
			/// <summary>子供は欲しくない</summary>
			No = 1,
			/// <summary>子供が欲しい</summary>
			Yes = 2,
		}
		/// <summary>妊活状況</summary>
		public enum PregnancyTreatmentStepCode
		{
			/// <summary>
			/// The Description texts hold the display labels. NotSpecified is -1, so the default
			/// value 0 maps to None.
			/// </summary>
			[Description("未設定")]
			NotSpecified = -1,//	未設定
			[Description("特に何もしていない")]
			None = 0,//	特に何もしていない
			[Description("普段の生活内で妊活")]
			Natural = 1,    //	普段の生活内で妊活

			[Description("不妊検査")]
			Inspection = 2,//	不妊検査

			[Description("タイミング法")]
			TimingTreatment = 3,	//	タイミング法

			[Description("人工授精")]
			ArtificialInsemination = 4,	//	人工授精

			[Description("体外受精")]
			InVitroFertilization = 5,	//	体外受精

			[Description("顕微授精")]
			MicroFertilization = 6,	//	顕微授精

			[Description("不妊治療をお休み中")]
			Suspended = 7	,//	不妊治療をお休み中
		}
		/// <summary>
		/// NO is 0, so a new instance starts as not attending a hospital.
		/// </summary>
		public enum OutpatientStatusCode
		{
			NO = 0,
			YES = 1,
		}
	}
}
