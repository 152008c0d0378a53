using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace pelbeDex.Apps.Resizer.UserControls
{ 
	/// <summary>
	/// Button that draws its image through the themed common-controls image list when available,
	/// and otherwise falls back to the standard WinForms Image property.
	/// </summary>
	public class ImageAlignButton : System.Windows.Forms.Button
	{
		/// <summary>
		/// Layout must match the Win32 BUTTON_IMAGELIST structure field for field, because it is
		/// passed by reference to SendMessage.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		private struct ButtonImageListInfo
		{   
			public IntPtr ImageListHandle;
			/// <summary>
			/// Field order Left, Top, Right, Bottom matches a Win32 RECT.
			/// </summary>
			public ButtonMargin Margin;
			public int Align;
		}
		[StructLayout(LayoutKind.Sequential)]
		private struct DllVersionInfo
		{
			public int Size;
			public int MajorVersion;
			public int MinorVersion;		
			public int BuildNumber;
			public int PlatformId;
		}
		public struct ButtonMargin
		{
			public int Left;
			public int Top;
			public int Right;
			public int Bottom;
		}
		[DllImport("user32.dll", CharSet =CharSet.Auto)]
		static extern int SendMessage( IntPtr hWnd, int msg, int wParam, ref ButtonImageListInfo lParam);
		[DllImport("comctl32.dll", EntryPoint = "DllGetVersion")]
		static extern int GetCommonControlDLLVersion(ref DllVersionInfo dvi);
		/// <summary>
		/// Message that hands the image list to the native button.
		/// </summary>
		const int BCM_SETIMAGELIST = 0x1602;
 
		public ImageAlignButton() 
		{
			// The themed path in SetImage runs only while FlatStyle is System.
			FlatStyle  = FlatStyle.System;
		}

		public void SetImage(Bitmap image)
		{
			Bitmap[] img = {image};
			SetImage(img, ButtonImageSide.Center, 0, 0, 0, 0);
		}

		public void SetImage(Bitmap image, ButtonImageSide aligned)
		{
			Bitmap[] img = {image};
			SetImage(img, aligned, 0, 0, 0, 0);
		}

		public void SetImage(Bitmap image, ButtonImageSide aligned, int left, int top, int right, int bottom)
		{
			Bitmap[] img = {image};
			SetImage(img, aligned, left, top, right, bottom);
		}

		public void SetImage(Bitmap normalImage, Bitmap hotImage, Bitmap pressedImage, Bitmap focusedImage, Bitmap disabledImage)
		{
			Bitmap[] imgs = {normalImage, hotImage,pressedImage, focusedImage, disabledImage};
			SetImage(imgs, ButtonImageSide.Center, 0, 0, 0, 0);
		}

		public void SetImage(Bitmap normalImage, Bitmap hotImage, Bitmap pressedImage, Bitmap focusedImage, Bitmap disabledImage, ButtonImageSide aligned)
		{
			Bitmap[] imgs = {normalImage, hotImage,pressedImage, focusedImage, disabledImage};
			SetImage(imgs, aligned, 0, 0, 0, 0);
		}

		public void SetImage(Bitmap normalImage, Bitmap hotImage, Bitmap pressedImage, Bitmap focusedImage, Bitmap disabledImage, ButtonImageSide aligned, int left, int top, int right, int bottom)
		{
			Bitmap[] imgs = {normalImage, hotImage,pressedImage, focusedImage, disabledImage};
			SetImage(imgs, aligned, left, top, right, bottom);
		}

		/// <summary>
		/// Bitmaps larger than the button, and any of another size than the first after that, may be
		/// replaced with scaled copies inside the caller's array.
		/// </summary>
		public void SetImage(Bitmap[] images, ButtonImageSide aligned, int left, int top, int right, int bottom)
		{
			// A value below zero means not yet queried; the DLL version is read once per instance.
			if(commonControlsVersion < 0) 
			{
				DllVersionInfo ver= new DllVersionInfo();
				ver.Size = Marshal.SizeOf(typeof(DllVersionInfo));
				GetCommonControlDLLVersion(ref  ver); 
				commonControlsVersion= ver.MajorVersion;
			}

			// Common controls version 6 and later can draw an image list on a themed button; other
			// versions take the fallback below.
			if ((commonControlsVersion >= 6) && (FlatStyle == FlatStyle.System))
			{
				// For windows XP we can render the image on the button directly and make use
				// of the themes to render the button background.
				ButtonMargin margin = new ButtonMargin();

				margin.Left = left;
				margin.Top = top;
				margin.Right = right;
				margin.Bottom = bottom;

				ButtonImageListInfo lp = new ButtonImageListInfo();
				lp.Margin = margin;
				// ButtonImageSide values 0 to 4 follow the native left, right, top, bottom, center
				// alignment codes.
				lp.Align = (int) aligned;
				// Storing the list in the ImageList property keeps a reference to it, so the
				// handle sent below stays valid.
				ImageList = CreateImageList(images);
				lp.ImageListHandle = ImageList.Handle;

				// Set the image list
				SendMessage(Handle, BCM_SETIMAGELIST, 0, ref lp);
			}
			else
			{
				// WinForms does not draw the Image property while FlatStyle is System, so the
				// style is switched first.
				FlatStyle = FlatStyle.Standard;
				// Only the first image is used; an empty array leaves the current image in place.
				if (images.Length >0) Image = images[0];
				switch (aligned)
				{
					case ButtonImageSide.Bottom: ImageAlign = ContentAlignment.BottomCenter; break;
					case ButtonImageSide.Left: ImageAlign = ContentAlignment.MiddleLeft; break;
					case ButtonImageSide.Right: ImageAlign = ContentAlignment.MiddleRight; break;
					case ButtonImageSide.Top: ImageAlign = ContentAlignment.TopCenter; break;
					case ButtonImageSide.Center: ImageAlign = ContentAlignment.MiddleCenter; break;
				}
			}
		}

		private System.Windows.Forms.ImageList CreateImageList(Bitmap[] images) 
		{
			System.Windows.Forms.ImageList il= new System.Windows.Forms.ImageList();
			il.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			if (images.Length >0)
			{
				int h,w;
				for(int i=0; i<images.Length;i++) 
				{
					// Each image must fit within the button's size, capped at 256 in each
					// dimension.
					h = Height;
					w = Width;

					if (h>256) h=256;
					if (w>256) w=256;

					if((images[i].Width>w) || (images[i].Height>h) )
					{
						double hr, wr, sr;
						wr= (double)w/(double)(images[i].Width);
						hr= (double)h/(double)(images[i].Height);
						// The smaller ratio keeps the aspect ratio. For a 32x21 button and a 48x48
						// image: wr 0.667, hr 0.4375, so the result is 21x21.
						if (wr<hr) sr=wr; else sr=hr;
						int w2= (int)(images[i].Width * sr);
						int h2= (int)(images[i].Height * sr);
						Bitmap newImg= new Bitmap(w2,h2);
						Graphics g = Graphics.FromImage(newImg);
						g.InterpolationMode= System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
						g.DrawImage(images[i],0,0,w2,h2);
						g.Dispose();
						images[i]=newImg;
					}
				}
				// All entries in the list share the size of the first image after scaling.
				il.ImageSize = new Size(images[0].Width, images[0].Height);

				for (int j=0; j <images.Length;j++)
				{
					// A state image of another size is scaled to the list's size, so the copy below
					// reads and writes the same area.
					if (images[j].Size != il.ImageSize) images[j] = new Bitmap(images[j], il.ImageSize);
					il.Images.Add(images[j]);
					// Modify the Alpha channel on the new image to make it blend nicely
					// with the button
					Bitmap bmp = (Bitmap)il.Images[il.Images.Count-1];
					System.Drawing.Rectangle srcBounds = new System.Drawing.Rectangle(new Point(0,0), images[j].Size);
					// Both bitmaps are locked as 32bpp ARGB, so every pixel is one int and alpha
					// is kept.
					System.Drawing.Imaging.BitmapData srcData = images[j].LockBits(srcBounds, System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
					System.Drawing.Imaging.BitmapData dstData = bmp.LockBits(srcBounds, System.Drawing.Imaging.ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
					try
					{
						unsafe
						{
							// These two int pointers point to the start of the actual bitmap
							// Image size can be retrieved by bmp.Width, bmp.Height
							int* srcRow = (int*)srcData.Scan0;
							int* dstRow = (int*)dstData.Scan0;
							for (int row=0; row < bmp.Height;row++)
							{
								for (int column=0; column < bmp.Width;column++)
								{
									// Copy the source pixel, alpha included
									dstRow[column] = srcRow[column];
								}
								// Advance to the next row
								srcRow += srcData.Stride >> 2;
								// Stride is in bytes; shifting right by 2 turns it into an int
								// count, which skips any row padding.
								dstRow += dstData.Stride >> 2;
							}
						}
					}
					finally
					{
						// Unlocking in finally keeps both bitmaps usable if the copy throws.
						bmp.UnlockBits(dstData);
						images[j].UnlockBits(srcData);
					}
					// The indexer gave a copy, so the copy with the alpha replaces the list's image.
					il.Images[il.Images.Count-1] = bmp;
					bmp.Dispose();
				}
			}
			return il;
		}

		public enum ButtonImageSide 
		{
			Left= 0,
			Right= 1,
			Top= 2,
			Bottom=3,
			Center=4,			
		}
		/// <summary>
		/// -1 means the version has not been read yet.
		/// </summary>
		int commonControlsVersion= -1;
	}
}
