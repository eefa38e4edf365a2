using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SOSRemote_Admin
{
    public partial class Form1 : Form
    {
        private static readonly Color L_CIANO = Color.FromArgb(0, 200, 230);
        private static readonly Color L_CARTAO = Color.FromArgb(32, 44, 62);

        private readonly float layoutK = 1f; // escala do ecrã: 1 a 96 dpi
        private Bitmap layoutFundo;
        private readonly System.Windows.Forms.Timer layoutTimerPasso = new System.Windows.Forms.Timer() { Interval = 300 };
        private readonly Panel[] layoutPassos;
        private int layoutPassoAtual;

        public Form1()
        {
            using (var g = CreateGraphics()) layoutK = g.DpiX / 96f;
            Text = "SOSRemote Admin";
            ClientSize = new Size(460, 250);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            BackColor = Color.FromArgb(22, 30, 43);
            ForeColor = Color.White;

            var abrir = new Button() { Text = Idioma.T("Abrir clientes", "Open clients"), FlatStyle = FlatStyle.Flat, BackColor = Color.FromArgb(48, 64, 88), Size = new Size(180, 34) };
            abrir.FlatAppearance.BorderSize = 0;
            abrir.Click += (s, e) => new FormHistorico().Show(this);
            layoutPassos = new[]
            {
                LayoutPasso(1, Idioma.T("O seu endereço Radmin VPN", "Your Radmin VPN address"),
                    new Label() { Text = LayoutLerRadmin() ?? Idioma.T("Radmin VPN não encontrado.", "Radmin VPN not found."), Font = new Font(Font.FontFamily, 14f, FontStyle.Bold), AutoSize = true }),
                LayoutPasso(2, Idioma.T("Os seus clientes guardados", "Your saved clients"), abrir)
            };
            LayoutBarraHover(abrir);

            // cada tick mostra o passo seguinte; pára depois do último
            layoutTimerPasso.Tick += (s, e) =>
            {
                layoutPassos[layoutPassoAtual++].Visible = true;
                if (layoutPassoAtual == layoutPassos.Length) layoutTimerPasso.Stop();
            };
            Shown += (s, e) => LayoutAnimarPasso();
            Scale(new SizeF(layoutK, layoutK));
        }

        // cartão de um passo numerado, escondido até a animação o mostrar
        private Panel LayoutPasso(int n, string titulo, Control conteudo)
        {
            var p = new Panel() { Bounds = new Rectangle(20, 20 + (n - 1) * 110, 420, 96), BackColor = L_CARTAO, Visible = false };
            p.Controls.Add(new Label() { Text = n.ToString(), Font = new Font(Font.FontFamily, 18f, FontStyle.Bold), ForeColor = L_CIANO, Bounds = new Rectangle(10, 10, 36, 40) });
            p.Controls.Add(new Label() { Text = titulo, ForeColor = Color.FromArgb(160, 172, 190), Bounds = new Rectangle(52, 14, 360, 20) });
            conteudo.Location = new Point(52, 44);
            p.Controls.Add(conteudo);
            Controls.Add(p);
            return p;
        }

        // fundo em degradê do tamanho da área do cliente
        private void LayoutPrepararFundo()
        {
            layoutFundo = new Bitmap(ClientSize.Width, ClientSize.Height);
            using (var g = Graphics.FromImage(layoutFundo))
            using (var br = new LinearGradientBrush(ClientRectangle, BackColor, Color.FromArgb(12, 64, 92), 45f))
                g.FillRectangle(br, ClientRectangle);
        }
    }
}
