using System.Drawing;
using System.Windows.Forms;

namespace boostmic7
{
   public  class CustomProgressBar : ProgressBar
    {
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            using (Graphics g = Graphics.FromHwnd(Handle))
            {
                // 퍼센트 계산
                float percent = (float)Value / Maximum * 100;

                // 퍼센트 숫자
                string rightText = $"============================================================{percent:F0}%";

                using (Font textFont = new Font("Arial", 10, FontStyle.Bold))
                {
                    SizeF textSize = g.MeasureString(rightText, textFont);

                    // 수평 & 수직 중앙 정렬
                    PointF textPoint = new PointF(
                        (ClientSize.Width - textSize.Width) / 2,
                       (ClientSize.Height - textSize.Height) / 2);

                    PointF textshadow = new PointF(0, 100);
                    g.DrawString(rightText, textFont, Brushes.Black, textPoint);

                }
            }
        }

    }
}
