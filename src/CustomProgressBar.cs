/*
 * Paints a progress bar itself instead of leaving it to the system. When visual styles are
 * available it draws the track and a filled chunk sized by Value over Maximum, then centers a bold
 * text line over the bar that ends in the rounded percentage.
 */
using System.Drawing;
using System.Windows.Forms;

namespace boostmic7
{
   public  class CustomProgressBar : ProgressBar
    {
        public CustomProgressBar()
        {
            // Without UserPaint the system draws the bar and OnPaint is not called, so the custom
            // chunk and text would never appear.
            SetStyle(ControlStyles.UserPaint, true); // 그리기를 OnPaint 로 받음
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Graphics g = e.Graphics;
            {
                // 퍼센트 계산
                float percent = (float)Value / Maximum * 100;
                if (ProgressBarRenderer.IsSupported) // 막대도 직접 그림
                {
                    ProgressBarRenderer.DrawHorizontalBar(g, ClientRectangle);
                    // The chunk keeps a one-pixel inset on each side. For example, Width 202,
                    // Value 30 and Maximum 100 give 30 percent of 200, so the chunk is 60 pixels
                    // wide.
                    ProgressBarRenderer.DrawHorizontalChunks(g, new Rectangle(1, 1, (int)((ClientSize.Width - 2) * percent / 100), ClientSize.Height - 2));
                }

                // 퍼센트 숫자
                string rightText = $"============================================================{percent:F0}%";

                using (Font textFont = new Font("Arial", 10, FontStyle.Bold))
                {
                    // The text is measured first so it can be centered both across and down the
                    // client area.
                    SizeF textSize = g.MeasureString(rightText, textFont);

                    // 수평 & 수직 중앙 정렬
                    PointF textPoint = new PointF(
                        (ClientSize.Width - textSize.Width) / 2,
                       (ClientSize.Height - textSize.Height) / 2);

                    g.DrawString(rightText, textFont, Brushes.Black, textPoint);

                }
            }
        }

    }
}
