using Android.Views;
using BBTCore;

namespace BBT.Droid
{
    /// <summary>
    /// One row of the period merge list: the app's period and the linked service's period of the
    /// same month. At most one side of a row is selected; a side without a period is disabled.
    /// </summary>
    public class ValneVikMergeMenstruationCellView
    {
        public ValneVikMergeMenstruationCellViewDto Dto { get; private set; }

        internal CustomCompoundButton AppButton { get; private set; }
        internal CustomCompoundButton LinkButton { get; private set; }

        internal ValneVikMergeMenstruationCellView(View view, ValneVikMergeMenstruationCellViewDto dto)
        {
            Dto = dto;
            AppButton = view.FindViewById<CustomCompoundButton>(Resource.Id.valnevik_merge_cell_app_button);
            LinkButton = view.FindViewById<CustomCompoundButton>(Resource.Id.valnevik_merge_cell_link_button);
            SetUpButton(AppButton, dto.AppButtonDto);
            SetUpButton(LinkButton, dto.ValneVikButtonDto);
            Refresh();
        }

        private static void SetUpButton(CustomCompoundButton button, ValneVikMergeMenstruationButtonDto buttonDto)
        {
            bool hasPeriod = buttonDto.StartDate != DateUtils.NullDate;
            button.Text = hasPeriod ? buttonDto.ToMenstruationString() : "";
            button.Enabled = hasPeriod;
        }

        /// <summary>
        /// Flips one side; selecting it deselects the other side.
        /// </summary>
        internal void Toggle(bool isApp)
        {
            var tapped = isApp ? Dto.AppButtonDto : Dto.ValneVikButtonDto;
            var other = isApp ? Dto.ValneVikButtonDto : Dto.AppButtonDto;
            tapped.IsSelected = !tapped.IsSelected;
            if (tapped.IsSelected)
            {
                other.IsSelected = false;
            }
            Refresh();
        }

        internal void Refresh()
        {
            AppButton.Checked = Dto.AppButtonDto.IsSelected;
            LinkButton.Checked = Dto.ValneVikButtonDto.IsSelected;
        }
    }
}
