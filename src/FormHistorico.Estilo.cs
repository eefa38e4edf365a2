/*
 * Custom-draws the history list and fades the form in when it opens. Each list entry's text holds
 * a name and an IP address separated by '|'. The entry is painted as a row with a coloured circle
 * showing the name's initial, the name on the left and the IP right-aligned. The drawing reads
 * shared style fields for colours, fonts and the hovered row index (estiloHover). EstiloFadeIn
 * drives Opacity up to 1.0 with a WinForms timer kept in estiloFadeTimer.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace SOSRemote_Admin
{
    public partial class FormHistorico : Form
    {
        // Paleta premium
        private static readonly Color H_ESCURO = Color.FromArgb(22, 30, 43);
        private static readonly Color H_CAMPO_ESCURO = Color.FromArgb(36, 48, 66);
        private static readonly Color H_FUNDO = Color.FromArgb(243, 245, 248);
        private static readonly Color H_BORDA = Color.FromArgb(222, 227, 234);
        private static readonly Color H_TEXTO = Color.FromArgb(28, 36, 48);
        private static readonly Color H_CINZA = Color.FromArgb(108, 118, 132);

        /// <summary>
        /// Owner-draw handler for the ListBox, called once per visible row, with the row chosen by
        /// e.Index.
        /// </summary>
        private void EstiloDesenharItem(object sender, DrawItemEventArgs e)
        {
            try
            {
                ListBox lb = (ListBox)sender;
                Graphics g = e.Graphics;

                Rectangle bounds = e.Bounds;

                // An index of -1 (for example, an empty list) or one past the end only gets the
                // list's back colour, so nothing is left unpainted.
                if (e.Index < 0 || e.Index >= lb.Items.Count)
                {
                    using (SolidBrush back = new SolidBrush(lb.BackColor))
                    {
                        g.FillRectangle(back, bounds);
                    }
                    return;
                }

                bool selecionado =
                    (e.State & DrawItemState.Selected) == DrawItemState.Selected;

                bool hover = e.Index == estiloHover;

                // The background is chosen in priority order: a selected row is blue, then a
                // hovered row is light blue, then even rows are white and odd rows are near-white,
                // giving stripes.
                Color backgroundColor =
                    selecionado
                    ? estiloAzul
                    : hover
                        ? Color.FromArgb(225, 238, 250)
                        : e.Index % 2 == 0
                            ? Color.White
                            : Color.FromArgb(247, 249, 252);

                Color nomeColor =
                    selecionado
                    ? Color.White
                    : estiloEscuro;

                Color ipColor =
                    selecionado
                    ? Color.FromArgb(210, 230, 248)
                    : Color.FromArgb(110, 120, 135);

                using (SolidBrush back = new SolidBrush(backgroundColor))
                {
                    g.FillRectangle(back, bounds);
                }

                string texto = lb.Items[e.Index].ToString();
                string nome = texto;
                string ip = "";

                // Only the first '|' splits the text, so "A|B|C" gives name "A" and IP "B|C". Text
                // without '|' is all name, with an empty IP.
                int separador = texto.IndexOf('|');

                if (separador >= 0)
                {
                    nome = texto.Substring(0, separador);
                    ip = texto.Substring(separador + 1);
                }

                // The circle leaves 6 px above and below it. A 40 px row gives a 28 px circle at
                // X+10, Y+6.
                int tamanhoCirculo = bounds.Height - 12;

                Rectangle circulo = new Rectangle(
                    bounds.X + 10,
                    bounds.Y + 6,
                    tamanhoCirculo,
                    tamanhoCirculo
                );

                g.SmoothingMode = SmoothingMode.AntiAlias;

                using (SolidBrush coresCirculo =
                    new SolidBrush(
                        selecionado
                        ? Color.White
                        : estiloAzul))
                {
                    g.FillEllipse(coresCirculo, circulo);
                }

                // Smoothing is reset after the ellipse so the separator line drawn later is not
                // antialiased.
                g.SmoothingMode = SmoothingMode.Default;

                // A blank or whitespace-only name shows "?" instead of an initial.
                string inicial =
                    nome.Trim().Length > 0
                    ? nome.Trim().Substring(0, 1).ToUpper()
                    : "?";

                TextRenderer.DrawText(
                    g,
                    inicial,
                    estiloFonteInicial,
                    circulo,
                    selecionado
                        ? estiloAzul
                        : Color.White,
                    TextFormatFlags.HorizontalCenter |
                    TextFormatFlags.VerticalCenter |
                    TextFormatFlags.NoPrefix
                );

                // circulo.Right is absolute, so the width subtracts the left offset too. With X=0,
                // Width=500 and Height=40, the circle ends at 38, the name spans 48 to 310, and
                // the IP box spans 310 to 485.
                Rectangle retanguloNome =
                    new Rectangle(
                        circulo.Right + 10,
                        bounds.Y,
                        bounds.Width - circulo.Right - 200,
                        bounds.Height
                    );

                Rectangle retanguloIP =
                    new Rectangle(
                        bounds.Right - 190,
                        bounds.Y,
                        175,
                        bounds.Height
                    );

                TextRenderer.DrawText(
                    g,
                    nome,
                    estiloFonteNome,
                    retanguloNome,
                    nomeColor,
                    TextFormatFlags.VerticalCenter |
                    TextFormatFlags.EndEllipsis |
                    TextFormatFlags.NoPrefix
                );

                TextRenderer.DrawText(
                    g,
                    ip,
                    estiloFonteIP,
                    retanguloIP,
                    ipColor,
                    TextFormatFlags.VerticalCenter |
                    TextFormatFlags.Right |
                    TextFormatFlags.NoPrefix
                );

                // The separator is inset 10 px from each side and is skipped on the selected row,
                // so the blue fill stays unbroken.
                if (!selecionado)
                {
                    using (Pen linha =
                        new Pen(Color.FromArgb(230,234,240)))
                    {
                        g.DrawLine(
                            linha,
                            bounds.X + 10,
                            bounds.Bottom - 1,
                            bounds.Right - 10,
                            bounds.Bottom - 1
                        );
                    }
                }
            }
            catch
            {
                // If drawing fails, the default background is tried instead. Its own errors are
                // swallowed so the paint event never throws.
                try
                {
                    e.DrawBackground();
                }
                catch { }
            }
        }
        /// <summary>
        /// Creates and starts a timer that raises Opacity by 0.08 every 15 ms. From 0 it takes 13
        /// ticks (about 195 ms), because the 13th step reaches 1.04 and is clamped to 1.0.
        /// </summary>
        private void EstiloFadeIn()
        {
            estiloFadeTimer = new System.Windows.Forms.Timer();
            estiloFadeTimer.Interval = 15;

            estiloFadeTimer.Tick += (s, e) =>
            {
                try
                {
                    double valorOpacidade = this.Opacity + 0.08;
                    if (valorOpacidade >= 1.0)
                    {
                        this.Opacity = 1.0;
                        estiloFadeTimer.Stop();
                    }
                    else
                    {
                        this.Opacity = valorOpacidade;
                    }
                }
                catch
                {
                    // On any error the timer is stopped and the form is made fully opaque, so it
                    // is never left translucent.
                    try { estiloFadeTimer.Stop(); this.Opacity = 1.0; } catch { }
                }
            };

            estiloFadeTimer.Start();
        }


    }
}
