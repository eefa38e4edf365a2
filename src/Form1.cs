using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SOSRemote_Admin
{
    public partial class Form1
    {
        // --- estilo: fundo com imagem + barra ciano animada + animação dos passos ---

        // lê o IP do Radmin local; null se falhar
        private static string LayoutLerRadmin()
        {
            // Any exception becomes null, so callers must handle null.
            try { return CodigoLigacao.IPRadminLocal(); } catch { return null; }
        }

        // inicia a animação dos passos
        private void LayoutAnimarPasso()
        {
            if (layoutTimerPasso != null) layoutTimerPasso.Start();
        }

        // barra ciano animada no hover do botão
        private void LayoutBarraHover(Button b)
        {
            float p = 0;
            bool dentro = false;
            var t = new System.Windows.Forms.Timer() { Interval = 15 };
            t.Tick += (s, e) =>
            {
                // Each 15 ms tick moves progress by 0.15, so a full grow or shrink takes 7 ticks.
                // The timer stops once progress is clamped at either end.
                p += dentro ? 0.15f : -0.15f;
                if (p >= 1f) { p = 1f; t.Stop(); }
                if (p <= 0f) { p = 0f; t.Stop(); }
                b.Invalidate();
            };
            b.MouseEnter += (s, e) => { dentro = true; t.Start(); };
            b.MouseLeave += (s, e) => { dentro = false; t.Start(); };
            b.Paint += (s, e) =>
            {
                if (p <= 0) return;
                try
                {
                    // Bar is 55% of the button height, scaled by progress and centred vertically.
                    // For example, a 40 px button at p = 1 gives a 22 px bar starting at y = 9.
                    float h = b.Height * 0.55f * p;
                    using (var br = new SolidBrush(L_CIANO))
                        e.Graphics.FillRectangle(br, 0, (b.Height - h) / 2f, 3 * layoutK, h);
                }
                catch { }
            };
            b.Disposed += (s, e) => { try { t.Dispose(); } catch { } };
        }

        // === OnPaintBackground: desenha layoutFundo no fundo (sobrepõe o BackColor sólido) ===
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // The background is prepared on first paint. If preparation fails, the solid BackColor
            // is painted instead.
            if (layoutFundo == null) { try { LayoutPrepararFundo(); } catch { } }
            if (layoutFundo != null)
            {
                try { e.Graphics.DrawImageUnscaled(layoutFundo, 0, 0); } catch { base.OnPaintBackground(e); }
            }
            else base.OnPaintBackground(e);
        }
    }
}
