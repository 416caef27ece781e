/*
 * Draws a timeline thumb on a canvas and lets the user mark ranges with a global keyboard hook.
 * Pressing Ctrl+A starts a rectangle at the current Value, raising Value while marking widens it,
 * and any key release ends the range. Integer units map to pixels through _movestep (canvas width
 * divided by Max), which is recomputed on template apply, load, Max change and resize. Fragments
 * turns the rectangles back into unit ranges sorted by start, and Clear removes them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Shapes;
using QuabeFen;
using VideoEditCommon;
using System.Windows.Interactivity;
using System.Windows.Media.Animation;

namespace QuabeFen
{
	/// <summary>
	/// If the template lacks these named parts, thumb or canvasParent stays null and nothing is
	/// positioned.
	/// </summary>
	[TemplatePart(Name = "Part_Canvas", Type = typeof(Canvas))]
	[TemplatePart(Name = "Part_Thumb", Type = typeof(Rectangle))]
	public class MarkerSlider : Control
	{
		/// <summary>
		/// Static, so one hook is shared by every slider; each Loaded adds handlers and starts it,
		/// and Stop on any slider stops it for all.
		/// </summary>
		public static readonly KeyboardHook KeyboardHook = new KeyboardHook();

		/// <summary>
		/// The setter places the thumb at _movestep * value pixels: a 600 px canvas with Max 300
		/// gives a step of 2, so Value 50 puts it at 100. While marking, it widens the current
		/// rectangle to (value - _downValue) steps, and moving back past the start leaves the width
		/// unchanged.
		/// </summary>
		public int Value
		{
			get { return (int)GetValue(ValueProperty); }
			set
			{
				SetValue(ValueProperty, value);
				if (thumb != null)
				{
					thumb.SetValue(Canvas.LeftProperty, _movestep * value);
				}

				if (_current != null && _keydown && value - _downValue > 0)
				{
					_current.Width = _movestep * (value - _downValue);
				}
			}
		}

		public static readonly DependencyProperty ValueProperty =
			DependencyProperty.Register("Value", typeof(int), typeof(MarkerSlider), new UIPropertyMetadata(ValuePropertyChangedCallback));

		/// <summary>
		/// Value依赖属性被改变的事件
		/// </summary>
		private static void ValuePropertyChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			MarkerSlider slider = sender as MarkerSlider;
			if (slider != null)
			{
				slider.Value = (int)e.NewValue;
			}
		}

		public int Max
		{
			get { return (int)GetValue(MaxProperty); }
			set
			{
				SetValue(MaxProperty, value);
				if (canvasParent != null)
				{
					_movestep = canvasParent.ActualWidth / Max;
				}
				if (thumb != null)
				{
					thumb.SetValue(Canvas.LeftProperty, _movestep * Value);
				}
			}
		}

		public static readonly DependencyProperty MaxProperty =
			DependencyProperty.Register("Max", typeof(int), typeof(MarkerSlider), new UIPropertyMetadata(MaxPropertyChangedCallback));

		/// <summary>
		/// Max依赖属性被改变的事件
		/// </summary>
		private static void MaxPropertyChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			MarkerSlider slider = sender as MarkerSlider;
			if (slider != null)
			{
				slider.Max = (int)e.NewValue;
			}
		}

		public MarkerSlider()
		{
			Loaded += MarkerSlider_Loaded;
			SizeChanged += MarkerSlider_SizeChanged;
			Height = 12d;
		}
		private void MarkerSlider_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			var tempWidth = _movestep;
			if (canvasParent != null)
			{
				_movestep = canvasParent.ActualWidth / Max;
			}
			// scale is the ratio of the new step to the old. Each marker's Left is rebuilt from
			// its Tag (its start unit) and its width is scaled, so going from step 2 to step 3
			// turns width 40 into 60.
			var scale = _movestep / tempWidth;
			if (canvasParent != null)
				foreach (Rectangle item in canvasParent.Children)
				{
					if (!Equals(item, thumb) && item.Tag != null)
					{
						var tag = (int)item.Tag;
						item.SetCurrentValue(Canvas.LeftProperty, tag * _movestep);
						item.Width = item.Width * scale;
					}
				}
		}

		/// <summary>
		/// ActualWidth may still be 0 here, which is why _movestep is recomputed on Loaded and on
		/// resize.
		/// </summary>
		public override void OnApplyTemplate()
		{
			canvasParent = Template.FindName("Part_Canvas", this) as Canvas;
			thumb = Template.FindName("Part_Thumb", this) as Rectangle;
			if (thumb != null)
			{
				thumb.Fill = new SolidColorBrush(BaseUtil.ThumbColor);
			}
			if (canvasParent != null)
			{
				_movestep = canvasParent.ActualWidth / Max;
			}
			base.OnApplyTemplate();
		}

		private void MarkerSlider_Loaded(object sender, RoutedEventArgs e)
		{
			if (canvasParent != null)
			{
				_movestep = canvasParent.ActualWidth / Max;
			}
			// Handlers are added again each time Loaded fires.
			KeyboardHook.KeyDown += KeyboardHook_KeyDown;
			KeyboardHook.KeyUp += KeyboardHook_KeyUp;
			KeyboardHook.Start();
		}

		public void Stop()
		{
			KeyboardHook.Stop();
		}

		/// <summary>
		/// Any key release ends marking and restores the thumb color; the finished rectangle stays
		/// on the canvas.
		/// </summary>
		private void KeyboardHook_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			_keydown = false;
			thumb.Fill = new SolidColorBrush(BaseUtil.ThumbColor);
		}

		private void KeyboardHook_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Ignores key repeats while marking, so holding Ctrl+A does not start extra
			// rectangles.
			if (_keydown) return;
			if (e.KeyCode == System.Windows.Forms.Keys.A && e.Control)
			{
				thumb.Fill = new SolidColorBrush(BaseUtil.ThumbDownColor);
				_keydown = true;
				_downValue = Value;
				_current = new Rectangle
				{
					Fill = new SolidColorBrush(BaseUtil.ConcernColor),
					Height = Height,
				};
				_current.SetValue(Canvas.LeftProperty, _downValue * _movestep);
				// The start unit is stored so that a resize can reposition this rectangle.
				_current.Tag = _downValue;
				_current.Width = 0;
				if (canvasParent != null)
				{
					canvasParent.Children.Add(_current);
				}
			}
		}
		public void Clear()
		{
			for (int i = 0; i < canvasParent.Children.Count; i++)
			{
				if (!Equals(canvasParent.Children[i], thumb))
				{
					// Decrementing i after a removal revisits the child that shifted into this
					// slot; the thumb is always kept.
					canvasParent.Children.RemoveAt(i); i--;
				}
			}
		}
		public void Clear(Rectangle rec)
		{
			for (int i = 0; i < canvasParent.Children.Count; i++)
			{
				if (!Equals(canvasParent.Children[i], thumb))
				{
					if (Equals(canvasParent.Children[i], rec))
					{
						// Removes only the first matching child, then stops.
						canvasParent.Children.RemoveAt(i); break;
					}
				}
			}
		}
		public List<Fragment> Fragments
		{
			get
			{
				var re = new List<Fragment>();
				foreach (Rectangle item in canvasParent.Children)
				{
					if (!Equals(item, thumb))
					{
						// Pixels are converted back to units and truncated: with a step of 2, Left
						// 100 and Width 41 give Start 50 and End 70.
						var pos = (double)item.GetValue(Canvas.LeftProperty);
						var f = new Fragment
						{
							Start = (int)(pos / _movestep),
							End = (int)((pos + item.Width) / _movestep)
						};
						re.Add(f);
					}
				}
				re = re.OrderBy(t => t.Start).ToList();
				return re;
			}
		}

		/// <summary>
		/// The rectangle being widened; it is replaced on each new Ctrl+A, but earlier ones stay on
		/// the canvas.
		/// </summary>
		private Rectangle _current;

		private bool _keydown;

		/// <summary>
		/// The Value at the moment Ctrl+A was pressed, which is the start unit of _current.
		/// </summary>
		private int _downValue;

		private double _movestep;

		private Canvas canvasParent;

		private Rectangle thumb;
	}
}
