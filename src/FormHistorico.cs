/*
 * Tracks list count and selection and paints a cached background. HVerEstado compares the list's
 * count and selected item with the cached hContagem and hSelecionado, updates the empty-state
 * label, and calls HRedesenhar only when either changed; the background is built lazily.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace SOSRemote_Admin
{
    public partial class FormHistorico : Form
    {
        private void HVerEstado()
        {
            if (!hLayoutAtivo) return;
            bool mudou = false;

            int contagem = listBox1.Items.Count;
            if (contagem != hContagem)
            {
                hContagem = contagem;
                mudou = true;
            }

            // The "no saved clients" message shows only when the list is empty and the search box
            // is blank; an empty list with search text shows "No client found."
            bool semPesquisa = (contagem == 0 && txtPesquisa.Text.Trim().Length == 0);
            hVazio.Text = (contagem == 0 && !semPesquisa)
                ? Idioma.T("Nenhum cliente encontrado.", "No client found.")
                : Idioma.T("Ainda não tem clientes guardados.\nAdicione o primeiro no painel ao lado.",
                           "You have no saved clients yet.\nAdd the first one in the panel on the right.");
            if (hVazio.Visible != (contagem == 0)) hVazio.Visible = (contagem == 0);

            string sel = (listBox1.SelectedItem != null) ? listBox1.SelectedItem.ToString() : null;
            if (sel != hSelecionado)
            {
                hSelecionado = sel;
                // Resetting hAnim to zero restarts the selection animation from its beginning.
                hAnim = 0f;
                hTimerAnim.Start();
                mudou = true;
            }

            if (mudou) HRedesenhar();
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (hFundo == null)
            {
                // Build errors are swallowed; if hFundo stays null, base painting is used.
                try { HPrepararFundo(); } catch { }
            }
            if (hFundo != null)
            {
                try { e.Graphics.DrawImageUnscaled(hFundo, 0, 0); }
                catch { base.OnPaintBackground(e); }
            }
            else
            {
                base.OnPaintBackground(e);
            }
        }
    }
}
