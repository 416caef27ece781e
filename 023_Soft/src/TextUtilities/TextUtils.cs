/*
 * Text helpers for showing durations, shortening strings by character count or by rendered pixel
 * width with a trailing ellipsis, and scoring how alike two strings are by edit distance.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TextUtilities
{
	internal class TextUtils
	{
		public static string FormatDuration(int seconds)
		{
			// hh is the hours component, not the total hours, so 90000 seconds, one day and one
			// hour, prints 01:00:00.
			TimeSpan timeSpan = TimeSpan.FromSeconds((double)seconds);
			return timeSpan.ToString("hh\\:mm\\:ss");
		}

		public static string TruncateText(string text, int maxLength)
		{
			if (text.Length <= maxLength)
			{
				return text;
			}
			// The shortened result is maxLength plus three characters long.
			return text.Substring(0, maxLength) + "...";
		}

		/// <summary>
		/// Drops one character at a time and remeasures until the text plus "..." fits. It stops at
		/// one character plus the ellipsis even if that is still too wide. Text of three or fewer
		/// characters is returned unchanged.
		/// </summary>
		public static string TruncateTextToWidth(string text, int maxWidth, Font font)
		{
			if (text.Length <= 3)
			{
				return text;
			}
			if (TextRenderer.MeasureText(text, font).Width > maxWidth)
			{
				int num = text.Length;
				string truncated = text;
				do
				{
					if (num <= 1)
					{
						break;
					}
					truncated = text.Substring(0, --num) + "...";
				}
				while (TextRenderer.MeasureText(truncated, font).Width > maxWidth);
				return truncated;
			}
			return text;
		}

		/// <summary>
		/// Returns 1 minus the edit distance divided by the longer length. For example, "kitten"
		/// and "sitting" have distance 3, giving 1 - 3/7 ≈ 0.571. Two empty strings give 1.
		/// </summary>
		public static float GetSimilarity(string first, string second)
		{
			int firstLength = first.Length;
			int secondLength = second.Length;
			int[,] distances = new int[firstLength + 1, secondLength + 1];
			int cost = 0;
			// distances[i, j] holds the edit distance between the first i characters of first and
			// the first j characters of second.
			for (int i = 0; i <= firstLength; i++)
			{
				distances[i, 0] = i;
			}
			for (int j = 0; j <= secondLength; j++)
			{
				distances[0, j] = j;
			}
			cost = 0;
			for (int k = 1; k <= firstLength; k++)
			{
				for (int l = 1; l <= secondLength; l++)
				{
					cost = ((first[k - 1] != second[l - 1]) ? 1 : 0);
					distances[k, l] = Min3(distances[k - 1, l - 1] + cost, distances[k, l - 1] + 1, distances[k - 1, l] + 1);
				}
			}
			if (firstLength == 0 && secondLength == 0)
			{
				return 1f;
			}
			return 1f - (float)distances[firstLength, secondLength] / (float)Math.Max(firstLength, secondLength);
		}

		private static int Min3(int first, int second, int third)
		{
			int num = (first < second) ? first : second;
			int num2 = (num < third) ? num : third;
			return num2;
		}
	}
}
