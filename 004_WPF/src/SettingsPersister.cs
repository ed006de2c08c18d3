using System;
using System.IO;
using System.Xml.Serialization;

namespace WPF
{
  /// <summary>
  /// Keeps the public fields of a derived class in an XML file per key, in the user's application
  /// data folder.
  /// </summary>
  public abstract class SettingsPersister
  {
    private string _id;

    private static string GetFileName(string id)
    {
      string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Zenvoria", "Settings");
      return Path.Combine(folder, id + ".xml");
    }

    /// <summary>
    /// The stored settings for the key, or new settings when none are stored or they can't be read.
    /// </summary>
    public static T Load<T>(string id) where T : SettingsPersister, new()
    {
      T settings = null;
      string fileName = GetFileName(id);
      if (File.Exists(fileName))
      {
        try
        {
          using (FileStream stream = File.OpenRead(fileName))
            settings = (T)new XmlSerializer(typeof(T)).Deserialize(stream);
        }
        catch (InvalidOperationException)
        {
        }
      }
      settings = settings ?? new T();
      settings._id = id;
      return settings;
    }

    protected void Save()
    {
      string fileName = GetFileName(_id);
      Directory.CreateDirectory(Path.GetDirectoryName(fileName));
      using (FileStream stream = File.Create(fileName))
        new XmlSerializer(GetType()).Serialize(stream, this);
    }
  }
}
