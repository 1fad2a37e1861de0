// Stand-in for the BarcodeLib library, which no registry here serves: Barcode.Encode draws the real Code 39
// bars of the data, between the start and stop characters.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace BarcodeLib
{
    public enum TYPE { CODE39 }

    public class Barcode
    {
        // Each character is five bars and four spaces, bar first; 'w' marks a wide element, 'n' a narrow one.
        private static readonly Dictionary<char, string> Code39 = new Dictionary<char, string>
        {
            ['0'] = "nnnwwnwnn", ['1'] = "wnnwnnnnw", ['2'] = "nnwwnnnnw", ['3'] = "wnwwnnnnn", ['4'] = "nnnwwnnnw",
            ['5'] = "wnnwwnnnn", ['6'] = "nnwwwnnnn", ['7'] = "nnnwnnwnw", ['8'] = "wnnwnnwnn", ['9'] = "nnwwnnwnn",
            ['A'] = "wnnnnwnnw", ['B'] = "nnwnnwnnw", ['C'] = "wnwnnwnnn", ['D'] = "nnnnwwnnw", ['E'] = "wnnnwwnnn",
            ['F'] = "nnwnwwnnn", ['G'] = "nnnnnwwnw", ['H'] = "wnnnnwwnn", ['I'] = "nnwnnwwnn", ['J'] = "nnnnwwwnn",
            ['K'] = "wnnnnnnww", ['L'] = "nnwnnnnww", ['M'] = "wnwnnnnwn", ['N'] = "nnnnwnnww", ['O'] = "wnnnwnnwn",
            ['P'] = "nnwnwnnwn", ['Q'] = "nnnnnnwww", ['R'] = "wnnnnnwwn", ['S'] = "nnwnnnwwn", ['T'] = "nnnnwnwwn",
            ['U'] = "wwnnnnnnw", ['V'] = "nwwnnnnnw", ['W'] = "wwwnnnnnn", ['X'] = "nwnnwnnnw", ['Y'] = "wwnnwnnnn",
            ['Z'] = "nwwnwnnnn", ['-'] = "nwnnnnwnw", ['.'] = "wwnnnnwnn", [' '] = "nwwnnnwnn", ['$'] = "nwnwnwnnn",
            ['/'] = "nwnwnnnwn", ['+'] = "nwnnnwnwn", ['%'] = "nnnwnwnwn", ['*'] = "nwnnwnwnn",
        };

        private const int WideWidth = 3;

        /// <summary>Draws the bars of "*data*" across width by height; a character outside Code 39 throws.</summary>
        public Image Encode(TYPE type, string data, Color foreColor, Color backColor, int width, int height)
        {
            var widths = new List<int>();
            foreach (char c in "*" + data + "*")
            {
                string pattern;
                if (!Code39.TryGetValue(c, out pattern))
                    throw new ArgumentException("Code 39 cannot encode the character '" + c + "'.", nameof(data));
                if (widths.Count > 0)
                    widths.Add(1); // the narrow gap between two characters
                foreach (char element in pattern)
                    widths.Add(element == 'w' ? WideWidth : 1);
            }

            float unitWidth = (float)width / widths.Sum();
            var image = new Bitmap(width, height);
            using (Graphics graphics = Graphics.FromImage(image))
            using (var brush = new SolidBrush(foreColor))
            {
                graphics.Clear(backColor);
                float x = 0;
                for (int i = 0; i < widths.Count; i++)
                {
                    if (i % 2 == 0) // bars stand at the even places, the gaps between characters at odd ones
                        graphics.FillRectangle(brush, x, 0, widths[i] * unitWidth, height);
                    x += widths[i] * unitWidth;
                }
            }
            return image;
        }
    }
}
