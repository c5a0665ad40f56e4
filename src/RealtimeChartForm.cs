using System;
using System.Drawing;
using System.Windows.Forms;

namespace KSOC_USB_Tools
{
    /// <summary>
    /// A window that plots the last frame of the two mass-data channels given to setData: CH1 in
    /// blue, CH2 in red, scaled to the frame's largest sample.
    /// </summary>
    public partial class RealtimeChartForm : Form
    {
        private short[] ch1 = new short[0];
        private short[] ch2 = new short[0];

        private Boolean m_CloseEnabled = false;

        public RealtimeChartForm(Form owner)
        {
            InitializeComponent();
            this.ResizeRedraw = true;
            this.Owner = owner;
        }

        public void setData(short[] ch1, short[] ch2)
        {
            this.ch1 = ch1;
            this.ch2 = ch2;
            this.Invalidate();
        }

        /// <summary>
        /// Lets the next Close() close the window. Until then closing it only hides it, so that
        /// the owner's timer may go on handing it frames.
        /// </summary>
        public void setClose()
        {
            m_CloseEnabled = true;
        }

        private void RealtimeChartForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!m_CloseEnabled && e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Hide();
            }
        }

        private void RealtimeChartForm_Paint(object sender, PaintEventArgs e)
        {
            int max = 1;
            foreach (short sample in ch1)
            {
                max = Math.Max(max, Math.Abs((int)sample));
            }
            foreach (short sample in ch2)
            {
                max = Math.Max(max, Math.Abs((int)sample));
            }

            Rectangle area = this.ClientRectangle;
            area.Inflate(-10, -10);
            e.Graphics.DrawLine(Pens.Gray, area.Left, area.Top + area.Height / 2, area.Right, area.Top + area.Height / 2);
            DrawChannel(e.Graphics, Pens.Blue, ch1, area, max);
            DrawChannel(e.Graphics, Pens.Red, ch2, area, max);
        }

        private void DrawChannel(Graphics graphics, Pen pen, short[] samples, Rectangle area, int max)
        {
            if (samples == null || samples.Length < 2)
            {
                return;
            }

            PointF[] points = new PointF[samples.Length];
            for (int i = 0; i < samples.Length; i++)
            {
                points[i] = new PointF(area.Left + (float)area.Width * i / (samples.Length - 1),
                    area.Top + area.Height / 2f - (float)area.Height / 2 * samples[i] / max);
            }
            graphics.DrawLines(pen, points);
        }
    }
}
