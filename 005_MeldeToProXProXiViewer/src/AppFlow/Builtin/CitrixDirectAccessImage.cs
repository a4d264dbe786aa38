/*
 * Renders a white 438 by 41 pixel bitmap with one labelled box per stage name. The boxes have
 * equal width and 30 pixel gaps, and a right-pointing arrow leads into each box after the first.
 * The default constructor draws the two-stage client-to-server picture.
 */
using System;
using System.Drawing;

namespace MeldeTo.ProX.ProXiViewer.AppFlow.Builtin
{
    /// <summary>
    /// Diagram of a Citrix flow for the wizard's picture box: one box per stage, left to right,
    /// joined by arrows.
    /// </summary>
    public class CitrixDirectAccessImage
    {
        private Image _image;

        public CitrixDirectAccessImage()
            : this("Citrix Client Agent", "Citrix Server Agent")
        {
        }

        public CitrixDirectAccessImage(params String[] stages)
        {
            Bitmap bmp = new Bitmap(438, 41);
            using (Graphics g = Graphics.FromImage(bmp))
            using (Font font = new Font("Microsoft Sans Serif", 8.25F))
            using (StringFormat sf = new StringFormat())
            {
                g.Clear(Color.White);
                sf.Alignment = StringAlignment.Center;
                sf.LineAlignment = StringAlignment.Center;
                int gap = 30;
                // Shares the width left after the 4 pixel margins and the gaps equally among the
                // stages: two stages give (438-8-30)/2 = 200, and three give 370/3 = 123 by
                // integer division.
                int w = (bmp.Width - 8 - gap * (stages.Length - 1)) / stages.Length;
                for (int i = 0; i < stages.Length; i++)
                {
                    Rectangle box = new Rectangle(4 + i * (w + gap), 4, w, bmp.Height - 9);
                    g.FillRectangle(Brushes.AliceBlue, box);
                    g.DrawRectangle(Pens.SteelBlue, box);
                    g.DrawString(stages[i], font, Brushes.Black, box, sf);
                    if (i > 0)
                    {
                        int y = box.Top + box.Height / 2;
                        // The line spans the gap from the previous box's right edge, 2 pixels in
                        // at each end, and a 6 pixel arrowhead ends at this box.
                        g.DrawLine(Pens.SteelBlue, box.Left - gap + 2, y, box.Left - 2, y);
                        g.FillPolygon(Brushes.SteelBlue, new Point[] { new Point(box.Left - 2, y), new Point(box.Left - 8, y - 4), new Point(box.Left - 8, y + 4) });
                    }
                }
            }
            _image = bmp;
        }

        public Image Image
        {
            get { return _image; }
        }
    }
}
