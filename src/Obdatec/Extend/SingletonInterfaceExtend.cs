using UnityEngine;
using System.Reflection;
#if UNITY_IPHONE
#endif

namespace Obdatec.Extend
{
	/// <summary>
	/// MonoSingleton的接口类 需要根据不同平台扩展
	/// 方便AssemblyCreate进行方法调用
	/// </summary>
	public  static class  SingletonInterfaceExtend {
		
		/// <summary>
		/// 通过反射装载扩张方法类库 
		/// </summary>
		public static void AssemblyCreate<T,V>(this T single, string tag , ref V mInterface ) where T : SingletonInterface<T>
		{
			//获取扩展方法类库
			Assembly executingAssembly = Assembly.GetExecutingAssembly();
			
			string platform = Application.platform == RuntimePlatform.Android ? "Android" : "Pc";
			Debug.Log ("AssemblyCreate platform=" + platform);
			
			mInterface = (V)executingAssembly.CreateInstance( "Obdatec." + tag + platform, true, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, null, null, null);
			mInterface.GetType().InvokeMember("init", BindingFlags.InvokeMethod | BindingFlags.Instance | BindingFlags.Public, null, mInterface, null);

		} 
	}

}
