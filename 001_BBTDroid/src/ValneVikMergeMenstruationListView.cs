/*
 * Builds the vertical list of period merge rows from DTOs and tracks which side of each row is
 * selected. InitializeList inflates one cell per DTO and wires both of its buttons to
 * OnButtonClick. The selection lives in the DTOs' IsSelected flags, which GetSelectedMenstruation
 * reads back across all cells. A tap toggles first and raises the event after, so handlers see the
 * new state and can cancel it to bring back the old one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using BBTCore;

namespace BBT.Droid
{
    /// <summary>
    /// The period merge list, one ValneVikMergeMenstruationCellView per row. A tap selects or
    /// deselects that side of the row and then raises AppButtonClick or LinkButtonClick with the
    /// cell as sender; a handler that sets Cancel undoes the tap.
    /// </summary>
    public class ValneVikMergeMenstruationListView : LinearLayout
    {
        public event EventHandler<CancelEventArgs> AppButtonClick;
        public event EventHandler<CancelEventArgs> LinkButtonClick;

        /// <summary>
        /// Kept in the order the rows were added, so selections come back in list order.
        /// </summary>
        private readonly List<ValneVikMergeMenstruationCellView> cells = new List<ValneVikMergeMenstruationCellView>();

        public ValneVikMergeMenstruationListView(Context context) : base(context)
        {
            // Both constructors set vertical orientation, so rows stack whether the view is built
            // in code or from layout XML.
            Orientation = Orientation.Vertical;
        }

        public ValneVikMergeMenstruationListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Orientation = Orientation.Vertical;
        }

        /// <summary>
        /// Appends without clearing, so a second call adds its rows after the existing ones.
        /// </summary>
        public void InitializeList(List<ValneVikMergeMenstruationCellViewDto> dtoList)
        {
            foreach (var dto in dtoList)
            {
                var view = LayoutInflater.From(Context).Inflate(Resource.Layout.valnevik_merge_menstruation_cell, this, false);
                var cell = new ValneVikMergeMenstruationCellView(view, dto);
                // Each lambda captures the cell of its own iteration, because foreach declares a
                // new variable each time round.
                cell.AppButton.Click += (sender, e) => OnButtonClick(cell, true);
                cell.LinkButton.Click += (sender, e) => OnButtonClick(cell, false);
                cells.Add(cell);
                AddView(view);
            }
        }

        public int GetNumberOfSelectedMenstruation()
        {
            return GetSelectedMenstruation().Count;
        }

        public List<ValneVikMergeMenstruationButtonDto> GetSelectedMenstruation()
        {
            var selected = new List<ValneVikMergeMenstruationButtonDto>();
            // Each selected side counts, app side before the linked-service side, so three rows
            // with one side picked in two of them give a count of 2.
            foreach (var cell in cells)
            {
                if (cell.Dto.AppButtonDto.IsSelected)
                {
                    selected.Add(cell.Dto.AppButtonDto);
                }
                if (cell.Dto.ValneVikButtonDto.IsSelected)
                {
                    selected.Add(cell.Dto.ValneVikButtonDto);
                }
            }
            return selected;
        }

        private void OnButtonClick(ValneVikMergeMenstruationCellView cell, bool isApp)
        {
            // Both flags are saved before Toggle because selecting one side clears the other, and
            // a cancel must restore both. For example, with the app side selected and the link
            // side tapped, Toggle leaves app false and link true; a cancel puts back app true and
            // link false.
            bool appSelected = cell.Dto.AppButtonDto.IsSelected;
            bool linkSelected = cell.Dto.ValneVikButtonDto.IsSelected;
            cell.Toggle(isApp);

            var args = new CancelEventArgs();
            (isApp ? AppButtonClick : LinkButtonClick)?.Invoke(cell, args);
            if (args.Cancel)
            {
                cell.Dto.AppButtonDto.IsSelected = appSelected;
                cell.Dto.ValneVikButtonDto.IsSelected = linkSelected;
                cell.Refresh();
            }
        }
    }
}
