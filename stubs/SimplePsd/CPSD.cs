// Replaces the outside SimplePsd library: only the members Exportppt calls. It reads the merged
// image of an 8-bit RGB or greyscale Photoshop file, raw or RLE (PackBits) compressed.
namespace SimplePsd
{
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Text;

    public class CPSD
    {
        private Bitmap bitmap;
        private int compression;

        public int Load(string file)
        {
            try
            {
                using (BinaryReader reader = new BinaryReader(File.OpenRead(file)))
                {
                    if ((Encoding.ASCII.GetString(reader.ReadBytes(4)) != "8BPS") || (ReadInt(reader, 2) != 1))
                    {
                        return 1;
                    }
                    reader.BaseStream.Seek(6, SeekOrigin.Current);
                    int channels = ReadInt(reader, 2);
                    int height = ReadInt(reader, 4);
                    int width = ReadInt(reader, 4);
                    int depth = ReadInt(reader, 2);
                    int mode = ReadInt(reader, 2);
                    if ((depth != 8) || ((mode != 1) && (mode != 3)))
                    {
                        return 2;
                    }
                    // colour mode data, image resources, layer and mask information
                    for (int i = 0; i < 3; i++)
                    {
                        reader.BaseStream.Seek(ReadInt(reader, 4), SeekOrigin.Current);
                    }
                    this.compression = ReadInt(reader, 2);
                    if (this.compression > 1)
                    {
                        return 3;
                    }
                    if (this.compression == 1)
                    {
                        reader.BaseStream.Seek(2L * channels * height, SeekOrigin.Current);
                    }
                    byte[][] planes = new byte[channels][];
                    for (int c = 0; c < channels; c++)
                    {
                        planes[c] = (this.compression == 0) ? reader.ReadBytes(width * height) : Unpack(reader, width * height);
                    }
                    int g = (mode == 3) ? 1 : 0;
                    int b = (mode == 3) ? 2 : 0;
                    this.bitmap = new Bitmap(width, height, PixelFormat.Format24bppRgb);
                    BitmapData data = this.bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
                    byte[] row = new byte[data.Stride];
                    for (int y = 0; y < height; y++)
                    {
                        for (int x = 0; x < width; x++)
                        {
                            int i = (y * width) + x;
                            row[3 * x] = planes[b][i];
                            row[(3 * x) + 1] = planes[g][i];
                            row[(3 * x) + 2] = planes[0][i];
                        }
                        Marshal.Copy(row, 0, data.Scan0 + (y * data.Stride), data.Stride);
                    }
                    this.bitmap.UnlockBits(data);
                    return 0;
                }
            }
            catch (Exception)
            {
                return -1;
            }
        }

        public int GetCompression()
        {
            return this.compression;
        }

        public IntPtr GetHBitmap()
        {
            return this.bitmap.GetHbitmap();
        }

        private static int ReadInt(BinaryReader reader, int size)
        {
            int value = 0;
            for (int i = 0; i < size; i++)
            {
                value = (value << 8) | reader.ReadByte();
            }
            return value;
        }

        private static byte[] Unpack(BinaryReader reader, int count)
        {
            byte[] plane = new byte[count];
            int i = 0;
            while (i < count)
            {
                int n = reader.ReadSByte();
                if (n >= 0)
                {
                    reader.ReadBytes(n + 1).CopyTo(plane, i);
                    i += n + 1;
                }
                else if (n != -128)
                {
                    byte value = reader.ReadByte();
                    for (int j = 0; j <= -n; j++)
                    {
                        plane[i++] = value;
                    }
                }
            }
            return plane;
        }
    }
}
