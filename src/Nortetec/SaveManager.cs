using UnityEngine;
using System.IO;
using System.Runtime.Serialization;

namespace Nortetec
{
  /// <summary>
  /// One file per name in Application.persistentDataPath, holding a [Serializable] object's
  /// fields; objects that it refers to twice are read back as one.
  /// </summary>
  public class SaveManager
  {
    public static bool ExistSaveData(string name) {
      return File.Exists(PathOf(name));
    }

    public static void Load<T>(string name, out T data) {
      using (FileStream stream = File.OpenRead(PathOf(name))) {
        data = (T) Serializer<T>().ReadObject(stream);
      }
    }

    public static void Save<T>(string name, T data) {
      Directory.CreateDirectory(Application.persistentDataPath);
      using (FileStream stream = File.Create(PathOf(name))) {
        Serializer<T>().WriteObject(stream, data);
      }
    }

    private static string PathOf(string name) {
      return Path.Combine(Application.persistentDataPath, name);
    }

    private static DataContractSerializer Serializer<T>() {
      return new DataContractSerializer(typeof(T), new DataContractSerializerSettings { PreserveObjectReferences = true });
    }
  }
}
