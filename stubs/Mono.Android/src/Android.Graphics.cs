// Stand-in for Mono.Android's Android.Graphics and Android.Graphics.Drawables: colours, rectangles, bitmaps that keep the
// bytes they were decoded from, and drawables as plain objects (no drawing).
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.Content.Res;

namespace Android.Graphics
{
	public readonly struct Color
	{
		private readonly uint _argb;

		public Color(int argb)
		{
			_argb = (uint)argb;
		}

		public Color(byte r, byte g, byte b, byte a)
		{
			_argb = (uint)(a << 24 | r << 16 | g << 8 | b);
		}

		public byte A => (byte)(_argb >> 24);

		public byte R => (byte)(_argb >> 16);

		public byte G => (byte)(_argb >> 8);

		public byte B => (byte)_argb;

		public static Color Transparent => new Color(0);

		public static Color Black => new Color(unchecked((int)0xFF000000));

		public static Color White => new Color(unchecked((int)0xFFFFFFFF));

		public static Color Gray => new Color(unchecked((int)0xFF888888));

		public static Color DarkGray => new Color(unchecked((int)0xFF444444));

		public int ToArgb()
		{
			return (int)_argb;
		}

		public static implicit operator int(Color color)
		{
			return color.ToArgb();
		}

		public override string ToString()
		{
			return $"#{_argb:X8}";
		}
	}

	public class Rect : Java.Lang.Object
	{
		public Rect()
		{
		}

		public Rect(int left, int top, int right, int bottom)
		{
			Set(left, top, right, bottom);
		}

		public int Left { get; set; }

		public int Top { get; set; }

		public int Right { get; set; }

		public int Bottom { get; set; }

		public void Set(int left, int top, int right, int bottom)
		{
			Left = left;
			Top = top;
			Right = right;
			Bottom = bottom;
		}

		public int Width()
		{
			return Right - Left;
		}

		public int Height()
		{
			return Bottom - Top;
		}

		/// <summary>As in Java: when the rectangles intersect, this one becomes the intersection and true is returned.</summary>
		public bool Intersect(Rect r)
		{
			if (Left < r.Right && r.Left < Right && Top < r.Bottom && r.Top < Bottom)
			{
				Set(Math.Max(Left, r.Left), Math.Max(Top, r.Top), Math.Min(Right, r.Right), Math.Min(Bottom, r.Bottom));
				return true;
			}

			return false;
		}
	}

	public class PorterDuff : Java.Lang.Object
	{
		public sealed class Mode : Java.Lang.Object
		{
			private Mode()
			{
			}

			public static Mode SrcAtop { get; } = new Mode();
		}
	}

	/// <summary>A bitmap of a size; one decoded from bytes keeps them and writes them back when compressed.</summary>
	public class Bitmap : Java.Lang.Object
	{
		private readonly byte[] _encoded;

		private Bitmap(int width, int height, byte[] encoded)
		{
			Width = width;
			Height = height;
			_encoded = encoded;
		}

		public int Width { get; }

		public int Height { get; }

		public static Bitmap CreateBitmap(int width, int height, Config config)
		{
			if (width <= 0 || height <= 0)
			{
				throw new Java.Lang.IllegalArgumentException("width and height must be > 0");
			}

			return new Bitmap(width, height, null);
		}

		internal static Bitmap Decode(byte[] data, int offset, int length)
		{
			if (data == null || length <= 0 || offset < 0 || offset + length > data.Length)
			{
				return null;
			}

			var bytes = data.Skip(offset).Take(length).ToArray();
			var png = bytes.Length >= 24 && bytes[0] == 0x89 && bytes[1] == (byte)'P' && bytes[2] == (byte)'N' && bytes[3] == (byte)'G';
			var jpeg = bytes.Length >= 3 && bytes[0] == 0xFF && bytes[1] == 0xD8 && bytes[2] == 0xFF;
			var gif = bytes.Length >= 10 && bytes[0] == (byte)'G' && bytes[1] == (byte)'I' && bytes[2] == (byte)'F';
			var bmp = bytes.Length >= 26 && bytes[0] == (byte)'B' && bytes[1] == (byte)'M';
			if (png)
			{
				return new Bitmap(ReadBigEndian(bytes, 16), ReadBigEndian(bytes, 20), bytes);
			}

			if (gif)
			{
				return new Bitmap(bytes[6] | bytes[7] << 8, bytes[8] | bytes[9] << 8, bytes);
			}

			if (bmp)
			{
				return new Bitmap(BitConverter.ToInt32(bytes, 18), Math.Abs(BitConverter.ToInt32(bytes, 22)), bytes);
			}

			// A JPEG gets width and height 0, while Android reads its real size, and a WebP image,
			// which Android decodes, gives null here.
			return jpeg ? new Bitmap(0, 0, bytes) : null;
		}

