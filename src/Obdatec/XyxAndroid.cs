/*
 * Android cross-promotion helper. Simple requests go through the AndroidBridge singleton.
 * LoadRemoteData returns the list from the stored config string when there is one. Otherwise it
 * registers a callback with XyxManager, sends requestXyxConfig and returns null. When the callback
 * fires, the fetched JSON, or the bundled "test" asset on failure, is parsed and pushed into
 * XyxManager through reStart, then marked active.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using Obdatec;
using Obdatec.Extend;


namespace Obdatec
{
	internal class XyxAndroid : XyxBase
	{

		/// <summary>
		/// Parsed config. Once set, the fetch callback returns early, so a later reply does not
		/// overwrite it.
		/// </summary>
		Root xyxTable;

		public override void init()
		{
		}

		/// 打开小程序
		public override void OpenMiniProgram (string userName, string path)
		{
			Singleton<AndroidBridge>.Instance.CallFun("openMiniProgram", userName , path);
		}

		/// 打开App
		public override void DownloadApp (string url)
		{
			Singleton<AndroidBridge>.Instance.CallFun("downloadApp", url);
		}
		
		public  override string NativeGetConfigString(){
			// Unlike most calls here, this one waits for a string result from the bridge.
			return Singleton<AndroidBridge>.Instance.CallFun<string>("nativeGetConfigString");
		}

		public override void Exposure(string linkUrl, string adShowUrl){
			Singleton<AndroidBridge>.Instance.CallFun("exposure", linkUrl,adShowUrl);
		}

		public override string GetXyxConfigString(){
			return Singleton<AndroidBridge>.Instance.CallFun<string>("getXyxConfigString");
		}

		public override void RequestXyxConfig(string code){
			Singleton<AndroidBridge>.Instance.CallFun("requestXyxConfig",code);
		}

		public override void XyxAdClickExposure(bool isClicked , string adId) {
			Singleton<AndroidBridge>.Instance.CallFun("xyxAdClickExposure", isClicked,  adId);
		}

		private void RequestXyxInfo()
		{

			// Registered before RequestXyxConfig is sent below, so a result delivered through
			// XyxManager.GetPushInfoCallBack finds this callback.
			XyxManager.Instance.GetXyxInfo ((bool result) => {


				if (xyxTable != null)
				{ return; }

				if(result){
					string json = GetXyxConfigString ();
					Debug.Log ("XyxManager info = " + json);
					xyxTable = JsonMapper.ToObject<Root> (json);
				} else {
					// On a failed fetch, the text asset named "test" under Resources is parsed
					// instead.
					TextAsset qxconfig = Resources.Load<TextAsset>("test");
					if (qxconfig != null) {
						xyxTable = JsonMapper.ToObject<Root> (qxconfig.text);
					}else {
						xyxTable = null;
					}
				}

				if (xyxTable != null) {

					// Replaces XyxManager's groups with the parsed list.
					XyxManager.Instance.reStart(xyxTable.data.nativeList);

					XyxManager.Instance.setIsActive(true);
				} else {
					
					TextAsset qxconfig = Resources.Load<TextAsset>("test");
					
					if (qxconfig != null) {
						xyxTable = JsonMapper.ToObject<Root> (qxconfig.text);
					} else {
						
						Debug.Log ("XyxManager 没有互推数据。");
					}
				}
			
			}
			);
			
			RequestXyxConfig ("minivideo");
		}

		/// 获取从本地存储的互推数据
		public override List<NativeListItem> LoadRemoteData ()
		{

			string json = GetXyxConfigString ();



			// A null or empty config means nothing is stored yet. The fetch starts and null is
			// returned, so XyxManager's reStart clears its groups until the callback refills them.
			if (json == null || json.Length <= 0) {

				RequestXyxInfo ();

				return null;

			} else {

				// LitJson maps the JSON onto Root by property name, and the list sits under
				// data.nativeList.
				xyxTable = JsonMapper.ToObject<Root>(json);

				return xyxTable.data.nativeList;

			}
		}
	}
}
