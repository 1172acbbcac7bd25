/*
 * Provides a lazily created, scene-persistent singleton base for MonoBehaviour managers, each
 * paired with a platform helper object of type V. On first access, Instance looks for an existing
 * T in the scene. If none is found, it reuses or creates a GameObject named after T and attaches
 * T. It then derives a tag from the type name, has AssemblyCreate build the platform helper into
 * mInterface, and calls the manager's init. OnDestroy sets the quitting flag and clears the
 * instance, after which Instance returns null.
 */
using UnityEngine;
using System;
using Obdatec.Extend;

namespace Obdatec.Extend
{
	/// <summary>
	/// Holds a hierarchy path string given where the attribute is applied and exposes it read-only.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class MonoSingletonPath : Attribute
	{
		private string mPathInHierarchy;					//场景中的Gameobject路径
		
		public MonoSingletonPath(string pathInHierarchy)
		{
			mPathInHierarchy = pathInHierarchy	;
		}
		
		public string PathInHierarchy
		{
			get
			{
				return mPathInHierarchy;
			}
		}
	}

	/// <summary>
	/// Static fields in a generic class exist once per closed type, so each manager, such as
	/// MonoSingleton&lt;PvpManager, PvpBase&gt;, has its own mInstance and quitting flag.
	/// </summary>
	public abstract class MonoSingleton<T , V> : MonoBehaviour where T :  MonoSingleton<T,V> , SingletonInterface<T>
	{
		/// <summary>
		/// 实例化的静态字段
		/// </summary>
		protected static  T mInstance;

		/// <summary>
		/// 记录该资源的标识 用于方法调用
		/// </summary>
		protected string mTag = "";

		/// <summary>
		/// 这个接口类是用来返回顶层方法的扩展类对象
		/// 实现多平台保留方法
		/// </summary>
		protected V mInterface;

		//应用程序是否正在结束
		protected static bool applicationIsQuitting = false;
		
		//实例化的静态字段属性，提供类型的单例实例对象
		public static T Instance
		{
			get
			{
				//是正在退出，直接返回空
				if (applicationIsQuitting) {
					// Once OnDestroy has run for this T, every later access returns null instead
					// of reaching the creation path below.
					return null;
				}
				
				//如果未实例化
				if (mInstance == null)
				{
					//在场景中查找类型T的实例对象
					mInstance = FindObjectOfType<T>();		//Unity会自动根据类型查找
					
					
					//如果场景中有多个类型为T的实例对象
					if (FindObjectsOfType<T>().Length > 1)
					{
						//输出错误信息
						Debug.LogError("More than 1!");
						// With duplicates, the first one found is returned and none of the tag,
						// helper or init setup below runs. An instance already in the scene never
						// gets that setup here either.
						return mInstance;
					}
					
					//如果场景中还未存在类型T的实例
					if (mInstance == null)
					{
						//根据T类型的类名创建一个GameObject
						string instanceName = typeof(T).Name;	//获取类型名
						Debug.Log("Instance Name: " + instanceName);	//输出用于测试
						
						//从场景中查找
						GameObject instanceGO = GameObject.Find(instanceName);		//根据名字进行查找
						
						//如果场景没有,新建类型的实例对象
						if (instanceGO == null)
							instanceGO = new GameObject(instanceName);
						
						
						mInstance = instanceGO.AddComponent<T>();	//组件添加到游戏对象上
						
						// Example: "PvpManager" gives tag "Pvp", so AssemblyCreate looks up
						// Obdatec.PvpAndroid on Android and Obdatec.PvpPc on other platforms,
						// ignoring case.
						mInstance.mTag = instanceName.Replace("Manager" , "");

						// Must follow the tag assignment. It fills mInterface before init runs, so
						// the managers' init finds it already set.
						mInstance.AssemblyCreate(mInstance.mTag , ref mInstance.mInterface);

						mInstance.init ();
						
						//确保单例不会被销毁        
						DontDestroyOnLoad(instanceGO);       //场景加载时不移除此GameObject（DDOL）

						
					}
				}
				
				return mInstance;
			}
		}
		
		
		/// <summary> 
		/// 共同的生命周期函数: 在应用程序退出,MonoBehavior被销毁前调用，可以被重写（默认为空）
		/// </summary>
		protected virtual void  OnDestroy()
		{
			Debug.Log ("OnDestroy~~~~~~~");
			applicationIsQuitting = true;
			
			mInstance = null;
		}

	}
}