		private static int ReadBigEndian(byte[] bytes, int index)
		{
			return bytes[index] << 24 | bytes[index + 1] << 16 | bytes[index + 2] << 8 | bytes[index + 3];
		}

		/// <summary>Writes the bytes the bitmap was decoded from (a created bitmap has none: nothing is written).</summary>
		public async Task<bool> CompressAsync(CompressFormat format, int quality, Stream stream)
		{
			// Format and quality are not used, so the bytes come out as they were decoded and a
			// JPEG compressed as Png stays JPEG, whereas Android encodes the pixels in the format
			// asked for.
			if (_encoded != null)
			{
				await stream.WriteAsync(_encoded, 0, _encoded.Length);
			}

			return true;
		}

		public sealed class Config : Java.Lang.Object
		{
			private Config()
			{
			}

			public static Config Argb8888 { get; } = new Config();
		}

		public sealed class CompressFormat : Java.Lang.Object
		{
			private CompressFormat()
			{
			}

			public static CompressFormat Png { get; } = new CompressFormat();

			public static CompressFormat Jpeg { get; } = new CompressFormat();
		}
	}

	public static class BitmapFactory
	{
		/// <summary>Null for bytes that are no PNG, JPEG, GIF or BMP image, as Android gives for undecodable data.</summary>
		public static Task<Bitmap> DecodeByteArrayAsync(byte[] data, int offset, int length)
		{
			return Task.FromResult(Bitmap.Decode(data, offset, length));
		}
	}

	public class Canvas : Java.Lang.Object
	{
		public Canvas(Bitmap bitmap)
		{
			Bitmap = bitmap;
		}

		public Bitmap Bitmap { get; }
	}
}

namespace Android.Graphics.Drawables
{
	public enum ShapeType
	{
		Rectangle = 0,
		Oval = 1,
		Line = 2,
		Ring = 3,
	}

	public class Drawable : Java.Lang.Object
	{
		public Rect Bounds { get; } = new Rect();

		public virtual int IntrinsicWidth => -1;

		public virtual int IntrinsicHeight => -1;

		public Color? ColorFilter { get; private set; }

		/// <summary>Each drawable the stand-in hands out is its own instance, so it is already unshared.</summary>
		public Drawable Mutate()
		{
			return this;
		}

		public void SetBounds(int left, int top, int right, int bottom)
		{
			Bounds.Set(left, top, right, bottom);
		}

		public void SetColorFilter(Color color, PorterDuff.Mode mode)
		{
			// The mode is ignored and only the colour is kept, while on Android the mode decides
			// how the colour blends with the drawing.
			ColorFilter = color;
		}
	}

	public class ColorDrawable : Drawable
	{
		public ColorDrawable(Color color)
		{
			Color = color;
		}

		public Color Color { get; }
	}

	public class BitmapDrawable : Drawable
	{
		public BitmapDrawable(Resources res, Bitmap bitmap)
		{
			// The resources are ignored, so the intrinsic size is the bitmap's pixel size, where
			// Android scales it by the resources' density.
			Bitmap = bitmap;
		}

		public Bitmap Bitmap { get; }

		public override int IntrinsicWidth => Bitmap?.Width ?? -1;

		public override int IntrinsicHeight => Bitmap?.Height ?? -1;
	}

	public class GradientDrawable : Drawable
	{
		public ShapeType Shape { get; private set; }

		public float CornerRadius { get; private set; }

		public Color Color { get; private set; }

		public int StrokeWidth { get; private set; }

		public Color StrokeColor { get; private set; }

		public void SetShape(ShapeType shape)
		{
			Shape = shape;
		}

		public void SetCornerRadius(float radius)
		{
			CornerRadius = radius;
		}

		public void SetColor(Color color)
		{
			Color = color;
		}

		public void SetStroke(int width, Color color)
		{
			StrokeWidth = width;
			StrokeColor = color;
		}
	}
}
