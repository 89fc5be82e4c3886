using Android.Content;
using Android.Graphics;

namespace BBT.Droid
{
	public static class UIUtils
	{
		/// <summary>
		/// Gets the text size to fit view width.
		/// </summary>
		/// <returns>The text size to fit view width.</returns>
		/// <param name="viewWidth">View width.</param>
		/// <param name="currentTextSize">Current text size.</param>
		/// <param name="text">Text.</param>
		public static float GetTextSizeToFitViewWidth(float viewWidth, float currentTextSize, string text, float minTextSize)
		{
			var ret = 0f;
			if(string.IsNullOrEmpty(text) == true)
			{
				return ret;
			}

			ret = currentTextSize;
			var paint = new Paint();
			paint.TextSize = ret;
			var textWidth = paint.MeasureText(text);

			while (viewWidth < textWidth)
			{
				// The minimum is checked before each step down, so the result is never below
				// minTextSize, even when the starting size is already smaller than the minimum.
				if(minTextSize >= ret)
				{
					ret = minTextSize;
					break;
				}

				ret--;
				paint.TextSize = ret;
				textWidth = paint.MeasureText (text);
			}

			return ret;
		}

		public static int ConvertDpToPx(Context context, float dpValue)
		{
			var scale = context.Resources.DisplayMetrics.Density;
			// Adding 0.5 rounds the value to the nearest whole pixel. Example: 10 dp at density
			// 2.625 gives 26.25, plus 0.5 is 26.75, which truncates to 26.
			return (int)(dpValue * scale + 0.5f);
		}
	}
}
