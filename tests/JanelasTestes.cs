using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SOSRemote_Admin.Testes
{
    // As janelas como o programa as monta, sob Xvfb; membros privados por reflexão.
    public class JanelasTestes
    {
        private static readonly string Ficheiro = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "clientes.txt");
        private const BindingFlags Todos = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        private static T Campo<T>(object o, string nome) { return (T)o.GetType().GetField(nome, Todos).GetValue(o); }
        private static void Chamar(object o, string nome, params object[] args) { o.GetType().GetMethod(nome, Todos).Invoke(o, args); }

        private static void Esperar(Func<bool> ok)
        {
            for (int i = 0; i < 300 && !ok(); i++) { Application.DoEvents(); Thread.Sleep(10); }
            Assert.True(ok());
        }

        private static void Ingles() { Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US"); }

        [Fact]
        public void JanelaPrincipalPintaFundoEMostraOsPassosUmAUm()
        {
            using (var f = new Form1())
            {
                f.Show();
                var passos = Campo<Panel[]>(f, "layoutPassos");
                Esperar(() => passos[0].Visible);
                Assert.False(passos[1].Visible);
                Esperar(() => passos[1].Visible && !Campo<System.Windows.Forms.Timer>(f, "layoutTimerPasso").Enabled);
                Assert.Equal(f.ClientSize, Campo<Bitmap>(f, "layoutFundo").Size);
            }
        }

        [Fact]
        public void Passo1MostraOEnderecoRadminOuQueNaoFoiEncontrado()
        {
            Ingles();
            using (var f = new Form1())
                Assert.Equal(Environment.GetEnvironmentVariable("RADMIN_IP") ?? "Radmin VPN not found.",
                    Campo<Panel[]>(f, "layoutPassos")[0].Controls[2].Text);
        }

        [Fact]
        public void BotaoTemBarraCianoNoHoverEAbreOsClientes()
        {
            using (var f = new Form1())
            {
                f.Show();
                var b = (Button)Campo<Panel[]>(f, "layoutPassos")[1].Controls[2];
                Func<Color> corDaBarra = () =>
                {
                    for (int i = 0; i < 30; i++) { Application.DoEvents(); Thread.Sleep(15); }
                    using (var bmp = new Bitmap(b.Width, b.Height))
                    using (var g = Graphics.FromImage(bmp))
                    {
                        Chamar(b, "OnPaint", new PaintEventArgs(g, b.ClientRectangle));
                        return bmp.GetPixel(1, b.Height / 2);
                    }
                };
                Chamar(b, "OnMouseEnter", EventArgs.Empty);
                Assert.Equal(Campo<Color>(f, "L_CIANO").ToArgb(), corDaBarra().ToArgb());
                Chamar(b, "OnMouseLeave", EventArgs.Empty);
                Assert.NotEqual(Campo<Color>(f, "L_CIANO").ToArgb(), corDaBarra().ToArgb());

                Chamar(b, "OnClick", EventArgs.Empty);
                Assert.IsType<FormHistorico>(f.OwnedForms.Single());
            }
        }

        [Theory]
        [InlineData("pt-PT", "sim")]
        [InlineData("en-US", "yes")]
        public void IdiomaSegueACulturaDaInterface(string cultura, string esperado)
        {
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(cultura);
            Assert.Equal(esperado, Idioma.T("sim", "yes"));
        }

        private static void Adicionar(FormHistorico f, string nome, string ip)
        {
            Campo<TextBox>(f, "txtNome").Text = nome;
            Campo<TextBox>(f, "txtIP").Text = ip;
            Chamar(Campo<Button>(f, "btnAdicionar"), "OnClick", EventArgs.Empty);
        }

        [Fact]
        public void ClientesAdicionadosSaoGuardadosELidosDeNovo()
        {
            File.Delete(Ficheiro);
            using (var f = new FormHistorico())
            {
                Adicionar(f, "Ana", "26.1.2.3");
                Adicionar(f, " Bruno ", "26.4.5.6");
            }
            using (var f = new FormHistorico())
                Assert.Equal(new object[] { "Ana|26.1.2.3", "Bruno|26.4.5.6" }, Campo<ListBox>(f, "listBox1").Items.Cast<object>());
        }

        [Fact]
        public void CampoVazioERecusado()
        {
            File.Delete(Ficheiro);
            using (var f = new FormHistorico())
            {
                Adicionar(f, "", "26.1.2.3");
                Adicionar(f, "Ana", " ");
                Assert.Empty(Campo<ListBox>(f, "listBox1").Items);
                Assert.False(File.Exists(Ficheiro));
                Assert.NotEmpty(Campo<Label>(f, "hMensagem").Text);
            }
        }

        [Fact]
        public void PesquisaFiltraEDizPorqueAListaEstaVazia()
        {
            Ingles();
            File.Delete(Ficheiro);
            using (var f = new FormHistorico())
            {
                var lista = Campo<ListBox>(f, "listBox1");
                var vazio = Campo<Label>(f, "hVazio");
                var pesquisa = Campo<TextBox>(f, "txtPesquisa");
                Assert.StartsWith("You have no saved clients yet.", vazio.Text);
                Adicionar(f, "Ana", "26.1.2.3");
                Adicionar(f, "Bruno", "26.4.5.6");
                pesquisa.Text = "aNA";
                Assert.Equal(new object[] { "Ana|26.1.2.3" }, lista.Items.Cast<object>());
                pesquisa.Text = "zzz";
                Assert.Empty(lista.Items);
                Assert.Equal("No client found.", vazio.Text);
                pesquisa.Text = "";
                Assert.Equal(2, lista.Items.Count);
            }
        }

        [Fact]
        public void SelecaoAnimaOClienteNoPainelEAJanelaAparece()
        {
            File.WriteAllLines(Ficheiro, new[] { "Ana|26.1.2.3" });
            using (var f = new FormHistorico())
            {
                Assert.Equal(0, f.Opacity);
                f.Show();
                Campo<ListBox>(f, "listBox1").SelectedIndex = 0;
                Assert.Equal("Ana|26.1.2.3", Campo<string>(f, "hSelecionado"));
                Esperar(() => Campo<float>(f, "hAnim") == 1f && !Campo<System.Windows.Forms.Timer>(f, "hTimerAnim").Enabled);
                Esperar(() => f.Opacity == 1.0 && !Campo<System.Windows.Forms.Timer>(f, "estiloFadeTimer").Enabled);
            }
        }

        [Fact]
        public void HoverSegueORatoESaiComEle()
        {
            File.WriteAllLines(Ficheiro, new[] { "Ana|26.1.2.3", "Bruno|26.4.5.6" });
            using (var f = new FormHistorico())
            {
                f.Show();
                var lista = Campo<ListBox>(f, "listBox1");
                Chamar(lista, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 20, 50, 0));
                Assert.Equal(1, Campo<int>(f, "estiloHover"));
                Chamar(lista, "OnMouseLeave", EventArgs.Empty);
                Assert.Equal(-1, Campo<int>(f, "estiloHover"));
            }
        }

        [Theory]
        [InlineData(0, true, 0, 0, 120, 212)]
        [InlineData(1, false, 1, 225, 238, 250)]
        [InlineData(0, false, -1, 255, 255, 255)]
        [InlineData(1, false, -1, 247, 249, 252)]
        public void CorDaLinhaSegueSelecaoHoverEPar(int indice, bool selecionado, int hover, int r, int g, int b)
        {
            File.WriteAllLines(Ficheiro, new[] { "Ana|26.1.2.3", "Bruno|26.4.5.6" });
            using (var f = new FormHistorico())
            using (var bmp = new Bitmap(500, 40))
            using (var gr = Graphics.FromImage(bmp))
            {
                f.GetType().GetField("estiloHover", Todos).SetValue(f, hover);
                Chamar(f, "EstiloDesenharItem", Campo<ListBox>(f, "listBox1"), new DrawItemEventArgs(gr, f.Font,
                    new Rectangle(0, 0, 500, 40), indice, selecionado ? DrawItemState.Selected : DrawItemState.None));
                Assert.Equal(Color.FromArgb(r, g, b).ToArgb(), bmp.GetPixel(2, 2).ToArgb());
            }
        }
    }
}
