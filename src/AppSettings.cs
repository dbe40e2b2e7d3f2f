/*
 * Loads three XML settings objects once, in the static constructor, the first time AppSettings is
 * touched. Config comes from the per-user application-data folder, and is a fresh default when the
 * file is absent. WhiteLabeling and Custom come from the program's folder and stay null when
 * absent, so callers must check them. Only Config can be written back, through Save, to the same
 * path it was read from.
 */
using System;
using System.Drawing;
using System.IO;
using System.Xml.Serialization;

public static class AppSettings
{
    public static ConfigSettings Config { get; private set; }
    public static WhiteLabelingSettings WhiteLabeling { get; private set; }
    public static CustomSettings Custom { get; private set; }

    // the user's settings
    private static string ConfigFile
    {
        get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "XLSViewer", "Config.xml"); }
    }

    static AppSettings()
    {
        Config = Read<ConfigSettings>(ConfigFile) ?? new ConfigSettings();
        WhiteLabeling = Read<WhiteLabelingSettings>(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WhiteLabeling.xml"));
        Custom = Read<CustomSettings>(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Custom.xml"));
    }

    private static T Read<T>(string fileName) where T : class
    {
        // A missing file gives null. A file that exists but does not deserialize throws; inside
        // the static constructor that surfaces as a TypeInitializationException.
        if (!File.Exists(fileName))
            return null;

        using (FileStream stream = File.OpenRead(fileName))
            return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
    }

    [XmlRoot("Config")]
    public class ConfigSettings
    {
        public Rectangle WindowPlacement;
        public bool IsMaximized;
        public string LicenseName;
        public string LicenseKey;

        public void Save()
        {
            // CreateDirectory does nothing when the folder already exists, so the first Save
            // creates the XLSViewer folder and later ones simply overwrite the file.
            Directory.CreateDirectory(Path.GetDirectoryName(ConfigFile));

            using (FileStream stream = File.Create(ConfigFile))
                new XmlSerializer(typeof(ConfigSettings)).Serialize(stream, this);
        }
    }

    [XmlRoot("WhiteLabeling")]
    public class WhiteLabelingSettings
    {
        public string ApplicationTitle;
        public bool HideToolbarAdvertisingButtons;
        public bool CustomOpenFileDialog;
    }

    [XmlRoot("Custom")]
    public class CustomSettings
    {
        public bool MaximizeOnStartup;
        public bool TopmostWindow;
        // widths separated by commas
        public string ColumnWidths;
    }
}
