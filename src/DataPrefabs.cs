/*
 * Wraps PlayerPrefs for the game's save data. Each setter writes the value and then calls
 * PlayerPrefs.Save, so a value survives even if the app is killed right after, at the cost of one
 * disk write per assignment. The Load methods read JSON strings from fixed keys and replace the
 * matching static containers in UserData. SaveTaskDatas serializes UserData.AllTaskDatas back to
 * the TaskDatas key.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Newtonsoft.Json;

public class DataPrefabs
{
    /// <summary>
    /// 是不是存在这个Key
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public static bool HasKey(string name)
    {
        return PlayerPrefs.HasKey(name);
    }
	/// <summary>
	/// 删除这个Key
	/// </summary>
	/// <param name="name"></param>
	/// <returns></returns>
	public static void DeleteKey( string name )
	{
		 PlayerPrefs.DeleteKey( name );
	}
	/// <summary>
	/// 删除全部Key
	/// </summary>
	/// <returns></returns>
	public static void DeleteAll()
	{
		PlayerPrefs.DeleteAll();
	}
	
	/*----------------------------------------获取与存储INT--------------------------------------------------*/

	/// <summary>
	/// 获取int
	/// </summary>
	/// <param name="name"></param>
	/// <param name="defaultValue"></param>
	/// <returns></returns>
	public static int GetInt( string name, int defaultValue = 0 )
	{
		return PlayerPrefs.GetInt( name, defaultValue );
	}
	
	/// <summary>
	/// 存储int
	///   - 此方法会自动调用PlayerPrefs.Save
	/// </summary>
	/// <param name="name"></param>
	/// <param name="value"></param>
	/// <returns></returns>
	public static void SetInt( string name, int value )
	{
		PlayerPrefs.SetInt( name, value );
		PlayerPrefs.Save();
	}

	/*----------------------------------------获取与存储BOOL--------------------------------------------------*/
	
	/// <summary>
	/// 获取bool值
	/// </summary>
	/// <param name="name"></param>
	/// <param name="defaultValue"></param>
	/// <returns></returns>
	public static bool GetBool( string name, bool defaultValue = false )
	{
		// Bools are kept as ints: true is 1, and any stored int other than 1 reads as false.
		return PlayerPrefs.GetInt( name, defaultValue?1:0 ) == 1;
	}
	
	/// <summary>
	/// 存储bool
	///   - 此方法会自动调用PlayerPrefs.Save
	/// </summary>
	/// <param name="name"></param>
	/// <param name="value"></param>
	/// <returns></returns>
	public static void SetBool( string name, bool value )
	{
		PlayerPrefs.SetInt( name,value?1:0 );
		PlayerPrefs.Save();
	}
	
	/*----------------------------------------获取与存储FLOAT--------------------------------------------------*/
	
	/// <summary>
	/// 获取float值
	/// </summary>
	/// <param name="name"></param>
	/// <param name="defaultValue"></param>
	/// <returns></returns>
	public static float GetFloat( string name, float defaultValue = 0 )
	{
		return PlayerPrefs.GetFloat( name, defaultValue );
	}
	
	/// <summary>
	/// 存储float
	///   - 此方法会自动调用PlayerPrefs.Save
	/// </summary>
	/// <param name="name"></param>
	/// <param name="value"></param>
	/// <returns></returns>
	public static void SetFloat( string name, float value )
	{
		PlayerPrefs.SetFloat( name, value );
		PlayerPrefs.Save();
	}

	/*----------------------------------------获取与存储STRING--------------------------------------------------*/

	/// <summary>
	/// 获取String
	/// </summary>
	/// <param name="name"></param>
	/// <param name="defaultValue"></param>
	/// <returns></returns>
	public static string GetString( string name, string defaultValue = "" )
	{
		return PlayerPrefs.GetString( name, defaultValue );
	}
	
	/// <summary>
	/// 存储String
	///   - 此方法会自动调用PlayerPrefs.Save
	/// </summary>
	/// <param name="name"></param>
	/// <param name="value"></param>
	/// <returns></returns>
	public static void SetString( string name, string value )
	{
		PlayerPrefs.SetString( name, value );
		PlayerPrefs.Save();
	}


	public static void LoadSaveGetTreasureBoxs()
	{
		Debug_ger.LogError("本地加载任务");
		string jsonString = GetString("saveGetTreasureBox");
		Debug_ger.LogError("本地加载:"+jsonString);
		// An empty or missing key leaves the object UserData already holds, so a first launch
		// keeps the empty list.
		if (!string.IsNullOrEmpty(jsonString))
		{
			// The string is parsed into a JObject and printed back before deserializing, so it
			// must hold a JSON object, not an array.
			UserData.saveGetTreasureBox = JsonConvert.DeserializeObject<SaveGetTreasureBox>(JObject.Parse(jsonString).ToString());
		}
	}
	public static void LoadsavePvpHistoty()
	{
		Debug_ger.LogError("本地加载任务");
		string jsonString = GetString("savePvpHistoty");
		Debug_ger.LogError("本地加载:"+jsonString);
		// Same empty check as above, so with no saved history the empty SavePvpHistoty stays in
		// place.
		if (!string.IsNullOrEmpty(jsonString))
		{
			
			UserData.savePvpHistoty = JsonConvert.DeserializeObject<SavePvpHistoty>(JObject.Parse(jsonString).ToString());
		}
	}

	
	
	/// <summary>
	/// 加载任务数据
	/// </summary>
	public static void LoadTaskDatas()
	{
		Debug_ger.LogError("本地加载任务");
		string jsonString = GetString("TaskDatas");
		Debug_ger.LogError("本地加载:"+jsonString);
		// Replaces AllTaskDatas with a freshly deserialized object, so any reference to the old
		// list taken earlier no longer points at UserData's data. With nothing saved, the empty
		// AllTaskData stays, as in the loads above.
		if (!string.IsNullOrEmpty(jsonString))
		{
			UserData.AllTaskDatas = JsonConvert.DeserializeObject<AllTaskData>(JObject.Parse(jsonString).ToString());
		}
	}
	
	
	/// <summary>
	/// With no argument, the current AllTaskDatas is saved as it is. With a list, that list becomes
	/// AllTaskDatas.taskDatas and is saved and then reloaded, which swaps in a new object, so the
	/// caller's list is not the one UserData holds afterwards.
	/// </summary>
	public static void SaveTaskDatas(List<taskData> TaskDatas = null)
	{
		string jsonString;
		if (TaskDatas == null)
		{
			 jsonString = JsonConvert.SerializeObject(UserData.AllTaskDatas);
			
			Debug_ger.LogError("TaskDatas:"+jsonString);
			SetString("TaskDatas",jsonString);
		}
		else
		{
			UserData.AllTaskDatas.taskDatas = TaskDatas;
			 jsonString = JsonConvert.SerializeObject(UserData.AllTaskDatas);
			
			SetString("TaskDatas",jsonString);
			LoadTaskDatas();
		}
	}

	
	
}
