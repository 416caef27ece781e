/*
 * Static helpers for image files and colour conversion. IsPicture checks a file's first two bytes
 * against a fixed list. GetImage loads a picture fully into memory and returns a copy. The colour
 * methods convert between WPF brushes, WPF colours, System.Drawing colours and colour strings,
 * either by parsing text with the WPF ColorConverter or by copying the A, R, G and B channels one
 * by one.
 */
namespace TalvaFen {
    using System;
    using System.Windows.Media;
    using System.Windows;
    using System.Drawing;
    using System.IO;
	public class CommonMethods {
		/// <summary>
		/// 是否是图片
		/// </summary>
		/// <param name="filePath"></param>
		/// <returns></returns>
		public static bool IsPicture(string filePath) {
			// Any failure is caught below and reported as false, such as a missing or unreadable
			// file, or a file shorter than two bytes where ReadByte throws.
			try {
				System.IO.FileStream fs = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
				System.IO.BinaryReader r = new System.IO.BinaryReader(fs);
				string bx;
				byte buffer;
				byte[] b = new byte[2];
				buffer = r.ReadByte();
				b[0] = buffer;
				// Each byte becomes its decimal text and the two are joined with no separator, so
				// bytes 7 and 5 give "75"; only this joined string is compared below.
				bx = buffer.ToString();
				buffer = r.ReadByte();
				b[1] = buffer;
				bx += buffer.ToString();
				r.Close();
				fs.Close();
				// Only these four joined values count as a picture; every other value returns
				// false.
				if (bx == "255216" || bx == "13780" || bx == "7173" || bx == "6677") {
					return true;
				} else {
					return false;
				}
			} catch {
				return false;
			}
		}

		/// <summary>
		/// 根据图片路径加载一个副本Image实例
		/// </summary>
		public static System.Drawing.Image GetImage(string fileName) {
			// A null, empty or nonexistent path returns null instead of throwing.
			if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
				return null;

			FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
			BinaryReader br = new BinaryReader(fs);
			// The whole file is read into a byte array and decoded from a MemoryStream, so the
			// file stream can be closed right after; the int cast means the file length must fit
			// in an int.
			Byte[] imgBytesIn = br.ReadBytes((int)fs.Length);
			MemoryStream memStream = new MemoryStream(imgBytesIn);
			System.Drawing.Image image = System.Drawing.Image.FromStream(memStream);
			br.Close();
			fs.Close();
			fs.Dispose();
			// The caller receives a clone rather than the image decoded from memStream.
			return (System.Drawing.Image)image.Clone();
		}

		/// <summary>
		/// MediaBrush转MediaColor
		/// </summary>
		/// <param name="brush"></param>
		/// <returns></returns>
		public static System.Windows.Media.Color MediaBrushToMediaColor(System.Windows.Media.Brush brush) {
			// This relies on ToString giving a colour string, as a SolidColorBrush does in
			// #AARRGGBB form, which ConvertFromString then parses back.
			string str1 = brush.ToString();
			System.Windows.Media.Color mediaColor = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(str1);
			return mediaColor;
		}

		public static System.Drawing.Color StringToDrawingColor(string colorStr) {
			// Any string the WPF converter accepts works. For example, "#80FF0000" gives A=128,
			// R=255, G=0 and B=0, and these channels are then copied into a System.Drawing colour.
			System.Windows.Media.Color mediaColor = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(colorStr);
			System.Drawing.Color drawingColor = System.Drawing.Color.FromArgb(mediaColor.A, mediaColor.R, mediaColor.G, mediaColor.B);
			return drawingColor;
        }

		/// <summary>
		/// MediaBrush转DrawingColor
		/// </summary>
		/// <param name="brush"></param>
		/// <returns></returns>
		public static System.Drawing.Color MediaBrushToDrawingColor(System.Windows.Media.Brush brush) {
			// Same parse as MediaBrushToMediaColor, followed by the channel copy used in
			// StringToDrawingColor.
			string str1 = brush.ToString();
			System.Windows.Media.Color mediaColor = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(str1);
			System.Drawing.Color drawingColor = System.Drawing.Color.FromArgb(mediaColor.A, mediaColor.R, mediaColor.G, mediaColor.B);
			return drawingColor;
		}

		/// <summary>
		/// DrawingColor转MediaColor
		/// </summary>
		/// <param name="color"></param>
		/// <returns></returns>
		public static System.Windows.Media.Color DrawingColorToMediaColor(System.Drawing.Color color) {
			// A straight per-channel copy with no parsing; alpha is kept, so transparency carries
			// over.
			System.Windows.Media.Color mediaColor = System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B);
			return mediaColor;
		}

		/// <summary>
		/// MediaColor转drawingColor
		/// </summary>
		/// <param name="color"></param>
		/// <returns></returns>
		public static System.Drawing.Color MediaColorTiDrawingColor(System.Windows.Media.Color color) {
			// Mirror of DrawingColorToMediaColor, copying the channels the other way.
			System.Drawing.Color drawingColor = System.Drawing.Color.FromArgb(color.A, color.R, color.G, color.B);
			return drawingColor;
		}

	}
}
