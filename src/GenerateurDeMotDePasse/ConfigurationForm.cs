/*
 * A settings dialog with one dark-mode check box and a footer label, which keeps the choice in
 * DarkModeEnabled and recolors itself whenever the box changes. The constructor stores the
 * incoming mode, builds the controls, themes them and then adds the footer. Each toggle of the box
 * updates DarkModeEnabled, reruns ApplyPopupTheme and places the footer again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GenerateurDeMotDePasse
{
    public class ConfigurationForm : Form
    {
        private Label footerLabel;
        private Label label1;
        private CheckBox darkModeCheckBox;
        public bool DarkModeEnabled { get; set; }
        public Form1 Form1 { get; set; }

        public ConfigurationForm() : this(false) { }

        public ConfigurationForm(bool darkMode)
        {
            // Must run before InitializeComponent, which reads DarkModeEnabled to set the check
            // box's initial state.
            DarkModeEnabled = darkMode;
            InitializeComponent();
            // footerLabel is still null here because AddFooterText runs next, so the footer branch
            // in ApplyPopupTheme can only match on later calls from the check box.
            ApplyPopupTheme(darkMode); // Appliquer directement le thème passé dans le constructeur
            AddFooterText();
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.darkModeCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();

            // label1
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(150, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Sélectionnez les paramètres :";

            // darkModeCheckBox
            this.darkModeCheckBox.AutoSize = true;
            this.darkModeCheckBox.Location = new System.Drawing.Point(16, 40);
            this.darkModeCheckBox.Name = "darkModeCheckBox";
            this.darkModeCheckBox.Size = new System.Drawing.Size(150, 17);
            this.darkModeCheckBox.TabIndex = 1;
            this.darkModeCheckBox.Text = "Activer le mode sombre";
            this.darkModeCheckBox.Checked = DarkModeEnabled;
            this.darkModeCheckBox.CheckedChanged += new System.EventHandler(this.DarkModeCheckBox_CheckedChanged);

            // ConfigurationForm
            this.ClientSize = new System.Drawing.Size(284, 111);
            this.Controls.Add(this.darkModeCheckBox);
            this.Controls.Add(this.label1);
            this.Name = "ConfigurationForm";
            this.Text = "Configuration";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void AddFooterText()
        {
            // With the 111-pixel client height the footer sits at y = 81, which is 30 pixels above
            // the bottom edge.
            footerLabel = new Label
            {
                Text = "Fait au Canada Par Calvinex @2025",
                AutoSize = true,
                Location = new System.Drawing.Point(10, this.ClientSize.Height - 30),
                TextAlign = System.Drawing.ContentAlignment.MiddleLeft,
            };
            this.Controls.Add(footerLabel);
        }

        /// <summary>
        /// Thème simple de la fenêtre de dialogue
        /// </summary>
        public void ApplyPopupTheme(bool darkMode)
        {
            if (darkMode)
            {
                BackColor = Color.FromArgb(30, 30, 30);
                ForeColor = Color.FromArgb(200, 200, 200);
            }
            else
            {
                BackColor = Color.White;
                ForeColor = Color.Black;
            }

            // Only direct children are visited, and the check box and the first label match no
            // branch, so they keep inheriting the form's colors.
            foreach (Control ctrl in this.Controls)
            {
                if (ctrl is Button button)
                {
                    button.UseVisualStyleBackColor = false;
                    button.FlatStyle = FlatStyle.Flat;
                    button.BackColor = Color.FromArgb(60, 60, 60);
                    button.ForeColor = Color.FromArgb(220, 220, 220);
                    button.FlatAppearance.BorderColor = Color.FromArgb(90, 90, 90);
                    button.FlatAppearance.MouseOverBackColor = Color.FromArgb(80, 80, 80);
                    button.FlatAppearance.MouseDownBackColor = Color.FromArgb(100, 100, 100);
                }
                else if (ctrl is TextBox)
                {
                    ctrl.BackColor = darkMode ? Color.FromArgb(45, 45, 45) : Color.White;
                    ctrl.ForeColor = darkMode ? Color.White : Color.Black;
                }
                else if (ctrl is Label && ctrl == footerLabel)
                {
                    footerLabel.ForeColor = darkMode ? Color.FromArgb(220, 220, 220) : Color.Black;
                }
            }
        }

        private void DarkModeCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            DarkModeEnabled = darkModeCheckBox.Checked;
            ApplyPopupTheme(DarkModeEnabled);

            footerLabel.Location = new Point(10, this.ClientSize.Height - 30);
        }
    }
}
