/*
 * Defines a save record of date, time and progress fields and writes or reads it as one binary
 * file with BinaryFormatter. SaveData implements ISerializable, so GetObjectData and the
 * deserialization constructor must use the same key names and types. save_load_data opens the file
 * and serializes or deserializes through VersionDeserializationBinder. Load then passes the result
 * to the object named Level via SendMessage LoadData.
 */
using UnityEngine;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Reflection;

[System.Serializable]
public class SaveData : ISerializable{
  /// <summary>
  /// These initializers give a fresh record its values, including the one Save writes when passed
  /// null; minute and completionPercent start at zero.
  /// </summary>
  public int month = 1, day = 1, year = 2011, hour = 12, minute, levelReached = 1;
  public float completionPercent;

  public SaveData(){ }

  /// <summary>
  /// The formatter calls this during Deserialize; GetValue throws for a key the file lacks, so a
  /// newly added field stops older files from loading unless it is read conditionally.
  /// </summary>
  public SaveData(SerializationInfo info, StreamingContext ctxt){
    month = (int)info.GetValue("month", typeof(int));
    day = (int)info.GetValue("day", typeof(int));
    year = (int)info.GetValue("year", typeof(int));
    hour = (int)info.GetValue("hour", typeof(int));
    minute = (int)info.GetValue("minute", typeof(int));
    levelReached = (int)info.GetValue("levelReached", typeof(int));
    completionPercent = (float)info.GetValue("completionPercent", typeof(float));
  }

  public void GetObjectData(SerializationInfo info, StreamingContext ctxt){
    info.AddValue("month", month);
    info.AddValue("day", day);
    info.AddValue("year", year);
    info.AddValue("hour", hour);
    info.AddValue("minute", minute);
    info.AddValue("levelReached", levelReached);
    info.AddValue("completionPercent", completionPercent);
  }
}
//!  이친구는 즉슨 세이브 로드하는 함수
  public class save_load_data : MonoBehaviour {
    public static string currentFilePath = "./saves/SaveData.agt"; //!  file name
    public static void Save(SaveData data){
      if (data == null){
        data = new SaveData();
      }
      Save(currentFilePath, data);
    }


    public static void Save(string filePath, SaveData data){
      // FileMode.Create truncates an existing file, and a relative path resolves against the
      // working directory, so the saves folder must already exist there.
      Stream stream = File.Open(filePath, FileMode.Create);
      BinaryFormatter bFormatter = new BinaryFormatter();
      bFormatter.Binder = new VersionDeserializationBinder();
      bFormatter.Serialize(stream, data);
      stream.Close();
    }

    public static void Load(){
      Load(currentFilePath);
    }

    public static void Load(string filePath){
      SaveData data = new SaveData();
      Stream stream = File.Open(filePath, FileMode.Open);
      BinaryFormatter bFormatter = new BinaryFormatter();
      bFormatter.Binder = new VersionDeserializationBinder();
      data = (SaveData)bFormatter.Deserialize(stream);
      stream.Close();

      // Find must locate an object named Level with a LoadData receiver, or this line throws after
      // the file is already closed.
      GameObject.Find("Level").SendMessage("LoadData", data);
    }

  }

  public sealed class VersionDeserializationBinder : SerializationBinder {
    public override System.Type BindToType(string assemblyName, string typeName){
      if (!string.IsNullOrEmpty(assemblyName) && !string.IsNullOrEmpty(typeName)){
        System.Type typeToDeserialize = null;

        // The assembly name stored in the stream is replaced with the running assembly's, so the
        // type resolves against the currently loaded code.
        assemblyName = Assembly.GetExecutingAssembly().FullName;

        typeToDeserialize = System.Type.GetType(string.Format("{0}, {1}", typeName, assemblyName));

        // Any type other than SaveData is rejected by throwing, which aborts Deserialize.
        if (typeToDeserialize != typeof(SaveData)){
          throw new SerializationException("Unexpected type in save data: " + typeName);
        }

        return typeToDeserialize;
      }
      // With an empty name the binder returns null and the formatter resolves the type itself.
      return null;
    }
  }
