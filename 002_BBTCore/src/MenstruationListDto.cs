/*
 * Holds one menstruation period's start and end dates plus an interval, and tracks whether the
 * entry has been edited. Constructors start the entry at NoChange, and the date setters switch it
 * to Update. Equality compares only the two dates.
 */
using System;

namespace BBTCore
{
	/// <summary>生理の開始、終了の日付を扱う</summary>
	public class MenstruationListDto : ICloneable
	{
		/// <summary>
		/// 状態
		/// </summary>
		public enum State
		{
			NoChange,		// 変更なし
			Add,			// 追加した
			Update,			// 更新した
			Delete,			// 削除した
		}

		private DateTime startDate;
		private DateTime endDate;

		/// <summary>
		/// The backing fields are written directly, so the state stays NoChange rather than Update.
		/// </summary>
		public MenstruationListDto(DateTime startDay, DateTime endDay, int menstruationInterval)
		{
			startDate = startDay;
			endDate = endDay;
			this.MenstruationInterval = menstruationInterval;

			CurrentState = State.NoChange;
		}
		/// <summary>
		/// EndDate stays at DateTime.MinValue until it is assigned.
		/// </summary>
		public MenstruationListDto(DateTime startDay, int menstruationInterval)
		{
			startDate = startDay;
			this.MenstruationInterval = menstruationInterval;

			CurrentState = State.NoChange;
		}
		#region Get Set
		/// <summary>
		/// 開始日
		/// </summary>
		public DateTime StartDate
		{
			get => this.startDate;
			set
			{
				startDate = value;
				// Any assignment sets Update, even with the same value, and it overwrites an
				// earlier Add or Delete state.
				CurrentState = State.Update;
			}
		}
		/// <summary>
		/// 終了日
		/// </summary>
		public DateTime EndDate
		{
			get => this.endDate;
			set
			{
				endDate = value;
				CurrentState = State.Update;
			}
		}

		/// <summary>生理の間隔</summary>
		public int MenstruationInterval { get; set; }

		/// <summary>
		/// データの現在の状態
		/// </summary>
		public State CurrentState { get; set; }

		#endregion

		/// <summary>
		/// ==演算子"を比較する
		/// </summary>
		/// <param name="oldInfo"></param>
		/// <param name="newInfo"></param>
		/// <returns></returns>
		public static bool operator ==(MenstruationListDto oldInfo, MenstruationListDto newInfo)
		{
			// Two nulls are equal, and one null is unequal.
			if ((object)newInfo == null)
			{
				return ((object)oldInfo == null);
			}
			if ((object)oldInfo == null)
			{
				return false;
			}
			// MenstruationInterval and CurrentState are ignored, so an updated entry with
			// unchanged dates still compares equal.
			return (oldInfo.StartDate == newInfo.StartDate &&
					oldInfo.EndDate == newInfo.EndDate
					);
		}
		/// <summary>
		/// !=演算子"を比較する
		/// </summary>
		/// <param name="oldInfo"></param>
		/// <param name="newInfo"></param>
		/// <returns></returns>
		public static bool operator !=(MenstruationListDto oldInfo, MenstruationListDto newInfo)
		{
			return !(oldInfo == newInfo);
		}

		/// <summary>
		/// オブジェクトをコピーする
		/// </summary>
		/// <returns></returns>
		public object Clone()
		{
			// The shallow copy keeps the source's CurrentState.
			return this.MemberwiseClone();
		}
	}
}
