/*
 * A window that builds random passwords from the length and character-set options on screen, with
 * a light or dark theme stored through Settings. The constructor builds the designer controls,
 * loads Settings, adds the Config button, themes everything and puts an icon with a Paramètres
 * menu in the notification area. The Config button and that menu item each open a FormConfig
 * dialog. Only an OK result copies its DarkModeEnabled into settings, saves it and rethemes this
 * form. Générer fills the read-only box through GenererMotDePasse, which draws every character
 * with IndexAleatoire from a cryptographic generator, and Copier puts that text on the clipboard.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Cryptography;

namespace GenerateurDeMotDePasse
{
    public class Form1 : Form
    {
        private NotifyIcon notifyIcon1;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem paramètresToolStripMenuItem;
        private Button buttonConfig;
        private Settings settings;
        private System.ComponentModel.IContainer components;
        private Label labelLongueur;
        private TextBox textBoxLongueur;
        private CheckBox checkBoxMajuscules;
        private CheckBox checkBoxChiffres;
        private CheckBox checkBoxSpeciaux;
        private Button buttonGenerer;
        private TextBox textBoxMotDePasse;
        private Button buttonCopier;

        public Form1()
        {
            InitializeComponent();

            // The icon is read from ZenneRix.ico beside the executable, and the Icon constructor
            // throws if that file is missing, so the window would not open.
            this.Icon = new Icon(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ZenneRix.ico"));

            this.FormBorderStyle = FormBorderStyle.Sizable;  // Permet de redimensionner
            this.MaximizeBox = true;                         // Active le bouton maximiser

            // Charger les paramètres
            settings = Settings.Load();

            // Load returns null when settings.json holds the JSON literal null, and this fallback
            // keeps settings non-null for every later DarkMode read.
            if (settings == null)
            {
                MessageBox.Show("Les paramètres n'ont pas pu être chargés. Le programme va utiliser les valeurs par défaut.");
                settings = new Settings(); // ou valeurs par défaut
            }

            buttonConfig = new Button
            {
                Name = "buttonConfig",
                Text = "Config",
                Size = new Size(75, 23),
                UseVisualStyleBackColor = true
            };
            this.Controls.Add(buttonConfig);

            buttonConfig.Click += buttonConfig_Click;
            // With the 450x240 client area this puts the 75x23 button at (368, 210), 7 pixels in
            // from the bottom-right corner.
            buttonConfig.Location = new Point(this.ClientSize.Width - buttonConfig.Width - 7, this.ClientSize.Height - buttonConfig.Height - 7);

            ApplyTheme(settings.DarkMode);
            // These lines run after ApplyTheme so their colors override the ones ApplyControlTheme
            // just gave every button, but later ApplyTheme calls reset them.
            buttonConfig.BackColor = settings.DarkMode ? Color.FromArgb(60, 60, 60) : SystemColors.Control;
            buttonConfig.ForeColor = settings.DarkMode ? Color.FromArgb(220, 220, 220) : Color.Black;


            // Icône dans la barre de notification
            notifyIcon1 = new NotifyIcon
            {
                Icon = new Icon(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ZenneRix.ico")),
                Visible = true
            };

            // Menu contextuel (clic droit sur l'icône)
            contextMenuStrip1 = new ContextMenuStrip();
            // The item's Click opens the same dialog as the Config button and is reached by
            // right-clicking the tray icon.
            paramètresToolStripMenuItem = new ToolStripMenuItem("Paramètres");
            paramètresToolStripMenuItem.Click += paramètresToolStripMenuItem_Click;
            contextMenuStrip1.Items.Add(paramètresToolStripMenuItem);
            notifyIcon1.ContextMenuStrip = contextMenuStrip1;
            buttonConfig = new Button
            {
                Name = "buttonConfig",
                Text = "Config",
                Size = new Size(75, 23),
                UseVisualStyleBackColor = true
            };
            buttonConfig.Click += buttonConfig_Click;

            // Position en bas à droite
            buttonConfig.Location = new Point(this.ClientSize.Width - buttonConfig.Width - 7, this.ClientSize.Height - buttonConfig.Height - 7);
            this.Controls.Add(buttonConfig);
        }

        // Ouvre la fenêtre de config (clic sur l'icône)
        private void paramètresToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormConfig configForm = new FormConfig(settings.DarkMode);
            // ApplyTheme touches controls that the constructor creates, so it can only be called
            // after construction.
            configForm.ApplyTheme(settings.DarkMode);

            // Only the OK button sets DialogResult.OK, so closing the dialog any other way leaves
            // settings and the theme unchanged.
            if (configForm.ShowDialog() == DialogResult.OK)
            {
                settings.DarkMode = configForm.DarkModeEnabled;
                settings.Save();
                ApplyTheme(settings.DarkMode);
            }
            // ShowDialog does not dispose the form when it closes, so it is disposed here.
            configForm.Dispose();
        }

        private void buttonConfig_Click(object sender, EventArgs e)
        {
            FormConfig configForm = new FormConfig(settings.DarkMode);

            configForm.ApplyTheme(settings.DarkMode);

            if (configForm.ShowDialog() == DialogResult.OK)
            {
                settings.DarkMode = configForm.DarkModeEnabled;
                settings.Save();
                ApplyTheme(settings.DarkMode);
            }
            configForm.Dispose();
        }

        // Appliquer le thème sur tous les contrôles
        public void ApplyTheme(bool darkMode)
        {
            this.BackColor = darkMode ? Color.FromArgb(30, 30, 30) : Color.White;
            this.ForeColor = darkMode ? Color.FromArgb(200, 200, 200) : Color.Black;

            // Only direct children are themed, and check boxes match no branch in
            // ApplyControlTheme, so they inherit the form's colors.
            foreach (Control ctrl in this.Controls)
            {
                ApplyControlTheme(ctrl, darkMode);
            }
        }

        // Appliquer le thème sur un contrôle enfant
        private void ApplyControlTheme(Control ctrl, bool darkMode)
        {
            if (ctrl is Button button)
            {
                button.BackColor = darkMode ? Color.FromArgb(50, 50, 50) : SystemColors.Control;
                button.ForeColor = darkMode ? Color.FromArgb(220, 220, 220) : Color.Black;
                // FlatAppearance colors take effect only with the Flat style.
                button.FlatStyle = FlatStyle.Flat;
                button.FlatAppearance.BorderColor = darkMode ? Color.FromArgb(80, 80, 80) : SystemColors.ControlDark;
                button.FlatAppearance.MouseOverBackColor = darkMode ? Color.FromArgb(70, 70, 70) : SystemColors.ControlLight;
                button.FlatAppearance.MouseDownBackColor = darkMode ? Color.FromArgb(90, 90, 90) : SystemColors.ControlDarkDark;
            }
            else if (ctrl is TextBox textbox)
            {
                textbox.BackColor = darkMode ? Color.FromArgb(45, 45, 45) : Color.White;
                textbox.ForeColor = darkMode ? Color.White : Color.Black;
                textbox.BorderStyle = BorderStyle.FixedSingle;
            }
            else if (ctrl is Label label)
            {
                label.ForeColor = darkMode ? Color.FromArgb(220, 220, 220) : Color.Black;
            }
        }

        // Libérer l'icône de la barre de notification à la fermeture
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            // Disposing the NotifyIcon removes it from the notification area once the window
            // closes.
            notifyIcon1.Dispose();
        }

        private void buttonGenerer_Click(object sender, EventArgs e)
        {
            textBoxMotDePasse.Text = GenererMotDePasse();
        }

        private void buttonCopier_Click(object sender, EventArgs e)
        {
            // Clipboard.SetText throws on an empty string, so nothing is copied before a password
            // exists.
            if (textBoxMotDePasse.Text.Length > 0)
                Clipboard.SetText(textBoxMotDePasse.Text);
        }

        private string GenererMotDePasse()
        {
            int longueur;
            // Text that is not an integer, and 0 or any negative number, fall back to 8
            // characters.
            if (!int.TryParse(textBoxLongueur.Text, out longueur) || longueur < 1)
            {
                longueur = 8;
            }

            // Lowercase letters are always present, and with every box checked the set grows to 26
            // + 26 + 10 + 26 = 88 characters.
            string chars = "abcdefghijklmnopqrstuvwxyz";
            if (checkBoxMajuscules.Checked) chars += "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            if (checkBoxChiffres.Checked) chars += "0123456789";
            if (checkBoxSpeciaux.Checked) chars += "!@#$%^&*()_+-=[]{}|;:,.<>?";

            if (chars.Length == 0) return string.Empty;

            char[] password = new char[longueur];

            // The generator is disposed once the whole password has been drawn.
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                for (int i = 0; i < longueur; i++)
                {
                    password[i] = chars[IndexAleatoire(rng, chars.Length)];
                }
            }

            return new string(password);
        }

        // Index uniforme dans [0, max) tiré d'un générateur cryptographique
        private static int IndexAleatoire(RandomNumberGenerator rng, int max)
        {
            byte[] buffer = new byte[4];
            // limite is the largest multiple of max not above uint.MaxValue. For max = 88,
            // uint.MaxValue % 88 is 47, so limite is 4294967248 and the 48 values at or above it
            // are redrawn, leaving each index equally likely.
            uint limite = uint.MaxValue - (uint.MaxValue % (uint)max);
            uint valeur;
            do
            {
                rng.GetBytes(buffer);
                // Byte order does not matter here, since every 4-byte pattern is equally likely.
                valeur = BitConverter.ToUInt32(buffer, 0);
            } while (valeur >= limite);
            return (int)(valeur % (uint)max);
        }

        protected override void Dispose(bool disposing)
        {
            // components holds the ContextMenuStrip built in InitializeComponent, while the tray
            // icon is released separately in OnFormClosed.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur de Windows Forms

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.labelLongueur = new System.Windows.Forms.Label();
            this.textBoxLongueur = new System.Windows.Forms.TextBox();
            this.checkBoxMajuscules = new System.Windows.Forms.CheckBox();
            this.checkBoxChiffres = new System.Windows.Forms.CheckBox();
            this.checkBoxSpeciaux = new System.Windows.Forms.CheckBox();
            this.buttonGenerer = new System.Windows.Forms.Button();
            this.textBoxMotDePasse = new System.Windows.Forms.TextBox();
            this.buttonCopier = new System.Windows.Forms.Button();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.paramètresToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SuspendLayout();

            // labelLongueur
            this.labelLongueur.AutoSize = true;
            this.labelLongueur.Location = new System.Drawing.Point(30, 20);
            this.labelLongueur.Name = "labelLongueur";
            this.labelLongueur.Size = new System.Drawing.Size(93, 13);
            this.labelLongueur.TabIndex = 1;
            this.labelLongueur.Text = "Longueur du mot :";

            // textBoxLongueur
            this.textBoxLongueur.Location = new System.Drawing.Point(140, 17);
            this.textBoxLongueur.Name = "textBoxLongueur";
            this.textBoxLongueur.Size = new System.Drawing.Size(100, 20);
            this.textBoxLongueur.TabIndex = 2;

            // checkBoxMajuscules
            this.checkBoxMajuscules.AutoSize = true;
            this.checkBoxMajuscules.Location = new System.Drawing.Point(30, 50);
            this.checkBoxMajuscules.Name = "checkBoxMajuscules";
            this.checkBoxMajuscules.Size = new System.Drawing.Size(79, 17);
            this.checkBoxMajuscules.TabIndex = 3;
            this.checkBoxMajuscules.Text = "Majuscules";

            // checkBoxChiffres
            this.checkBoxChiffres.AutoSize = true;
            this.checkBoxChiffres.Location = new System.Drawing.Point(30, 75);
            this.checkBoxChiffres.Name = "checkBoxChiffres";
            this.checkBoxChiffres.Size = new System.Drawing.Size(61, 17);
            this.checkBoxChiffres.TabIndex = 4;
            this.checkBoxChiffres.Text = "Chiffres";

            // checkBoxSpeciaux
            this.checkBoxSpeciaux.AutoSize = true;
            this.checkBoxSpeciaux.Location = new System.Drawing.Point(30, 100);
            this.checkBoxSpeciaux.Name = "checkBoxSpeciaux";
            this.checkBoxSpeciaux.Size = new System.Drawing.Size(122, 17);
            this.checkBoxSpeciaux.TabIndex = 5;
            this.checkBoxSpeciaux.Text = "Caractères spéciaux";

            // buttonGenerer
            this.buttonGenerer.Location = new System.Drawing.Point(30, 130);
            this.buttonGenerer.Name = "buttonGenerer";
            this.buttonGenerer.Size = new System.Drawing.Size(100, 30);
            this.buttonGenerer.TabIndex = 6;
            this.buttonGenerer.Text = "Générer";
            this.buttonGenerer.Click += new System.EventHandler(this.buttonGenerer_Click);

            // textBoxMotDePasse
            this.textBoxMotDePasse.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.textBoxMotDePasse.Location = new System.Drawing.Point(30, 180);
            this.textBoxMotDePasse.Name = "textBoxMotDePasse";
            this.textBoxMotDePasse.ReadOnly = true;
            this.textBoxMotDePasse.Size = new System.Drawing.Size(300, 29);
            this.textBoxMotDePasse.TabIndex = 7;

            // buttonCopier
            this.buttonCopier.Location = new System.Drawing.Point(340, 180);
            this.buttonCopier.Name = "buttonCopier";
            this.buttonCopier.Size = new System.Drawing.Size(80, 29);
            this.buttonCopier.TabIndex = 8;
            this.buttonCopier.Text = "Copier";
            this.buttonCopier.Click += new System.EventHandler(this.buttonCopier_Click);

            // contextMenuStrip1
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(61, 4);

            // paramètresToolStripMenuItem
            this.paramètresToolStripMenuItem.Name = "paramètresToolStripMenuItem";
            this.paramètresToolStripMenuItem.Size = new System.Drawing.Size(32, 19);

            // Form1
            this.ClientSize = new System.Drawing.Size(450, 240);
            this.Controls.Add(this.labelLongueur);
            this.Controls.Add(this.textBoxLongueur);
            this.Controls.Add(this.checkBoxMajuscules);
            this.Controls.Add(this.checkBoxChiffres);
            this.Controls.Add(this.checkBoxSpeciaux);
            this.Controls.Add(this.buttonGenerer);
            this.Controls.Add(this.textBoxMotDePasse);
            this.Controls.Add(this.buttonCopier);
            this.Name = "Form1";
            this.Text = "Générateur de Mot de Passe - ZenneRix";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
