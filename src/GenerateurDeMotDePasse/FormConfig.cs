/*
 * A fixed-size modal dialog with one dark-mode check box and an OK button. The caller constructs
 * it with the current mode, calls ApplyTheme and then shows it. Closing with OK copies the box's
 * state into DarkModeEnabled and writes it to settings.json before the caller reads it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace GenerateurDeMotDePasse
{
    public class FormConfig : Form
    {
        private CheckBox checkBoxDarkMode;
        private Button buttonOK;

        public bool DarkModeEnabled { get; private set; }

        // Exemple simple de thème clair/sombre
        public void ApplyTheme(bool darkMode)
        {
            // Relies on checkBoxDarkMode and buttonOK, which exist only after the constructor has
            // run.
            if (darkMode)
            {
                this.BackColor = Color.FromArgb(30, 30, 30);
                this.ForeColor = Color.FromArgb(220, 220, 220);
                checkBoxDarkMode.ForeColor = Color.FromArgb(220, 220, 220);
                buttonOK.ForeColor = Color.FromArgb(220, 220, 220);
                buttonOK.BackColor = Color.FromArgb(50, 50, 50);
            }
            else
            {
                this.BackColor = Color.White;
                this.ForeColor = Color.Black;
                checkBoxDarkMode.ForeColor = Color.Black;
                buttonOK.ForeColor = Color.Black;
                buttonOK.BackColor = SystemColors.Control;
            }
        }

        public FormConfig(bool currentDarkMode)
        {
            this.Text = "Configuration";
            this.ClientSize = new Size(250, 120);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;

            checkBoxDarkMode = new CheckBox
            {
                Text = "Activer le mode sombre",
                Checked = currentDarkMode,
                Location = new Point(20, 20),
                AutoSize = true
            };

            // Setting DialogResult on the button makes a click close the modal dialog with OK,
            // without any Click handler.
            buttonOK = new Button
            {
                Text = "OK",
                DialogResult = DialogResult.OK,
                Location = new Point(20, 60),
                AutoSize = true
            };

            this.Controls.Add(checkBoxDarkMode);
            this.Controls.Add(buttonOK);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Only a close with OK keeps the choice. settings.json is written here as well as by the
            // caller after OK.
            base.OnFormClosing(e);
            // On any other close DarkModeEnabled stays false and nothing is written.
            if (DialogResult != DialogResult.OK) return;

            DarkModeEnabled = checkBoxDarkMode.Checked;
            // A fresh Settings carrying only DarkMode matches what the caller saves, since
            // DarkMode is its only property.
            var settings = new Settings { DarkMode = DarkModeEnabled };
            settings.Save();
        }

    }
}
