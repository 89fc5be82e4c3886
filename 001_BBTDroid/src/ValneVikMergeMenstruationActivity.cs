/*
 * Lets the user pick which menstruation records to carry into the merge. The choice is either all
 * records from one source, or a hand-picked set from a list view that shows both sources side by
 * side. OnCreate fills the list newest-first, and the three buttons and the list's per-cell
 * buttons run count checks against 12, showing managed dialogs built in OnCreateDialog. Every path
 * that goes ahead stores a list of MenstruationMaster in
 * MergeFlowDataManager.Instance.Data.SelectedMenstruationData and then calls
 * StartMergeConfirmActivity. That call either finishes this screen, when the flow came from the
 * last confirm screen, or opens the confirm screen for the Menstruation type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using BBTCore;

namespace BBT.Droid
{
	//変更履歴
	//2023.07 iPhoneから移行

	/// <summary>
	/// 生理日データマージ画面
	/// </summary>
	[Activity(
		Label = "@string/valnevik_mergeflow_data_select_confirm_title",
		ScreenOrientation = ScreenOrientation.Portrait,
		ConfigurationChanges = ConfigChanges.Keyboard | ConfigChanges.KeyboardHidden,
		Theme = "@style/CustomActivityTheme"
	)]
	public class ValneVikMergeMenstruationActivity : BaseActivity
	{
		/// <summary>
		/// Ids passed to ShowDialog and matched again in OnCreateDialog, so each must stay
		/// distinct.
		/// </summary>
		private const int TwelveDataSelectedDialogId = 1000;
		private const int SelectDataOverTwelveDialogId = 1001;
		private const int SelectedDataIsNotExistDialogId = 1002;
		private const int NumberOfSelectedDataIsBelowTwelveDialogId = 1003;
		private const int NumberOfLocalMensDataIsBelowTwelveDialogId = 1004;
		private const int SelectedDataDiscardConfirmDialogId = 1005;
		ValneVikMergeMenstruationListView listView;
		ValneVikFacade valneVikFacade;
		/// <summary>
		/// Set only in CommonButtonEvent, when the flow came from the last confirm screen, and
		/// never cleared; FinishActivity reads it to decide whether leaving needs the discard
		/// confirmation.
		/// </summary>
		bool refreshSelectedMenstruation;
		
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			SetContentView(Resource.Layout.ValneVikMergeMenstruationActivityLayout);

			ActionBar.SetDisplayHomeAsUpEnabled(false);
			ActionBar.SetDisplayShowHomeEnabled(true);
			ActionBar.SetDisplayUseLogoEnabled(true);
			ActionBar.SetHomeButtonEnabled(true);
			ActionBar.SetLogo(Resource.Drawable.SettingBreadcrumbs02);

			// Shared by the button handlers and the dialogs to read local and master menstruation
			// data.
			this.valneVikFacade = new ValneVikFacade(new ValneVikInfoDao(ApplicationContext));

			( FindViewById<Button>(Resource.Id.valnevik_mens_app_button) ).Click += SelectAppDataButtonClicked;
			( FindViewById<Button>(Resource.Id.valnevik_mens_link_button) ).Click += SelectLinkDataButtonClicked;
			( FindViewById<Button>(Resource.Id.valnevik_mens_save_button) ).Click += SelectMergeDataButtonClicked;

			listView = FindViewById<ValneVikMergeMenstruationListView>(Resource.Id.valnevik_menstruation_merge_list);
			listView.AppButtonClick += AppButtonClick;
			listView.LinkButtonClick += LinkButtonClick;
			List<ValneVikMergeMenstruationCellViewDto> dtoList = this.valneVikFacade.GetMenstruationMergeDto();
			
			// Compares b before a so the latest date comes first; for example, cells whose latest
			// dates fall on day 20 and day 3 of a month end up with day 20 above day 3.
			dtoList.Sort((a,b) => DateTime.Compare(b.LatestDateInProperty(),a.LatestDateInProperty()));
			listView.InitializeList(dtoList);
		}
		
		/// <summary>
		/// 2017.10.13 iPhoneと同様に、OnResume()にトラッキングのメソッドを配置する
		/// </summary>
		protected override void OnResume()
		{
			// The inherited trackingActivityAuto flag is cleared before base.OnResume runs, and
			// the reported name is built from the Menstruation type's string form.
			trackingActivityAuto = false;
			TrackingActivity($"チュートリアル_利用データ確認_Link有アプリ有_{ValneVikMergeDataType.Menstruation.ConvertMergeDataTypeToString()}選択");

			base.OnResume();
		}
		
		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			if (item.ItemId == Android.Resource.Id.Home)
			{
				FinishActivity();
			}
			// Returns true for every item, so only Home has an effect and any other item is still
			// treated as handled.
			return true;
		}

		public override void OnBackPressed()
		{
			// Back goes through the same discard check as the Home button.
			FinishActivity();
		}

		private void FinishActivity()
		{
			// The discard prompt appears only when all three hold: the flow came from the last
			// confirm screen, a cell button was tapped on this screen, and at least one record is
			// still selected; otherwise the screen closes without asking.
			if (MergeFlowDataManager.Instance.Data.IsMegeFlowFromLastConfirm
				&& refreshSelectedMenstruation
				&& GetSelectedList().Count != 0)
			{
				ShowDialog(SelectedDataDiscardConfirmDialogId);
			}
			else
			{
				Finish();
			}
		}

		void SelectAppDataButtonClicked (object sender, EventArgs args)
		{
			// Reads all local menstruation records; the cast expects every item the facade returns
			// to be a Menstruation.
			List<Menstruation> localList = valneVikFacade.GetLocalDataBy(ValneVikMergeDataType.Menstruation).Cast<Menstruation>().ToList<Menstruation>();
			// Fewer than 12 records only warns: that dialog's OK still runs
			// DoProcessForSelectAppDataClicked, while Cancel stays on this screen. With 12 or more
			// it goes ahead at once.
			if (localList.Count < 12)
			{
				ShowDialog(NumberOfLocalMensDataIsBelowTwelveDialogId);
			}
			else
			{
				DoProcessForSelectAppDataClicked(localList);
			}
		}
		
		void SelectLinkDataButtonClicked (object sender, EventArgs args)
		{
			// Takes every master record without any count check and replaces the stored selection
			// with it.
			List<LocalMasterBase> linkList = valneVikFacade.GetLocalMasterDataBy(ValneVikMergeDataType.Menstruation);
			MergeFlowDataManager.Instance.Data.SelectedMenstruationData = linkList.Cast<MenstruationMaster>().ToList<MenstruationMaster>();
			StartMergeConfirmActivity();
		}
		
		void SelectMergeDataButtonClicked (object sender, EventArgs args)
		{
			int numberOfSelectedMenstruation = listView.GetNumberOfSelectedMenstruation();
			// Zero selected always stops here with a dialog that only dismisses.
			if (numberOfSelectedMenstruation == 0)
			{
				ShowDialog(SelectedDataIsNotExistDialogId);
			}
			else if ( (numberOfSelectedMenstruation < 12)
				  && (valneVikFacade.GetLocalMasterDataBy(ValneVikMergeDataType.Menstruation).Cast<MenstruationMaster>().ToList<MenstruationMaster>().Count >= 12) )
			{
				// Reached when fewer than 12 are selected while the master data holds 12 or more;
				// this dialog only dismisses, so the user must select more. When the master data
				// has fewer than 12, say 8, a selection of 5 passes on to the else branch.
				ShowDialog(NumberOfSelectedDataIsBelowTwelveDialogId);
			}
			else
			{
				// The selection is rebuilt from the list view at this moment, so it reflects every
				// tap made so far.
				MergeFlowDataManager.Instance.Data.SelectedMenstruationData = GetSelectedList();
				StartMergeConfirmActivity();
			}
		}

		void DoProcessForSelectAppDataClicked(List<Menstruation> localList)
		{
			// Sorts the caller's list in place, newest StartDay first, so the stored selection
			// keeps that order.
			localList.Sort((a, b) => DateTime.Compare(b.StartDay, a.StartDay));

			// Only Start is copied and End keeps its default in each MenstruationMaster, whereas
			// GetSelectedList copies both dates.
			List<MenstruationMaster> localDataList = localList.ConvertAll<MenstruationMaster>(localEntity =>
				new MenstruationMaster { Start = localEntity.StartDay }
			);

			MergeFlowDataManager.Instance.Data.SelectedMenstruationData = localDataList;
			StartMergeConfirmActivity();
		}
		
		void StartMergeConfirmActivity()
		{
			// In the last-confirm flow, closing this screen is the whole step, because every
			// caller has already stored the selection in MergeFlowDataManager.
			if(MergeFlowDataManager.Instance.GetIsMegeFlowFromLastConfirm())
			{
				this.Finish();
			}
			else
			{
				Intent intent = ValneVikMergeDataConfirmActivity.MakeIntent(this, ValneVikMergeDataType.Menstruation);
				this.StartActivity(intent);
			}
		}

		void AppButtonClick(object sender, System.ComponentModel.CancelEventArgs args)
		{
			// The sender is cast to the cell view, and the IsSelected flag of that cell's app
			// button dto is what gets checked.
			ValneVikMergeMenstruationCellView cellView = (ValneVikMergeMenstruationCellView)sender;
			bool isSelectedButton = cellView.Dto.AppButtonDto.IsSelected;
			CommonButtonEvent(isSelectedButton, args);
		}

		void LinkButtonClick(object sender, System.ComponentModel.CancelEventArgs args)
		{
			ValneVikMergeMenstruationCellView cellView = (ValneVikMergeMenstruationCellView)sender;
			// Same as AppButtonClick, but reads the cell's ValneVik button dto instead.
			bool isSelectedButton = cellView.Dto.ValneVikButtonDto.IsSelected;
			CommonButtonEvent(isSelectedButton, args);
		}

		void CommonButtonEvent(bool buttonIsSelected, System.ComponentModel.CancelEventArgs args)
		{
			// Any tap in the last-confirm flow marks the selection as changed, even one that is
			// cancelled below.
			if (MergeFlowDataManager.Instance.Data.IsMegeFlowFromLastConfirm)
			{
				refreshSelectedMenstruation = true;
			}
			// Checks run only when the button reads as selected, so deselecting never shows a
			// dialog.
			int numberOfSelectedMenstruation = listView.GetNumberOfSelectedMenstruation();

			if (buttonIsSelected)
			{
				// Exactly 12 shows a dialog whose OK stores the selection and moves on. Above 12,
				// say 13, the dialog only dismisses, and args.Cancel tells the list view to reject
				// the tap.
				if (numberOfSelectedMenstruation == 12)
				{
					ShowDialog(TwelveDataSelectedDialogId);
				}
				else if (numberOfSelectedMenstruation > 12)
				{
					ShowDialog(SelectDataOverTwelveDialogId);
					args.Cancel = true;
				}
			}
		}

		/// <summary>
		/// 選択された生理日リストを取得する
		/// </summary>
		/// <returns>The list.</returns>
		List<MenstruationMaster> GetSelectedList()
		{
			// Each selected button dto becomes a new MenstruationMaster with its StartDate and
			// EndtDate; with no selection the result is an empty list, not null.
			List<ValneVikMergeMenstruationButtonDto> mensutruationButtonList = listView.GetSelectedMenstruation();
			List<MenstruationMaster> linkEntityList = new List<MenstruationMaster>();

			mensutruationButtonList.ForEach(dto => {
				MenstruationMaster linkEntity = new MenstruationMaster
				{
					Start = dto.StartDate,
					End = dto.EndtDate
				};
				linkEntityList.Add(linkEntity);
			});
			return linkEntityList;
		}

		/// <summary>
		/// Uses the Activity managed-dialog API: the dialog for each id is created on the first
		/// ShowDialog and reused after DismissDialog. Handlers must therefore read state when
		/// clicked rather than when built, as the GetSelectedList call below does.
		/// </summary>
		protected override Dialog OnCreateDialog(int id, Bundle args)
		{
			Dialog dialog;
			switch (id)
			{
				case TwelveDataSelectedDialogId:
					{
						CustomDialog customDialog = new CustomDialog(this)
						{
							Text = GetString(Resource.String.valnevik_mergeflow_data_select_twelve_data_select_message),
							PositiveText = GetString(Resource.String.valnevik_mergeflow_common_confirm_dialog_ok)
						};
						customDialog.ClickPositive += (object s, EventArgs e) =>
						{
							DismissDialog(id);
							// Stores the selection as it stands at click time, then continues as
							// SelectMergeDataButtonClicked would.
							MergeFlowDataManager.Instance.Data.SelectedMenstruationData = GetSelectedList();

							StartMergeConfirmActivity();
						};
						customDialog.NegativeText = GetString(Resource.String.valnevik_mergeflow_common_confirm_dialog_cancel);
						customDialog.ClickNegative += (object s, EventArgs e) =>
						{
							DismissDialog(id);
						};
						dialog = customDialog;
					}
					break;

				case SelectDataOverTwelveDialogId:
					{
						CustomDialog customDialog = new CustomDialog(this)
						{
							Text = GetString(Resource.String.valnevik_mergeflow_data_select_data_over_twelve_message),
							PositiveText = GetString(Resource.String.valnevik_mergeflow_common_confirm_dialog_ok)
						};
						customDialog.ClickPositive += (object s, EventArgs e) =>
						{
							DismissDialog(id);
						};
						dialog = customDialog;
					}
					break;

				case SelectedDataIsNotExistDialogId:
					{
						CustomDialog customDialog = new CustomDialog(this)
						{
							Text = GetString(Resource.String.valnevik_mergeflow_common_data_is_not_be_selected_dialog_message),
							PositiveText = GetString(Resource.String.valnevik_mergeflow_common_confirm_dialog_ok)
						};
						customDialog.ClickPositive += (object s, EventArgs e) =>
						{
							DismissDialog(id);
						};
						dialog = customDialog;
					}
					break;

				case NumberOfSelectedDataIsBelowTwelveDialogId:
					{
						CustomDialog customDialog = new CustomDialog(this)
						{
							Text = GetString(Resource.String.valnevik_mergeflow_data_select_data_is_below_twelve_message),
							PositiveText = GetString(Resource.String.valnevik_mergeflow_common_confirm_dialog_ok)
						};
						customDialog.ClickPositive += (object s, EventArgs e) =>
						{
							DismissDialog(id);
						};
						dialog = customDialog;
					}
					break;

				case NumberOfLocalMensDataIsBelowTwelveDialogId:
					{
						CustomDialog customDialog = new CustomDialog(this)
						{
							Text = GetString(Resource.String.valnevik_mergeflow_data_select_local_data_is_below_twelve_message),
							PositiveText = GetString(Resource.String.valnevik_mergeflow_common_confirm_dialog_ok)
						};
						customDialog.ClickPositive += (object s, EventArgs e) =>
						{
							// Re-reads local data at click time instead of reusing the list from
							// SelectAppDataButtonClicked, then goes ahead even though the count is
							// under 12.
							var localList = valneVikFacade.GetLocalDataBy(ValneVikMergeDataType.Menstruation)
														  .Cast<Menstruation>().ToList<Menstruation>();

							DoProcessForSelectAppDataClicked(localList);
							DismissDialog(id);
						};
						customDialog.NegativeText = GetString(Resource.String.valnevik_mergeflow_common_confirm_dialog_cancel);
						customDialog.ClickNegative += (object s, EventArgs e) =>
						{
							DismissDialog(id);
						};
						dialog = customDialog;
					}
					break;
				case SelectedDataDiscardConfirmDialogId:
					{
						CustomDialog customDialog = new CustomDialog(this)
						{
							Text = GetString(Resource.String.valnevik_mergeflow_common_data_selected_discard_confirm_message),
							PositiveText = GetString(Resource.String.valnevik_mergeflow_common_data_selected_discard_confirm_ok)
						};
						customDialog.ClickPositive += (object s, EventArgs e) =>
						{
							DismissDialog(id);
							// Confirming discards by closing without storing the current
							// selection.
							Finish();
						};
						customDialog.NegativeText = GetString(Resource.String.valnevik_mergeflow_common_data_selected_discard_confirm_cancel);
						customDialog.ClickNegative += (object s, EventArgs e) =>
						{
							DismissDialog(id);
						};
						dialog = customDialog;
					}
					break;
				default:
					// Ids not handled here fall through to the base class.
					dialog = base.OnCreateDialog(id, args);
					break;
			}

			return dialog;
		}
		
	}
}
