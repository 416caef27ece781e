/*
 * Provides a WPF pixel-shader effect that stretches the middle band of its input by ScaleX and
 * ScaleY, scale-nine style, while the left, right, top and bottom border regions keep their size.
 * Eight double dependency properties feed shader constant registers c0 to c7 through
 * PixelShaderConstantCallback, and the Input brush feeds sampler s0. The two margin properties
 * drive the effect's padding instead of the shader. One PixelShader, loaded from a pack URI in
 * this assembly, is shared by all instances. The nested mapping pair translates points between
 * output and input using the effect's live property values, so WPF can map coordinates through the
 * stretched image.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace WPFCtl.Simple {
	public class Scale9Effect : ShaderEffect {
		/// <summary>
		/// Sampler index 0 binds this brush to the shader's first input sampler register.
		/// </summary>
		public static readonly DependencyProperty InputProperty =
			RegisterPixelShaderSamplerProperty("Input", typeof(Scale9Effect), 0);

		/// <summary>
		/// Top, Bottom, Left and Right are in the same coordinate space as the mapping points; the
		/// defaults 0.25 and 0.75 make the middle half of each axis the stretched band.
		/// </summary>
		public static readonly DependencyProperty TopProperty =
			DependencyProperty.Register("Top", typeof(double),
				typeof(Scale9Effect), new PropertyMetadata(0.25, PixelShaderConstantCallback(0)));

		public static readonly DependencyProperty BottomProperty =
			DependencyProperty.Register("Bottom", typeof(double),
				typeof(Scale9Effect), new PropertyMetadata(0.75, PixelShaderConstantCallback(1)));

		public static readonly DependencyProperty LeftProperty =
			DependencyProperty.Register("Left", typeof(double),
				typeof(Scale9Effect), new PropertyMetadata(0.25, PixelShaderConstantCallback(2)));

		public static readonly DependencyProperty RightProperty =
			DependencyProperty.Register("Right", typeof(double),
				typeof(Scale9Effect), new PropertyMetadata(0.75, PixelShaderConstantCallback(3)));

		/// <summary>
		/// ScaleX and ScaleY stretch the middle band; at the default 1.0 both mappings leave points
		/// unchanged.
		/// </summary>
		public static readonly DependencyProperty ScaleXProperty =
			DependencyProperty.Register("ScaleX", typeof(double), 
				typeof(Scale9Effect), new PropertyMetadata(1.0, PixelShaderConstantCallback(4)));

		public static readonly DependencyProperty ScaleYProperty =
			DependencyProperty.Register("ScaleY", typeof(double), 
				typeof(Scale9Effect), new PropertyMetadata(1.0, PixelShaderConstantCallback(5)));

		/// <summary>
		/// EdgeX and EdgeY bound the trailing band; a point past them makes TryTransform return
		/// false.
		/// </summary>
		public static readonly DependencyProperty EdgeXProperty =
			DependencyProperty.Register("EdgeX", typeof(double), 
				typeof(Scale9Effect), new PropertyMetadata(1.0, PixelShaderConstantCallback(6)));

		public static readonly DependencyProperty EdgeYProperty =
			DependencyProperty.Register("EdgeY", typeof(double), 
				typeof(Scale9Effect), new PropertyMetadata(1.0, PixelShaderConstantCallback(7)));

		/// <summary>
		/// Not a shader constant: each change is copied into ShaderEffect.PaddingRight, so the
		/// output may extend past the input's right edge.
		/// </summary>
		public static readonly DependencyProperty MarginRightProperty = 
			DependencyProperty.Register("MarginRight", typeof(double),
				typeof(Scale9Effect), new PropertyMetadata(0.0, HandleMarginRightChanged));

		/// <summary>
		/// Copied into PaddingBottom on each change, like MarginRight.
		/// </summary>
		public static readonly DependencyProperty MarginBottomProperty =
			DependencyProperty.Register("MarginBottom", typeof(double),
				typeof(Scale9Effect), new PropertyMetadata(0.0, HandleMarginBottomChanged));

		public Brush Input {
			get { return (Brush)GetValue(InputProperty); }
			set { SetValue(InputProperty, value); }
		}

		public double Top {
			get { return (double)GetValue(TopProperty); }
			set { SetValue(TopProperty, value); }
		}

		public double Bottom {
			get { return (double)GetValue(BottomProperty); }
			set { SetValue(BottomProperty, value); }
		}

		public double Left {
			get { return (double)GetValue(LeftProperty); }
			set { SetValue(LeftProperty, value); }
		}

		public double Right {
			get { return (double)GetValue(RightProperty); }
			set { SetValue(RightProperty, value); }
		}

		public double ScaleX {
			get { return (double)GetValue(ScaleXProperty); }
			set { SetValue(ScaleXProperty, value); }
		}

		public double ScaleY {
			get { return (double)GetValue(ScaleYProperty); }
			set { SetValue(ScaleYProperty, value); }
		}

		public double EdgeX {
			get { return (double)GetValue(EdgeXProperty); }
			set { SetValue(EdgeXProperty, value); }
		}

		public double EdgeY {
			get { return (double)GetValue(EdgeYProperty); }
			set { SetValue(EdgeYProperty, value); }
		}

		public double MarginRight {
			get { return (double)GetValue(MarginRightProperty); }
			set { SetValue(MarginRightProperty, value); }
		}

		public double MarginBottom {
			get { return (double)GetValue(MarginBottomProperty); }
			set { SetValue(MarginBottomProperty, value); }
		}

		/// <summary>
		/// WPF uses this transform to map coordinates through the effect; in design mode it is an
		/// identity MatrixTransform.
		/// </summary>
		protected override GeneralTransform EffectMapping { get { return _mapping; } }

		private static void HandleMarginRightChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e) { ((Scale9Effect)sender).OnMarginRightChanged(e); }
		/// <summary>
		/// Padding is set only when the value changes, so at the default of 0 it keeps
		/// ShaderEffect's own default.
		/// </summary>
		protected virtual void OnMarginRightChanged(DependencyPropertyChangedEventArgs e) { PaddingRight = MarginRight; }

		private static void HandleMarginBottomChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e) { ((Scale9Effect)sender).OnMarginBottomChanged(e); }
		protected virtual void OnMarginBottomChanged(DependencyPropertyChangedEventArgs e) { PaddingBottom = MarginBottom; }

		internal static class Global {
			private static string _assemblyShortName;
			private static string AssemblyShortName {
				get {
					if (_assemblyShortName == null) {
						// Assembly.ToString gives the full display name; the text before the first
						// comma is the simple name, computed on first access and then cached.
						_assemblyShortName = typeof(Global).Assembly.ToString().Split(',')[0];
					}
					return _assemblyShortName;
				}
			}

			public static Uri MakePackUri(string relativeFile) { var uriString = "pack://application:,,,/" + AssemblyShortName + ";component/" + relativeFile; return new Uri(uriString); }
		}

		private static readonly PixelShader pixelShader;

		static Scale9Effect() {
			// Created once in the static constructor and assigned to every instance.
			pixelShader = new PixelShader() { UriSource = Global.MakePackUri("Scale9Effect.ps") };

		}
		private readonly GeneralTransform _mapping;

		public Scale9Effect() {
			PixelShader = pixelShader;
			// The designer gets an identity transform instead of the live mapping.
			if (!System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
				_mapping = new Scale9EffectMapping(this);
			else
				_mapping = new MatrixTransform();
			// Property-changed callbacks fire only on changes, so each shader-bound property is
			// pushed once here to load its default into the shader registers.
			UpdateShaderValue(InputProperty);
			UpdateShaderValue(TopProperty);
			UpdateShaderValue(BottomProperty);
			UpdateShaderValue(LeftProperty);
			UpdateShaderValue(RightProperty);
			UpdateShaderValue(ScaleXProperty);
			UpdateShaderValue(ScaleYProperty);
			UpdateShaderValue(EdgeXProperty);
			UpdateShaderValue(EdgeYProperty);

		}

		/// <summary>
		/// Maps output points back to input points; its Inverse maps input to output. Both read the
		/// effect's properties on every call, so they need no refresh when Left, ScaleX or the
		/// others change.
		/// </summary>
		private class Scale9EffectMapping : GeneralTransform {
		
			private readonly Scale9Effect _effect;
			private readonly Scale9EffectMappingInverse _inverse;

			public override GeneralTransform Inverse {
				get { return _inverse; }
			}

			public Scale9Effect Effect {
				get { return _effect; }
			}

			private double Left { get { return Effect.Left; } }
			private double Right { get { return Effect.Right; } }
			private double Top { get { return Effect.Top; } }
			private double Bottom { get { return Effect.Bottom; } }

			private double ScaleX { get { return Effect.ScaleX; } }
			private double ScaleY { get { return Effect.ScaleY; } }

			private double EdgeX { get { return Effect.EdgeX; } }
			private double EdgeY { get { return Effect.EdgeY; } }

			public Scale9EffectMapping(Scale9Effect effect) {
				_effect = effect;
				_inverse = new Scale9EffectMappingInverse(this);
			}

			/// <summary>
			/// A Freezable clone gets a new mapping bound to the same effect instance.
			/// </summary>
			protected override System.Windows.Freezable CreateInstanceCore() { return new Scale9EffectMapping(_effect); }

			/// <summary>
			/// Only the top-left and bottom-right corners are mapped, and the result is the
			/// rectangle spanning the two mapped points.
			/// </summary>
			public override Rect TransformBounds(Rect rect) {
				Point p1 = new Point(rect.Left, rect.Top);
				Point p2;
				bool isOk1 = TryTransform(p1, out p2);
				Point p3 = new Point(rect.Right, rect.Bottom);
				Point p4;
				bool isOk2 = TryTransform(p3, out p4);
				return new Rect(p2, p4);
			}

			//It's from Dest to Source
			public override bool TryTransform(Point uv, out Point d) {
				// Each axis falls into one of three bands: the leading edge, the stretched middle,
				// or the trailing edge. With Left 0.25, Right 0.75 and ScaleX 2, the middle spans
				// output 0.25 to 1.25, so x 0.75 maps to (0.75 - 0.25) / 2 + 0.25 = 0.5.
				d = new Point();
				//最左边
				if (uv.X <= this.Left) {
					d.X = uv.X;
				}
				//除去最右边 和 最左边
				else if (uv.X > this.Left && uv.X < (this.Right - this.Left) * this.ScaleX + this.Left) {
					d.X = (uv.X - this.Left) / this.ScaleX + this.Left;
				}
				else {
					// EdgeX limits the output coordinate here, and the method returns before d.Y
					// is set.
					if (uv.X > this.EdgeX)
						return false;
					// The trailing band is shifted but not scaled: with the example values and
					// EdgeX 1.5, x 1.3 maps to 0.75 + (1.3 - 1.25) = 0.8.
					d.X = this.Right + (uv.X - ((this.Right - this.Left) * this.ScaleX + this.Left));
				}

				//最上边
				if (uv.Y <= this.Top) {
					d.Y = uv.Y;
				}
				//除最上边 和 最下边
				else if (uv.Y < (this.Bottom - this.Top) * this.ScaleY + this.Top) {
					d.Y = (uv.Y - this.Top) / this.ScaleY + this.Top;
				}
				else {
					if (uv.Y > EdgeY)
						return false;
					d.Y = this.Bottom + (uv.Y - ((this.Bottom - this.Top) * this.ScaleY + this.Top));
				}

				return true;
			}
		}

		/// <summary>
		/// Maps input points to output points, reversing Scale9EffectMapping inside the edges.
		/// </summary>
		private class Scale9EffectMappingInverse : GeneralTransform {
			private readonly Scale9EffectMapping mapping;

			public override GeneralTransform Inverse {
				get { return mapping; }
			}

			private double Left { get { return mapping.Effect.Left; } }
			private double Right { get { return mapping.Effect.Right; } }
			private double Top { get { return mapping.Effect.Top; } }
			private double Bottom { get { return mapping.Effect.Bottom; } }

			private double ScaleX { get { return mapping.Effect.ScaleX; } }
			private double ScaleY { get { return mapping.Effect.ScaleY; } }

			private double EdgeX { get { return mapping.Effect.EdgeX; } }
			private double EdgeY { get { return mapping.Effect.EdgeY; } }

			public Scale9EffectMappingInverse(Scale9EffectMapping mapping) { this.mapping = mapping; }

			protected override System.Windows.Freezable CreateInstanceCore() { return new Scale9EffectMappingInverse(mapping); }

			public override Rect TransformBounds(Rect rect) {
				Point p1 = new Point(rect.Left, rect.Top);
				Point p2;
				bool isOk1 = TryTransform(p1, out p2);
				Point p3 = new Point(rect.Right, rect.Bottom);
				Point p4;
				bool isOk2 = TryTransform(p3, out p4);
				return new Rect(p2, p4);
			}

			//It's from Source to Dest
			public override bool TryTransform(Point uv, out Point d) {
				// With Left 0.25, Right 0.75 and ScaleX 2, x 0.5 maps to (0.5 - 0.25) * 2 + 0.25 =
				// 0.75, and x 0.8 maps to 1.25 + 0.05 = 1.3, matching the forward mapping.
				d = new Point();
				//最左边
				if (uv.X <= this.Left) {
					d.X = uv.X;
				}
				//除去最右边 和 最左边
				else if (uv.X > this.Left && uv.X < this.Right) {
					d.X = (uv.X - this.Left) * this.ScaleX + this.Left;
				}
				else {
					// Here EdgeX limits the input coordinate, so at the default 1.0 any input x
					// above 1.0 fails.
					if (uv.X > this.EdgeX)
						return false;
					d.X = ((this.Right - this.Left) * this.ScaleX + this.Left) + (uv.X - this.Right);
				}

				//最上边
				if (uv.Y <= this.Top) {
					d.Y = uv.Y;
				}
				//除最上边 和 最下边
				else if (uv.Y < this.Bottom) {
					d.Y = (uv.Y - this.Top) * this.ScaleY + this.Top;
				}
				else {
					if (uv.Y > EdgeY)
						return false;
					d.Y = ((this.Bottom - this.Top) * this.ScaleY + this.Top) + (uv.Y - this.Bottom);
				}
				return true;
			}
		}
	}
}
