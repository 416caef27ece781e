/*
 * Overlays animated annotations onto video frames during encoding: rectangles, ellipses, arrow
 * lines, mosaic (pixelated) regions and text, each moved smoothly between two key frames. Setting
 * Collection sorts its pieces and runs InitData. For each shape type, InitData picks the first
 * pair of marks of that type at increasing frame numbers and computes per-frame increments from
 * them; text marks are paired up in one pass into _textInfos. For each frame, PreEncoderFrame
 * calls ProgressFrame, which applies the render parameters, draws each shape at its start frame,
 * in between and at its end frame, and then advances that type to its next pair. Mark coordinates
 * are scaled from the control size to the video size, so ControlWidth, ControlHeight, VideoWidth
 * and VideoHeight need to be set before Collection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using Soft.Core;
using Soft.Drawings;
using Soft.VideoBase;

namespace QuabeFen
{
	public class VideoMarkFrameEncoder : FrameEncoder
	{
		/// <summary>
		/// Block size in pixels for the mosaic; KiMosaic paints each 5×5 block with the color of
		/// its top-left pixel.
		/// </summary>
		private const int Mosaic_Val = 5;
		/// <summary>
		/// Current rectangle key-frame pair: start and end mark in video pixels, plus the per-frame
		/// increments between them. While either mark is null, no rectangle is drawn.
		/// </summary>
		private MarkInfo _stratMarkRectang;
		private MarkInfo _endMarkRectang;
        private ObjectFeature _objFeatureRect;
		/// <summary>
		/// The same start, end and increment triple for ellipses; the next two groups hold arrow
		/// lines and mosaics.
		/// </summary>
		private MarkInfo _stratMarkEllip;
		private MarkInfo _endMarkEllip;
        private ObjectFeature _objFeatureEllip;
		private MarkInfo _startMarkArrowLine;
		private MarkInfo _endMarkArrowLine;
        private ObjectFeature _objFeatureArrowLine;
		private MarkInfo _stratMarkMosaic;
		private MarkInfo _endMarkMosaic;
		private ObjectFeature _objFeatureMosaic;
		/// <summary>
		/// Text segments built once by GetSuitabelTextMark; each is drawn from its start frame up
		/// to, but not including, its end frame.
		/// </summary>
		private List<MarkTextInfo> _textInfos;
		/// <summary>
		/// Size of the surface the marks' coordinates were taken in; used as the divisor when
		/// scaling points into video pixels.
		/// </summary>
		private int _controlWidth;
		private int _controlHeight;
		private FrameMarkCollection _fmCollection;
		private int _progress;
		private int _videoWidth;
		private int _videoHeight;
		/// <summary>
		/// Pen for all outlines and arrows; DrawArrowLine changes its dash style and end cap in
		/// place.
		/// </summary>
		private Pen _drawPen;
		private RenderParams _renderParams;

		public VideoMarkFrameEncoder()
		{
			_textInfos = new List<MarkTextInfo>();
			// Default video size until VideoWidth and VideoHeight are set.
			_videoWidth = 352;
			_videoHeight = 288;
		}

		public int ControlHeight
		{
			get { return _controlHeight; }
			set { _controlHeight = value; }
		}

		public int ControlWidth
		{
			get { return _controlWidth; }
			set { _controlWidth = value; }
		}

		internal FrameMarkCollection Collection
		{
			get { return _fmCollection; }
			set
			{
				_fmCollection = value;
				if (_fmCollection != null)
				{
					// Sorted before the searches in InitData, which walk pieces in list order and
					// skip pieces whose last mark lies before the current start frame.
					_fmCollection.FPiece.Sort(new FramePieceCompare());
					// Replaces any pen set earlier through DrawPen.
					_drawPen = new Pen(new SolidBrush(_fmCollection.LineColor), _fmCollection.LineWidth);
					InitData();
				}
			}
		}

		public Pen DrawPen
		{
			get { return _drawPen; }
			set { _drawPen = value; }
		}

		public RenderParams RenderParams
		{
			get { return _renderParams; }
			set { _renderParams = value; }
		}

		public int VideoWidth
		{
			get { return _videoWidth; }
			set { _videoWidth = value; }
		}

		public int VideoHeight
		{
			get { return _videoHeight; }
			set { _videoHeight = value; }
		}

		public int GetProgress()
		{
			return _progress;
		}

		private void DrawEllipse(Bitmap frame, Rectangle rec, Pen p)
		{
			Graphics g = Graphics.FromImage(frame);
			g.DrawEllipse(p, rec);
			g.Dispose();
		}

		private void DrawRectang(Bitmap frame, Rectangle rec, Pen p)
		{
			Graphics g = Graphics.FromImage(frame);
			g.DrawRectangle(p, rec);
			g.Dispose();
		}

		/// <summary>
		/// Maps a pen width to an arrow cap size: 1 gives 3.5, 3 gives 4, 6 gives 3.5, any other
		/// width gives 3. AdjustableArrowCap sizes are in pen widths, so a 3-px pen gets a cap 12
		/// px across.
		/// </summary>
		private Single AdjustCap(Single value)
		{
            if (value == 1.0f)
            {
                return 3.5f;
            }
            if (value == 3.0f)
            {
                return 4.0f;
            }
            if (value == 6.0f)
            {
                return 3.5f;
            }
            return 3.0f;
        }

		private void DrawArrowLine(Bitmap frame, Pen p, Point pointStart, Point pointEnd)
		{
			Graphics g = Graphics.FromImage(frame);
			// Sets a solid dash and the arrow cap on the pen passed in, which is the shared
			// _drawPen, so rectangles and ellipses drawn after it keep the solid style.
			p.DashStyle = DashStyle.Solid;
			Single dd = AdjustCap(p.Width);
			p.CustomEndCap = new AdjustableArrowCap(dd, dd, true);
			g.DrawLine(p, pointStart, pointEnd);
			g.Dispose();
		}

		/// <summary>
		/// Pixelates the bitmap in place. Each val×val block takes the color of its top-left pixel:
		/// with val 5, pixel (7,12) copies (7,11), which copied (7,10), which took the sample at
		/// (5,10). val must be above zero for the modulus.
		/// </summary>
		private unsafe Bitmap KiMosaic(Bitmap b, int val)
		{
			Int32 w = b.Width;
			Int32 h = b.Height;
			Int32 red = 0;
			Int32 green = 0;
			Int32 blue = 0;
			BitmapData srcData = b.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.ReadWrite, b.PixelFormat);
			Int32 bpp = 3;
			// Only 32-bit ARGB formats are stepped at 4 bytes per pixel; every other format is
			// walked as 3-byte pixels. The alpha byte is never changed.
			if (b.PixelFormat == PixelFormat.Format32bppArgb || b.PixelFormat == PixelFormat.Format32bppPArgb)
			{
				bpp = 4;
			}
			Byte* pOrig = (Byte*)(void*)srcData.Scan0;
			for (int Y = 0; Y < h; Y++)
			{
				for (int X = 0; X < w; X++)
				{
					// On a block's top row, the pixel at the block's left edge is sampled and the
					// rest of that row within the block copies it.
					if (Y % val == 0)
					{
						if (X % val == 0)
						{
							red = pOrig[2];
							green = pOrig[1];
							blue = pOrig[0];
						}
						else
						{
							pOrig[0] = (Byte)blue;
							pOrig[1] = (Byte)green;
							pOrig[2] = (Byte)red;
						}
					}
					else
					{
						// Other rows copy the pixel straight above, which already holds its
						// block's sample, so the top row's colors fill the whole block.
						Byte* p = pOrig - srcData.Stride;
						pOrig[0] = p[0];
						pOrig[1] = p[1];
						pOrig[2] = p[2];
					}
					pOrig += bpp;
				}
				// Skips any row padding between the last pixel and the start of the next row.
				pOrig += srcData.Stride - w * bpp;
			}
			b.UnlockBits(srcData);
			// Returns the same bitmap it was given, changed in place.
			return b;
		}

		/// <summary>
		/// Pixelates the frame inside rec: copies that region into a scratch bitmap, runs KiMosaic
		/// on it, and draws the result back at the same place.
		/// </summary>
		private void DrawMosaic(Bitmap frame, Rectangle rec, Pen p)
		{
			// Bitmap construction rejects a zero or negative size, so an empty or inverted
			// rectangle draws nothing.
			if (rec.Width <= 0 || rec.Height <= 0)
			{
				return;
			}
			Graphics gDest = Graphics.FromImage(frame);
			Bitmap srcMosaic = new Bitmap(rec.Width, rec.Height);
			Graphics gMosaic = Graphics.FromImage(srcMosaic);
			gMosaic.InterpolationMode = InterpolationMode.High;
			gMosaic.SmoothingMode = SmoothingMode.HighQuality;
			// Any part of rec that falls outside the frame stays transparent in the copy.
			gMosaic.Clear(Color.Transparent);
			// Copies rec from the frame at 1:1 scale into the scratch bitmap's origin.
			gMosaic.DrawImage(frame,
			                  new Rectangle(0, 0, rec.Width, rec.Height),
			                  rec,
			                  GraphicsUnit.Pixel);
			gMosaic.Dispose();
			// KiMosaic returns srcMosaic itself, so resultMosaic and srcMosaic are one object and
			// both Dispose calls below refer to that bitmap.
			Bitmap resultMosaic = KiMosaic(srcMosaic, Mosaic_Val);
            gDest.DrawImage(resultMosaic, rec); 
            gDest.Dispose();
			srcMosaic.Dispose();
			resultMosaic.Dispose();
		}

		/// <summary>
		/// Computes per-frame deltas for a key-frame pair as (end − start) / frame gap. With
		/// rectangle X 10 at frame 100 and X 40 at frame 130, XIncrease is 30 / 30 = 1.
		/// </summary>
		private ObjectFeature GetFeature(MarkInfo startMark, MarkInfo endMark)
		{
			RectangleF startRec = startMark.Rect;
			RectangleF endRec = endMark.Rect;
			// Never zero for pairs from GetSuitableMarkFromPiece, which only accepts an end mark
			// with a later frame number.
			Int32 odd = endMark.FrameNum - startMark.FrameNum;
			ObjectFeature objFeature = new ObjectFeature();
            objFeature.WIncrease = (Single) (endRec.Width - startRec.Width)/odd;
            objFeature.HIncrease = (Single) (endRec.Height - startRec.Height)/odd;
            objFeature.XIncrease = (Single) (endRec.X - startRec.X)/odd;
            objFeature.YIncrease = (Single) (endRec.Y - startRec.Y)/odd;
			// Arrow endpoints are interpolated the same way; every MarkInfo carries two
			// ArrowPoints from ChangeStruct, whatever its shape.
			Point startP1 = startMark.ArrowPoints[0];
			Point endP1 = endMark.ArrowPoints[0];
            objFeature.XStartIncrease = (Single) (endP1.X - startP1.X)/odd;
            objFeature.YStartIncrease = (Single) (endP1.Y - startP1.Y)/odd;
			Point startP2 = startMark.ArrowPoints[1];
			Point endP2 = endMark.ArrowPoints[1];
            objFeature.XEndIncrease = (Single) (endP2.X - startP2.X)/odd;
            objFeature.YEndIncrease = (Single) (endP2.Y - startP2.Y)/odd;
			return objFeature;
		}

		/// <summary>
		/// Gathers every text shape across all pieces, in piece and mark order, into temporary
		/// entries, then links each entry to the next one of the same style to form moving text
		/// segments.
		/// </summary>
		private void GetSuitabelTextMark()
		{
			if (_fmCollection.FPiece.Count <= 0)
			{
				return;
			}
			List<TempMarkTextInfo> tempTextInfoList = new List<TempMarkTextInfo>();
			for (Int32 i = 0; i < _fmCollection.FPiece.Count; i++)
			{
				FramePiece o = _fmCollection.FPiece[i];
				for (Int32 j = 0; j < o.FMarks.Count; j++)
				{
					FrameMark f = o.FMarks[j];
					for (Int32 k = 0; k < f.ShapeList.Count; k++)
					{
						FigurePaintInfo fpi = f.ShapeList[k];
						if (fpi.IsFigureText)
						{
							TempMarkTextInfo tempeInfo = new TempMarkTextInfo();
							tempeInfo.FigureStyle = fpi.StyleOfFigure;
							PointF[] points = new PointF[1];
							List<PointF> pfList = new List<PointF>();
							// Text anchor is 15 px right of and 20 px above the shape's top-left
							// point, rounded to whole pixels; the box is the shape width less 30,
							// by 20 high. Top-left (100, 60) with width 200 gives anchor (115, 40)
							// and size 170×20, still in control coordinates.
							pfList.Add(new PointF(Convert.ToInt32(fpi.leftTopPoint.X + 20f - 5f),
							                  Convert.ToInt32(fpi.leftTopPoint.Y) - 20));
							points[0] = pfList[0];
							DTextF dText = new DTextF(points,
							                          fpi.GetDrawPen().Color,
							                          fpi.TextInfo,
							                          new SizeF(Convert.ToInt32(fpi.Width) - 10 - 20, 20),
							                          fpi.GetTextFont());
                            tempeInfo.DText = dText;
							tempeInfo.FrameNum = f.FrameNumber;
							tempTextInfoList.Add(tempeInfo);
						}
					}
				}
			}
			// Pairs each entry with the next later entry of the same figure style. A chain A, B, C
			// of one style gives segments A→B and B→C; the last entry of each style starts no
			// segment.
			for (Int32 i = 0; i < tempTextInfoList.Count; i++)
			{
				TempMarkTextInfo temp = tempTextInfoList[i];
				TempMarkTextInfo nextTemp = GetNextSameShapeMark(tempTextInfoList, i, temp.FigureStyle);
				if (nextTemp != null)
				{
					MarkTextInfo textinfo = new MarkTextInfo();
					textinfo.StartFrame = temp.FrameNum;
					textinfo.EndFrame = nextTemp.FrameNum;
					textinfo.StartDText = temp.DText;
					textinfo.EndDText = nextTemp.DText;
					_textInfos.Add(textinfo);
				}
			}
		}

		/// <summary>
		/// Returns the first entry after index with the given style, or null when none follows.
		/// </summary>
		private TempMarkTextInfo GetNextSameShapeMark(List<TempMarkTextInfo> markList,
		                                              Int32 index,
		                                              FigureEnum type)
		{
			if (index + 1 >= markList.Count)
			{
				return null;
			}
			TempMarkTextInfo temp = null;
			for (Int32 i = index + 1; i < markList.Count; i++)
			{
				TempMarkTextInfo t = markList[i];
				if (t.FigureStyle == type)
				{
					temp = t;
					break;
				}
			}
			return temp;
		}

		private void InitData()
		{
			GetSuitableRectangMark();
			GetSuitableEllipMark();
			GetSuitableMosaicMark();
			GetSuitabelTextMark();
			GetSuitableArrowLine();
		}

		/// <summary>
		/// Finds the next rectangle key-frame pair, both at setup and from ProgressFrame once the
		/// current end frame is drawn. A piece that yields no pair clears the fields, so later
		/// pieces are searched from scratch; if the loop ends with null fields, rectangle drawing
		/// stops.
		/// </summary>
		private void GetSuitableRectangMark()
		{
			Int32 cunt = _fmCollection.FPiece.Count;
			if (cunt <= 0)
			{
				return;
			}
			for (Int32 i = 0; i < cunt; i++)
			{
				FramePiece p = _fmCollection.FPiece[i];
				// A piece with fewer than two marks cannot hold a start and a later end.
				if (p.FMarks.Count < 2)
				{
					continue;
				}
				if (_stratMarkRectang != null)
				{
					// Skips pieces whose last mark comes before the current start frame.
					if (_stratMarkRectang.FrameNum > p.FMarks[p.FMarks.Count - 1].FrameNumber)
					{
						continue;
					}
				}
				if (GetSuitableMarkFromPiece(p, ref _stratMarkRectang, ref _endMarkRectang, FigureEnum.Rectangle))
				{
					_objFeatureRect = GetFeature(_stratMarkRectang, _endMarkRectang);
					break;
				}
				else
				{
					_stratMarkRectang = null;
					_endMarkRectang = null;
					_objFeatureRect = null;
				}
			}
		}

		/// <summary>
		/// Same search as GetSuitableRectangMark, for ellipses.
		/// </summary>
		private void GetSuitableEllipMark()
		{
			Int32 cunt = _fmCollection.FPiece.Count;
			if (cunt <= 0)
			{
				return;
			}
			for (Int32 i = 0; i < cunt; i++)
			{
				FramePiece p = _fmCollection.FPiece[i];
				if (p.FMarks.Count < 2)
				{
					continue;
				}
				if (_stratMarkEllip != null)
				{
					if (_stratMarkEllip.FrameNum > p.FMarks[p.FMarks.Count - 1].FrameNumber)
					{
						continue;
					}
				}
				if (GetSuitableMarkFromPiece(p, ref _stratMarkEllip, ref _endMarkEllip, FigureEnum.Ellipse))
				{
					_objFeatureEllip = GetFeature(_stratMarkEllip, _endMarkEllip);
					break;
				}
				else
				{
					_stratMarkEllip = null;
					_endMarkEllip = null;
					_objFeatureEllip = null;
				}
			}
		}

		/// <summary>
		/// Same search as GetSuitableRectangMark, for arrow lines.
		/// </summary>
		private void GetSuitableArrowLine()
		{
			Int32 cunt = _fmCollection.FPiece.Count;
			if (cunt <= 0)
			{
				return;
			}
			for (Int32 i = 0; i < cunt; i++)
			{
				FramePiece p = _fmCollection.FPiece[i];
				if (p.FMarks.Count < 2)
				{
					continue;
				}
				if (_startMarkArrowLine != null)
				{
					if (_startMarkArrowLine.FrameNum > p.FMarks[p.FMarks.Count - 1].FrameNumber)
					{
						continue;
					}
				}
				if (GetSuitableMarkFromPiece(p, ref _startMarkArrowLine, ref _endMarkArrowLine, FigureEnum.ArrowLine))
				{
					_objFeatureArrowLine = GetFeature(_startMarkArrowLine, _endMarkArrowLine);
					break;
				}
				else
				{
					_startMarkArrowLine = null;
					_endMarkArrowLine = null;
					_objFeatureArrowLine = null;
				}
			}
		}

		/// <summary>
		/// Same search as GetSuitableRectangMark, for mosaic regions.
		/// </summary>
		private void GetSuitableMosaicMark()
		{
			Int32 cunt = _fmCollection.FPiece.Count;
			if (cunt <= 0)
			{
				return;
			}
			for (Int32 i = 0; i < cunt; i++)
			{
				FramePiece p = _fmCollection.FPiece[i];
				if (p.FMarks.Count < 2)
				{
					continue;
				}
				if (_stratMarkMosaic != null)
				{
					if (_stratMarkMosaic.FrameNum > p.FMarks[p.FMarks.Count - 1].FrameNumber)
					{
						continue;
					}
				}
				if (GetSuitableMarkFromPiece(p, ref _stratMarkMosaic, ref _endMarkMosaic, FigureEnum.Mosaic))
				{
					_objFeatureMosaic = GetFeature(_stratMarkMosaic, _endMarkMosaic);
					break;
				}
				else
				{
					_stratMarkMosaic = null;
					_endMarkMosaic = null;
					_objFeatureMosaic = null;
				}
			}
		}

		/// <summary>
		/// Fills startMark and endMark from the first two marks in the piece, with rising frame
		/// numbers, that contain a shape of figureStyle. It returns true only when both are found.
		/// Marks at frames 5, 5, 9 give the pair 5 and 9.
		/// </summary>
		private Boolean GetSuitableMarkFromPiece(FramePiece piece,
		                                         ref MarkInfo startMark,
		                                         ref MarkInfo endMark,
		                                         FigureEnum figureStyle)
		{
			// The previous end becomes the new start, so consecutive pairs share a key frame. On
			// the first search endMark is null, and the start is taken from the piece.
			startMark = endMark;
			endMark = null;
			for (Int32 i = 0; i < piece.FMarks.Count; i++)
			{
				FrameMark temp = piece.FMarks[i];
				for (Int32 j = 0; j < temp.ShapeList.Count; j++)
				{
					FigurePaintInfo sp = temp.ShapeList[j];
					// Only the first shape of this style in each mark is considered.
					if (sp.StyleOfFigure == figureStyle)
					{
						if (startMark == null)
						{
							startMark = ChangeStruct(sp, temp.FrameNumber);
							break;
						}
						else
						{
							// Marks at or before the start frame are passed over.
							if (temp.FrameNumber <= startMark.FrameNum)
							{
								break;
							}
							endMark = ChangeStruct(sp, temp.FrameNumber);
							break;
						}
					}
				}
				if (startMark != null && endMark != null)
				{
					break;
				}
			}
			if (startMark != null && endMark != null)
			{
				return true;
			}
			// On failure both refs are cleared, so callers see either a full pair or none.
			startMark = null;
			endMark = null;
			return false;
		}

		/// <summary>
		/// Converts a shape into a MarkInfo in video pixels: each coordinate is multiplied by the
		/// video size, divided by the control size and truncated. With a 704×576 control and
		/// 352×288 video, (101, 50) becomes (50, 25). AllPoints[0] gives both the rectangle corner
		/// and the first arrow point, so every shape needs two points.
		/// </summary>
		private MarkInfo ChangeStruct(FigurePaintInfo shape, Int32 frameNum)
		{
			MarkInfo markInfo = new MarkInfo();
			markInfo.FrameNum = frameNum;
			Rectangle rec = new Rectangle();
            rec.X = (Int32)(shape.AllPoints[0].X * VideoWidth / _controlWidth);
            rec.Y = (Int32)(shape.AllPoints[0].Y * VideoHeight / _controlHeight);
            rec.Width = (Int32)(shape.GetRealWidth * VideoWidth / _controlWidth);
            rec.Height = (Int32)(shape.GetRealHeight * VideoHeight / _controlHeight);
			markInfo.Rect = rec;
			Point point = new Point();
            point.X = (Int32)(shape.AllPoints[0].X * VideoWidth / _controlWidth);
            point.Y = (Int32)(shape.AllPoints[0].Y * VideoHeight / _controlHeight);
			markInfo.ArrowPoints = new List<Point>();
			markInfo.ArrowPoints.Add(point);
            point.X = (Int32)(shape.AllPoints[1].X * VideoWidth / _controlWidth);
            point.Y = (Int32)(shape.AllPoints[1].Y * VideoHeight / _controlHeight);
			markInfo.ArrowPoints.Add(point);
			return markInfo;
		}

		/// <summary>
		/// Scales only the position into video pixels; the returned width and height are zero.
		/// </summary>
		private RectangleF ChangeToSuitabelRect(RectangleF rectF)
		{
			RectangleF suitabelRectF = new RectangleF();
            suitabelRectF.X = rectF.X * VideoWidth / _controlWidth;
            suitabelRectF.Y = rectF.Y * VideoHeight / _controlHeight;
			return suitabelRectF;
		}

		/// <summary>
		/// Draws this frame's marks through ProgressFrame, then returns false.
		/// </summary>
		public override bool PreEncoderFrame(FrameEncoderContext context)
		{
			ProgressFrame(context);
			return false;
		}

		/// <summary>
		/// When the render parameters carry a filter, it renders the frame through them and swaps
		/// the frame's unmanaged buffer for a copy of the filtered pixels.
		/// </summary>
		private void ApplyToImage(ref FrameData framedata)
		{
			if (_renderParams.HasFilter)
			{
				using (Bitmap b = framedata.ToBitmap())
				{
					Bitmap img = MemoryRenderer.ApplayToImage(b, _renderParams);
					// If the renderer hands back the same bitmap, the frame buffer is left as it
					// is.
					if (ReferenceEquals(b, img))
						return;
					// free original buffer
					Marshal.FreeHGlobal(framedata.Buffer);
					BitmapData bd = img.LockBits(new Rectangle(0, 0, img.Width, img.Height), ImageLockMode.ReadWrite,
					                             img.PixelFormat);
					// allocate new buffer
					Int32 bufferSize = img.Width * img.Height * 3;
					IntPtr buffer = Marshal.AllocHGlobal(bufferSize);
					Win32API.CopyMemory(buffer, bd.Scan0, (UInt32) bufferSize);
					// The frame now owns this AllocHGlobal buffer in place of the one freed above.
					framedata.Buffer = buffer;
					framedata.Size = bufferSize;
					framedata.Width = img.Width;
					framedata.Height = img.Height;
					framedata.ChromaType = ChromaType.Chroma411;
					// unlock and free bitmap
					img.UnlockBits(bd);
					img.Dispose();
				}
			}
		}

		/// <summary>
		/// Applies the render parameters and then draws every active mark on the frame. For each
		/// shape type it draws the stored start or end shape at those exact frames, interpolates in
		/// between, and draws nothing before the start or after the end.
		/// </summary>
		private void ProgressFrame(FrameEncoderContext context)
		{
			// The filter comes first, so marks are drawn on top of the filtered image.
			context.Bitmap = MemoryRenderer.ApplayToImage(context.Bitmap, _renderParams);
			Bitmap currFrame = context.Bitmap;
			Int32 currFrameNum = context.FrameNum;
			if (_stratMarkRectang != null && _endMarkRectang != null)
			{
				if (currFrameNum == _stratMarkRectang.FrameNum)
				{
					DrawRectang(currFrame, _stratMarkRectang.Rect, _drawPen);
				}
				else if (currFrameNum > _stratMarkRectang.FrameNum && currFrameNum < _endMarkRectang.FrameNum)
				{
                    // Linear interpolation truncated to whole pixels: with start X 10 at frame 100
                    // and XIncrease 1, frame 115 gives X 25.
                    var x = (int)(_stratMarkRectang.Rect.X + _objFeatureRect.XIncrease * (currFrameNum - _stratMarkRectang.FrameNum));
                    var y = (int)(_stratMarkRectang.Rect.Y + _objFeatureRect.YIncrease * (currFrameNum - _stratMarkRectang.FrameNum));
                    var width = (int)(_stratMarkRectang.Rect.Width + _objFeatureRect.WIncrease * (currFrameNum - _stratMarkRectang.FrameNum));
                    var height = (int)(_stratMarkRectang.Rect.Height + _objFeatureRect.HIncrease * (currFrameNum - _stratMarkRectang.FrameNum));
					Rectangle rec = new Rectangle(x, y, width, height);
					DrawRectang(currFrame, rec, _drawPen);
				}
				else if (currFrameNum == _endMarkRectang.FrameNum)
				{
					DrawRectang(currFrame, _endMarkRectang.Rect, _drawPen);
                    // After the end frame is drawn, the next pair is searched; its start is this
                    // end, so the next frame carries the motion on.
                    GetSuitableRectangMark();
				}
			}

			if (_stratMarkEllip != null && _endMarkEllip != null)
			{
				if (currFrameNum == _stratMarkEllip.FrameNum)
				{
					DrawEllipse(currFrame, _stratMarkEllip.Rect, _drawPen);
				}
				else if (currFrameNum > _stratMarkEllip.FrameNum && currFrameNum < _endMarkEllip.FrameNum)
				{
                    var x = (int)(_stratMarkEllip.Rect.X + _objFeatureEllip.XIncrease * (currFrameNum - _stratMarkEllip.FrameNum));
                    var y = (int)(_stratMarkEllip.Rect.Y + _objFeatureEllip.YIncrease * (currFrameNum - _stratMarkEllip.FrameNum));
                    var width = (int)(_stratMarkEllip.Rect.Width + _objFeatureEllip.WIncrease * (currFrameNum - _stratMarkEllip.FrameNum));
                    var height = (int)(_stratMarkEllip.Rect.Height + _objFeatureEllip.HIncrease * (currFrameNum - _stratMarkEllip.FrameNum));
					Rectangle rec = new Rectangle(x, y, width, height);
					DrawEllipse(currFrame, rec, _drawPen);
				}
				else if (currFrameNum == _endMarkEllip.FrameNum)
				{
					DrawEllipse(currFrame, _endMarkEllip.Rect, _drawPen);
                    GetSuitableEllipMark();
				}
			}

			if (_startMarkArrowLine != null && _endMarkArrowLine != null)
			{
				if (currFrameNum == _startMarkArrowLine.FrameNum)
				{
					DrawArrowLine(currFrame, _drawPen, _startMarkArrowLine.ArrowPoints[0], _startMarkArrowLine.ArrowPoints[1]);
				}
				else if (
					currFrameNum > _startMarkArrowLine.FrameNum && currFrameNum < _endMarkArrowLine.FrameNum)
				{
                    var x1 = (int) (_startMarkArrowLine.ArrowPoints[0].X + _objFeatureArrowLine.XStartIncrease * (currFrameNum - _startMarkArrowLine.FrameNum));
                    var y1 = (int)(_startMarkArrowLine.ArrowPoints[0].Y + _objFeatureArrowLine.YStartIncrease * (currFrameNum - _startMarkArrowLine.FrameNum));
                    var x2 = (int)(_startMarkArrowLine.ArrowPoints[1].X + _objFeatureArrowLine.XEndIncrease * (currFrameNum - _startMarkArrowLine.FrameNum));
                    var y2 = (int)(_startMarkArrowLine.ArrowPoints[1].Y + _objFeatureArrowLine.YEndIncrease * (currFrameNum - _startMarkArrowLine.FrameNum));
					Point pointStart = new Point(x1, y1);
					Point pointEnd = new Point(x2, y2);
					DrawArrowLine(currFrame, _drawPen, pointStart, pointEnd);
				}
				else if (currFrameNum == _endMarkArrowLine.FrameNum)
				{
					DrawArrowLine(currFrame, _drawPen, _endMarkArrowLine.ArrowPoints[0], _endMarkArrowLine.ArrowPoints[1]);
                    GetSuitableArrowLine();
				}
			}

			// Mosaic comes after the outlines and arrows, so any of them inside the mosaic area is
			// pixelated too.
			if (_stratMarkMosaic != null && _endMarkMosaic != null)
			{
				if (currFrameNum == _stratMarkMosaic.FrameNum)
				{
					DrawMosaic(currFrame, _stratMarkMosaic.Rect, _drawPen);
				}
				else if (currFrameNum > _stratMarkMosaic.FrameNum && currFrameNum < _endMarkMosaic.FrameNum)
				{
                    var x = (int)(_stratMarkMosaic.Rect.X + _objFeatureMosaic.XIncrease *(currFrameNum - _stratMarkMosaic.FrameNum));
                    var y = (int)(_stratMarkMosaic.Rect.Y + _objFeatureMosaic.YIncrease *(currFrameNum - _stratMarkMosaic.FrameNum));
                    var width = (int)(_stratMarkMosaic.Rect.Width + _objFeatureMosaic.WIncrease *(currFrameNum - _stratMarkMosaic.FrameNum));
                    var height = (int)(_stratMarkMosaic.Rect.Height + _objFeatureMosaic.HIncrease * (currFrameNum - _stratMarkMosaic.FrameNum));
					Rectangle rec = new Rectangle(x, y, width, height);
					DrawMosaic(currFrame, rec, _drawPen);
				}
				else if (currFrameNum == _endMarkMosaic.FrameNum)
				{
					DrawMosaic(currFrame, _endMarkMosaic.Rect, _drawPen);
                    GetSuitableMosaicMark();
				}
			}

			Graphics gDest = Graphics.FromImage(currFrame);
			using (gDest)
			{
				foreach (MarkTextInfo mark in _textInfos)
				{
					// The end frame itself is covered by the next segment of the chain, if one
					// starts there.
					if (currFrameNum >= mark.StartFrame && currFrameNum < mark.EndFrame)
					{
                        // Offset of the text from its start position: with frames 10 to 20 and X
                        // moving from 100 to 150, frame 14 gives cx = 4 × 50 / 10 = 20.
                        Single cx = (Single) (currFrameNum - mark.StartFrame)*
                                    (mark.EndDText.Bounding.X - mark.StartDText.Bounding.X)/
                                    (mark.EndFrame - mark.StartFrame);
                        Single cy = (Single) (currFrameNum - mark.StartFrame)*
                                    (mark.EndDText.Bounding.Y - mark.StartDText.Bounding.Y)/
                                    (mark.EndFrame - mark.StartFrame);
						RectangleF rectF = mark.StartDText.Bounding;
						rectF.X += cx;
						rectF.Y += cy;
						// The whole segment uses the collection's line color, with the start text
						// and font.
						using (Brush brush = new SolidBrush(_fmCollection.LineColor))
						{
							gDest.DrawString(mark.StartDText.Text,
							                 mark.StartDText.font,
							                 brush,
							                 ChangeToSuitabelRect(rectF));
						}
					}
				}
			}
			context.Handled = true;
		}
	}
}
