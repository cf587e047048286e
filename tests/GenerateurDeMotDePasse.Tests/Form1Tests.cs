/*
 * xUnit tests that drive the password generator's main window through its controls, as a user
 * would. The constructor deletes settings.json, so each test starts in the default light theme.
 * Dialogs are answered by a polling timer. Tests run one at a time because they share
 * settings.json, the working directory and the clipboard.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GenerateurDeMotDePasse.Tests
{
    // Form1 keeps settings.json beside the program; the working directory is set there so that
    // the tests reach the same file.
    public class Form1Tests : IDisposable
    {
        /// <summary>
        /// Background colour the tests expect once the dark theme is on.
        /// </summary>
        private static readonly Color Sombre = Color.FromArgb(30, 30, 30);
        private readonly Form1 form;

        public Form1Tests()
        {
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            // Removing any earlier file makes the form start white, which Start_AppliesSavedTheme
            // checks first.
            File.Delete("settings.json");
            form = new Form1();
            form.Show();
            // Processes pending window messages so the work done on showing the form is finished
            // before the test runs.
            Application.DoEvents();
        }

        public void Dispose()
        {
            form.Close();
            File.Delete("settings.json");
        }

        /// <summary>
        /// Searches nested controls too; indexing [0] throws if no control has that name.
        /// </summary>
        private T Find<T>(string name) where T : Control => (T)form.Controls.Find(name, true)[0];

        // Ticks the dark-mode box of the FormConfig that the action opens, then presses OK.
        private static void PasserEnSombre(Action ouvrir)
        {
            // Polls every 100 ms until a FormConfig is open, so the timer can answer the dialog
            // even while the opening action has not yet returned.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                var dialog = Application.OpenForms.OfType<FormConfig>().FirstOrDefault();
                if (dialog == null) return;
                // Stopped before touching the dialog, so a later tick cannot tick the box or press
                // the button a second time.
                timer.Stop();
                dialog.Controls.OfType<CheckBox>().Single().Checked = true;
                dialog.Controls.OfType<Button>().Single().PerformClick();
            };
            timer.Start();
            ouvrir();
            timer.Dispose();
        }

        [Fact]
        public void Start_AppliesSavedTheme()
        {
            Assert.Equal(Color.White, form.BackColor);
            // The new Form1 shows that the theme is read from this file when a form is
            // constructed.
            File.WriteAllText("settings.json", "{\"DarkMode\": true}");
            using (var sombre = new Form1())
                Assert.Equal(Sombre, sombre.BackColor);
        }

        [Fact]
        public void Generer_UsesLengthAndTickedSets()
        {
            Find<TextBox>("textBoxLongueur").Text = "12";
            Find<CheckBox>("checkBoxMajuscules").Checked = true;
            Find<CheckBox>("checkBoxChiffres").Checked = true;
            Find<Button>("buttonGenerer").PerformClick();
            var motDePasse = Find<TextBox>("textBoxMotDePasse").Text;
            Assert.Equal(12, motDePasse.Length);
            Assert.All(motDePasse, c => Assert.True(char.IsLetterOrDigit(c) && c < 128));

            // An empty, zero or non-numeric length each falls back to an 8-character password.
            foreach (var longueur in new[] { "", "0", "abc" })
            {
                Find<TextBox>("textBoxLongueur").Text = longueur;
                Find<Button>("buttonGenerer").PerformClick();
                Assert.Equal(8, Find<TextBox>("textBoxMotDePasse").Text.Length);
            }
        }

        [Fact]
        public void Copier_PutsPasswordOnClipboard()
        {
            // Copying while the password box is still empty must leave the form open.
            Find<Button>("buttonCopier").PerformClick();
            Assert.True(form.Visible);

            Find<Button>("buttonGenerer").PerformClick();
            Find<Button>("buttonCopier").PerformClick();
            Assert.Equal(Find<TextBox>("textBoxMotDePasse").Text, Clipboard.GetText());
        }

        [Fact]
        public void Config_OkSavesAndThemes()
        {
            PasserEnSombre(() => Find<Button>("buttonConfig").PerformClick());
            Assert.Contains("\"DarkMode\": true", File.ReadAllText("settings.json"));
            Assert.Equal(Sombre, form.BackColor);
        }

        [Fact]
        public void TrayMenu_ParametresOpensConfig()
        {
            // The tray icon is a private field, so it is read through reflection.
            var tray = (NotifyIcon)typeof(Form1).GetField("notifyIcon1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            var item = tray.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == "Paramètres");
            PasserEnSombre(item.PerformClick);
            Assert.Contains("\"DarkMode\": true", File.ReadAllText("settings.json"));
            Assert.Equal(Sombre, form.BackColor);
        }

        [Fact]
        public void ConfigurationForm_BoxShowsAndSwitchesTheme()
        {
            using (var dialog = new ConfigurationForm(true))
            {
                var box = dialog.Controls.OfType<CheckBox>().Single();
                Assert.True(box.Checked);
                // Unchecking the box turns the dialog white at once, before any OK is pressed.
                box.Checked = false;
                Assert.Equal(Color.White, dialog.BackColor);
                Assert.False(dialog.DarkModeEnabled);
            }
        }
    }
}
