using System.IO;
using System.Text.Json;

namespace GenerateurDeMotDePasse
{
    public class Settings
    {
        /// <summary>
        /// Beside the program, whatever the working directory.
        /// </summary>
        private static string settingsPath = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "settings.json");

        public bool DarkMode { get; set; }

        // Méthode statique pour charger les paramètres
        public static Settings Load()
        {
            if (File.Exists(settingsPath))
            {
                var json = File.ReadAllText(settingsPath);
                // Returns null for the literal null; malformed JSON throws JsonException.
                return JsonSerializer.Deserialize<Settings>(json);
            }
            else
            {
                return new Settings();
            }
        }

        // Méthode pour sauvegarder les paramètres
        public void Save()
        {
            var json = JsonSerializer.Serialize(this, new JsonSerializerOptions { WriteIndented = true });
            // Replaces the whole file on each save.
            File.WriteAllText(settingsPath, json);
        }
    }
}
