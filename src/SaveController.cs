/*
 * Static helpers over SPlayerPrefs: a first-launch flag, tutorial and camera-tip progress, sound
 * volume, typed settings stored as strings, and whole objects stored as Base64 text of
 * BinaryFormatter output. Loading attaches SaveDataBinder, which resolves only primitives, enums,
 * strings, decimals, arrays of allowed types, generics from System.Collections.Generic or this
 * assembly with allowed arguments, and this assembly's own types. Any other type throws
 * SerializationException.
 */
using UnityEngine;
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
public class SaveController
{
    #region First launch
    static public bool IsFirstPlay
	{
		get
		{
            // Writes the flag on the first read, so only the very first call ever returns true; a
            // second check in the same session already gets false.
            if (!SPlayerPrefs.HasKey("FirstPlay"))
			{
                SPlayerPrefs.SetBool("FirstPlay", true);
				return true;
			}

			return false;
		}
	}
    #endregion

    #region Tutorial
    static public bool IsShowedTutorial
	{
		get{
            if (!SPlayerPrefs.HasKey("ShowedTutorial"))
			{
				return false;
			}

			return SPlayerPrefs.GetBool("ShowedTutorial");
		}

		set{
            SPlayerPrefs.SetBool("ShowedTutorial", value);
		}
	}
    #endregion

	#region Tips
	static public int IDLastShowedCamera
	{
		get{
            return SPlayerPrefs.GetInt("IDLastShowedCamera", 0);
		}

		set{
            SPlayerPrefs.SetInt("IDLastShowedCamera", value);
		}
	}
	#endregion

	#region Sound Volume

	static public float GetDefaultSound
	{
		get{
            return SPlayerPrefs.GetFloat("DefaultSound", 0f);
		}
	}

	static public float SetSound
	{
		set
		{
            SPlayerPrefs.SetFloat("Sound", value);
		}
	}

	#endregion

	sealed class SaveDataBinder : SerializationBinder
	{
		public override Type BindToType(string assemblyName, string typeName)
		{
			// The type is looked up by the assembly-qualified name read from the stream; a name
			// that does not resolve throws the same exception as a disallowed type.
			Type type = Type.GetType(typeName + ", " + assemblyName);
			if (type == null || !IsAllowed(type))
				throw new SerializationException("Type is not allowed in save data: " + typeName);
			return type;
		}

		static bool IsAllowed(Type type)
		{
			// Arrays are judged by their element type, and generics by their namespace or assembly
			// plus every type argument; Dictionary<string, int> passes, but a generic whose
			// argument comes from another assembly fails.
			if (type.IsArray)
				return IsAllowed(type.GetElementType());
			if (type.IsGenericType)
			{
				if (type.Namespace != "System.Collections.Generic" && type.Assembly != typeof(SaveController).Assembly)
					return false;
				foreach (Type argument in type.GetGenericArguments())
				{
					if (!IsAllowed(argument))
						return false;
				}
				return true;
			}
			if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal))
				return true;
			// Any other type must come from the same assembly as SaveController, as PlayerSaveData
			// and MyVector3 do.
			return type.Assembly == typeof(SaveController).Assembly;
		}
	}

	/// <summary>
	/// Only the "Data" key counts as a saved game; DeleteSaveGame removes that same key.
	/// </summary>
	static public bool HasSaveGame()
	{
        return SPlayerPrefs.HasKey("Data");
	}

	/// <summary>
	/// Only PlayerPrefsException from storing the string is caught, so false means the write
	/// failed; a serialization error from the formatter still throws to the caller.
	/// </summary>
	static public bool SavePrefData<T>(string prefKey, T serializableObject)
	{
        using (MemoryStream memoryStream = new MemoryStream())
		{
			bool isSuccessfully = false;

					BinaryFormatter binaryFormatter = new BinaryFormatter();
					binaryFormatter.Serialize(memoryStream, serializableObject);
					string save = Convert.ToBase64String(memoryStream.ToArray());

					try
					{
                        SPlayerPrefs.SetString(prefKey, save);

						isSuccessfully = true;
					}
						catch(PlayerPrefsException)
					{
						isSuccessfully = false;
					}

			return isSuccessfully;
		}
	}

	/// <summary>
	/// A missing key returns default(T), which is null for classes; invalid Base64 or a disallowed
	/// type throws, and a stored object of another type fails the cast.
	/// </summary>
	static public T LoadPrefData<T>(string prefKey)
	{
        if (SPlayerPrefs.HasKey(prefKey))
		{
            string save = SPlayerPrefs.GetString(prefKey);

			using (MemoryStream memoryStream = new MemoryStream(Convert.FromBase64String(save)))
			{
				BinaryFormatter binaryFormatter = new BinaryFormatter();
				binaryFormatter.Binder = new SaveDataBinder();
				T serializableObject = (T)binaryFormatter.Deserialize(memoryStream);

				return serializableObject;
			}
		}
        return default(T);
	}

	static public void DeleteSaveGame()
	{
        SPlayerPrefs.DeleteKey("Data");
	}

	//Настройки

	public static void SetBool(string key, bool value)
    {
        // Settings are stored as strings and saved at once; the matching Get methods parse them
        // back and return defaultValue for a missing key or text that fails to parse.
        SPlayerPrefs.SetString(key, value.ToString());
        SPlayerPrefs.Save();
    }

	public static bool GetBool(string key, bool defaultValue)
    {
        if (!SPlayerPrefs.HasKey(key))
            return defaultValue;

        try
        {
            string data = SPlayerPrefs.GetString(key);
            bool value = bool.Parse(data);
            return value;
        }
        catch
        {
            return defaultValue;
        }
    }

	public static void SetFloat(string key, float value)
    {
        SPlayerPrefs.SetString(key, value.ToString());
        SPlayerPrefs.Save();
    }

	/// <summary>
	/// For example, a stored "abc" makes float.Parse throw, so defaultValue is returned.
	/// </summary>
	public static float GetFloat(string key, float defaultValue)
    {
        if (!SPlayerPrefs.HasKey(key))
            return defaultValue;

        try
        {
            string data = SPlayerPrefs.GetString(key);
            float value = float.Parse(data);
            return value;
        }
        catch
        {
            return defaultValue;
        }
    }

	public static void SetInt(string key, int value = 0)
    {
        SPlayerPrefs.SetString(key, value.ToString());
        SPlayerPrefs.Save();
    }

	public static int GetInt(string key, int defaultValue)
    {
        if (!SPlayerPrefs.HasKey(key))
            return defaultValue;
        try
        {
            string data = SPlayerPrefs.GetString(key);
            int value = int.Parse(data);
            return value;
        }
        catch
        {
            return defaultValue;
        }
    }

	public static string GetString(string key, string defaultValue)
    {
        if (!SPlayerPrefs.HasKey(key))
            return defaultValue;

        try
        {
            string data = SPlayerPrefs.GetString(key);
            return data;
        }
        catch
        {
            return defaultValue;
        }
    }

	public static void SetString(string key, string value)
    {
        SPlayerPrefs.SetString(key, value);
        SPlayerPrefs.Save();
    }

	public static void DeleteKey(string key)
    {
        SPlayerPrefs.DeleteKey(key);
    }

	public static bool HasKey( string key)
    {
        return SPlayerPrefs.HasKey(key);
    }

	public static void DeleteAll()
    {
        SPlayerPrefs.DeleteAll();
    }

}
