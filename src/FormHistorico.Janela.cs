using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace SOSRemote_Admin
{
    public partial class FormHistorico
    {
        // clientes guardados ao lado do programa, uma linha "nome|ip" por cliente
        private static readonly string hFicheiro = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "clientes.txt");

        private readonly Color estiloAzul = Color.FromArgb(0, 120, 212);
        private readonly Color estiloEscuro = H_TEXTO;
        private readonly Font estiloFonteInicial = new Font(FontFamily.GenericSansSerif, 11f, FontStyle.Bold);
        private readonly Font estiloFonteNome = new Font(FontFamily.GenericSansSerif, 10f, FontStyle.Bold);
        private readonly Font estiloFonteIP = new Font(FontFamily.GenericMonospace, 9.5f);
        private System.Windows.Forms.Timer estiloFadeTimer;
        private int estiloHover = -1;

        private readonly List<string> hClientes = new List<string>();
        private readonly ListBox listBox1 = new ListBox() { Bounds = new Rectangle(24, 134, 500, 322), DrawMode = DrawMode.OwnerDrawFixed, ItemHeight = 40, IntegralHeight = false, BorderStyle = BorderStyle.None, BackColor = Color.White };
        private readonly TextBox txtPesquisa = new TextBox() { Bounds = new Rectangle(24, 100, 500, 24) };
        private readonly Label hVazio = new Label() { Bounds = new Rectangle(24, 160, 500, 80), TextAlign = ContentAlignment.MiddleCenter, BackColor = Color.White, ForeColor = H_CINZA };
        private readonly TextBox txtNome = new TextBox() { Bounds = new Rectangle(572, 196, 188, 24) };
        private readonly TextBox txtIP = new TextBox() { Bounds = new Rectangle(572, 252, 188, 24) };
        private readonly Button btnAdicionar = new Button() { Bounds = new Rectangle(572, 294, 188, 34), FlatStyle = FlatStyle.Flat, ForeColor = Color.White };
        private readonly Label hMensagem = new Label() { Bounds = new Rectangle(572, 336, 188, 40), BackColor = H_ESCURO, ForeColor = Color.FromArgb(255, 150, 130) };
        private bool hLayoutAtivo;
        private int hContagem;
        private string hSelecionado;
        private float hAnim;
        private readonly System.Windows.Forms.Timer hTimerAnim = new System.Windows.Forms.Timer() { Interval = 15 };
        private Bitmap hFundo;

        public FormHistorico()
        {
            Text = Idioma.T("Clientes", "Clients");
            ClientSize = new Size(780, 480);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            BackColor = H_FUNDO;
            Opacity = 0;
            foreach (TextBox t in new[] { txtNome, txtIP }) { t.BackColor = H_CAMPO_ESCURO; t.ForeColor = Color.White; t.BorderStyle = BorderStyle.FixedSingle; }
            btnAdicionar.BackColor = estiloAzul;
            btnAdicionar.FlatAppearance.BorderSize = 0;
            btnAdicionar.Text = Idioma.T("Adicionar", "Add");
            Controls.AddRange(new Control[] { hVazio, listBox1, txtPesquisa, txtNome, txtIP, btnAdicionar, hMensagem });

            listBox1.DrawItem += EstiloDesenharItem;
            listBox1.MouseMove += (s, e) => EstiloMudarHover(listBox1.IndexFromPoint(e.Location));
            listBox1.MouseLeave += (s, e) => EstiloMudarHover(-1);
            listBox1.SelectedIndexChanged += (s, e) => HVerEstado();
            txtPesquisa.TextChanged += (s, e) => HFiltrar();
            btnAdicionar.Click += (s, e) => HAdicionar();
            hTimerAnim.Tick += (s, e) =>
            {
                hAnim = Math.Min(1f, hAnim + 0.1f);
                if (hAnim >= 1f) hTimerAnim.Stop();
                HRedesenhar();
            };
            Load += (s, e) => EstiloFadeIn();

            if (File.Exists(hFicheiro)) hClientes.AddRange(File.ReadAllLines(hFicheiro).Where(l => l.Trim().Length > 0));
            hLayoutAtivo = true;
            HFiltrar();
        }

        private void EstiloMudarHover(int indice)
        {
            if (indice == estiloHover) return;
            estiloHover = indice;
            listBox1.Invalidate();
        }

        // mostra os clientes guardados que contêm o texto da pesquisa
        private void HFiltrar()
        {
            string filtro = txtPesquisa.Text.Trim();
            listBox1.BeginUpdate();
            listBox1.Items.Clear();
            foreach (string c in hClientes)
                if (c.IndexOf(filtro, StringComparison.OrdinalIgnoreCase) >= 0) listBox1.Items.Add(c);
            listBox1.EndUpdate();
            HVerEstado();
        }

        private void HAdicionar()
        {
            string nome = txtNome.Text.Trim(), ip = txtIP.Text.Trim();
            if (nome.Length == 0 || ip.Length == 0)
            {
                hMensagem.Text = Idioma.T("Preencha o nome e o endereço.", "Fill in the name and the address.");
                return;
            }
            hClientes.Add(nome + "|" + ip);
            File.WriteAllLines(hFicheiro, hClientes);
            txtNome.Text = txtIP.Text = hMensagem.Text = "";
            HFiltrar();
        }

        private void HRedesenhar()
        {
            if (hFundo != null) { hFundo.Dispose(); hFundo = null; }
            Invalidate();
        }

        // fundo: cabeçalho com título e contagem, painel lateral com o cliente selecionado
        private void HPrepararFundo()
        {
            hFundo = new Bitmap(ClientSize.Width, ClientSize.Height);
            using (var g = Graphics.FromImage(hFundo))
            using (var titulo = new Font(estiloFonteNome.FontFamily, 16f, FontStyle.Bold))
            using (var acento = new SolidBrush(estiloAzul))
            using (var borda = new Pen(H_BORDA))
            using (var escuro = new SolidBrush(H_ESCURO))
            {
                string[] sel = ((hSelecionado ?? "-") + "|").Split('|');
                Action<string, Font, Color, int, int> texto = (s, f, c, x, y) => TextRenderer.DrawText(g, s, f, new Point(x, y), c);
                g.Clear(H_FUNDO);
                g.DrawLine(borda, 0, 70, 548, 70);
                texto(Idioma.T("Clientes", "Clients"), titulo, H_TEXTO, 20, 10);
                texto(Idioma.T(hContagem + " clientes", hContagem + " clients"), Font, H_CINZA, 24, 44);
                texto(Idioma.T("Pesquisar", "Search"), Font, H_CINZA, 24, 80);

                g.FillRectangle(escuro, 548, 0, ClientSize.Width - 548, ClientSize.Height);
                texto(Idioma.T("Cliente selecionado", "Selected client"), Font, H_CINZA, 572, 20);
                texto(sel[0], estiloFonteNome, Color.White, 572, 42);
                texto(sel[1], estiloFonteIP, H_CINZA, 572, 66);
                if (hSelecionado != null) g.FillRectangle(acento, 572, 92, 188 * hAnim, 3);
                texto(Idioma.T("Novo cliente", "New client"), estiloFonteNome, Color.White, 572, 136);
                texto(Idioma.T("Nome", "Name"), Font, H_CINZA, 572, 176);
                texto(Idioma.T("Endereço", "Address"), Font, H_CINZA, 572, 232);
            }
        }
    }
}
