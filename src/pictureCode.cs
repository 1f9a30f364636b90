/*
 * Generates a random text code and draws it as a GIF image. get picks characters from strDict with
 * a cryptographic generator, then set creates the bitmap, randomLine adds light gray noise lines
 * and writeStr paints the code with a gradient. The bitmap and Graphics fields hold per-call
 * state, so set must run before the drawing methods, and get disposes both once the image is
 * saved.
 */
using System;
using System.Drawing;
using System.Security.Cryptography;

using System.IO;

namespace PELDELIO.WEB.Library
{
    public class pictureCode
    {
        Bitmap bitmap;
        Graphics picture;

        /// <summary>
        /// Reads the width from pictureSize written as width*height. A missing part, a non-number
        /// or a value beyond Int16 range falls back to 60.
        /// </summary>
        private int w{
            get
            {
                try
                { 
                    string[] strs = pictureSize.Split('*');
                    return Convert.ToInt16(strs[0]);
                }
                catch
                {
                    return 60;
                }
            }
        }

        /// <summary>
        /// Same parsing for the height, taken from the second part.
        /// </summary>
        private int h
        {
            get
            {
                try
                {
                    string[] strs = pictureSize.Split('*');
                    return Convert.ToInt16(strs[1]);
                }
                catch
                {
                    return 60;
                }
            }
        }

        /// <summary>
        /// The default gives an image 80 pixels wide and 25 high.
        /// </summary>
        public string pictureSize = "80*25";
        public Color bgColor = Color.White;
        public int lineCount = 12;
        /// <summary>
        /// rand only places the noise lines; the code characters come from secureRand.
        /// </summary>
        Random rand = new Random();
        static readonly RandomNumberGenerator secureRand = RandomNumberGenerator.Create();
        Font font = new Font("Arial", 15f, FontStyle.Bold | FontStyle.Italic);

        string strDict;

        public pictureCode(string strDict = "1234567890abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ")
        {
            this.strDict = strDict; 
        }

        private static int secureNext(int max)
        {
            byte[] bytes = new byte[4];
            secureRand.GetBytes(bytes);
            // Reduces a random 32-bit value modulo max to an index from 0 to max-1. A max of 0, as
            // from an empty strDict, throws DivideByZeroException.
            return (int)(BitConverter.ToUInt32(bytes, 0) % (uint)max);
        }

        private void set()
        {
            bitmap = new Bitmap(w, h);
            picture = Graphics.FromImage(bitmap);
            picture.Clear(bgColor); 
        }

        private void randomLine()
        {
            for (int i = 0; i < lineCount; i++)
            {
                int x1 = rand.Next(w);
                int x2 = rand.Next(w);
                int y1 = rand.Next(h);
                int y2 = rand.Next(h);
                //画线
                using (var pen = new Pen(Color.LightGray)) picture.DrawLine(pen, x1, y1, x2, y2);
            }
        }

        private void writeStr(string code)
        {
            //渐变刷子
            var brush = new System.Drawing.Drawing2D.LinearGradientBrush(
                new Rectangle(0, 0, w, h),
                Color.Blue,
                Color.Gray,
                1.2f, true
            );
             
            //写字
            picture.DrawString(code, font, brush, 0, 0);
            brush.Dispose();
        }

        public MemoryStream get(out string code, int length = 5)
        {
            char[] chCodes = new char[length];

            //产生随机字符串
            for (int i = 0; i < length; i++)
                chCodes[i] = strDict[secureNext(strDict.Length)];

            code = new string(chCodes);

            set();
            randomLine();
            writeStr(code);

            MemoryStream stream = new MemoryStream();
            bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Gif);
            picture.Dispose();
            bitmap.Dispose();
            // Rewinds the stream so the caller reads the GIF from its start.
            stream.Position = 0;
            return stream;
        }
    }
}
