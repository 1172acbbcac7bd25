/*
 * Holds the cross-promotion list and hands out items without repeats. reStart splits the list into
 * an "adlist" group of icon items and a "videolist" group of all others. Each group is a
 * PushDistribute holding the items plus index lists for free and in-use entries.
 * GetEnablePushIndex moves a free index to in-use, PushToEnablePushData moves it back, and
 * GetPushData maps an index to its item. GetPushInfoCallBack delivers the native fetch result to
 * the one stored callback.
 */
using UnityEngine;
using System.Collections.Generic;
using Obdatec.Extend;
using LitJson;
using Obdatec;


namespace Obdatec
{
	/// <summary>
	/// Per-group bookkeeping, with indexes being positions in xyxItems. A taken index moves from
	/// enablePushList to unEnablePushList and moves back through PushToEnablePushData.
	/// </summary>
	internal class PushDistribute
	{

		/// <summary>
		/// Starts at the group size and counts down with each take. While it stays non-negative,
		/// the first free index is taken; after that, a random one.
		/// </summary>
		public int enCount = 0;  //记录 每次从 enablePushList 找

		public List<int> enablePushList = new List<int> ();  //可推送列表 index

		public List<int> unEnablePushList = new List<int> ();

		public List<NativeListItem>  xyxItems;
	}

	public class XyxManager: MonoSingleton<XyxManager, XyxBase>,SingletonInterface<XyxManager>
	{
		public delegate void XyxInfoCallback(bool result);

		[HideInInspector]
		public List<NativeListItem> pushList;

		/// <summary>
		/// Keyed "adlist" or "videolist" and rebuilt on each reStart, so indexes handed out before
		/// a reStart refer to the old grouping.
		/// </summary>
		Dictionary<string, PushDistribute> pushDistributeDt = new Dictionary<string, PushDistribute> ();

		//是否已经激活
		private bool isActive = false;

		///保存回调方法
		private XyxInfoCallback getXyxInfoCallFun;

		/// 唯一初始化方法 只被调用一次
		public void init()
		{


			if (mInterface == null) {
				mInterface = new XyxAndroid (); 
				mInterface.init ();
			}

			// Loads at once. On Android with no stored config this yields null, and the groups are
			// filled later by reStart from XyxAndroid's callback.
			LoadRemoteData ();


		} 


		/// 互推回调
		public void reStart( List<NativeListItem> nativeList) {
			

			this.pushList = nativeList;
			
			// Cleared before the empty check, so a null or empty list removes both groups.
			pushDistributeDt.Clear ();
			
			if (pushList == null || pushList.Count <= 0) {
				return;
			}


			PushDistribute iconPd = new PushDistribute ();
			PushDistribute heatPd = new PushDistribute ();

			int iIndex = 0;
			int hIndex = 0;
			

			List<NativeListItem> icons = new List<NativeListItem> ();
			List<NativeListItem> hots = new List<NativeListItem> ();

			for (int i = 0; i < pushList.Count; i++) {

				// renderType is lowercased, so "Icon" counts. A null renderType throws here.
				if(pushList[i].renderType.ToLower().Equals("icon")) {

					// iIndex equals the item's position in icons, so the free indexes line up with
					// xyxItems.
					iconPd.enablePushList.Add(iIndex);

					icons.Add (pushList[i]);

					iIndex++;

				} else {

					heatPd.enablePushList.Add (hIndex);

					hots.Add (pushList[i]);

					hIndex++;
				}


			} 
			

			iconPd.enCount = icons.Count;
			heatPd.enCount = hots.Count;

			iconPd.xyxItems = icons;
			heatPd.xyxItems = hots;


			// A group with no items gets no key, so GetEnablePushIndex returns -1 and
			// IsHavePushItemByKey returns false for it.
			if (iIndex > 0) {
				pushDistributeDt.Add("adlist",iconPd);
			}
			if (hIndex > 0) {
				pushDistributeDt.Add("videolist",heatPd);
			}


		}

		/// <summary>
		/// Icon items use their icon URL, and all others their video URL.
		/// </summary>
		private string GetItemUrl(NativeListItem item){

			if (item.renderType.ToLower().Equals("icon")) {
				return item.icon;
			} else {
				return item.video;
			}
		}

		/// 互推上报
		public void Exposure(string linkUrl,string adShowUrl) {

			mInterface.Exposure (linkUrl, adShowUrl);

		}

		/// 互推点击上报
		public void XyxAdClickExposure(bool isClicked,string adId) {
			mInterface.XyxAdClickExposure (isClicked,adId);
		}

		/// 打开小程序
		public void OpenMiniProgram (string userName, string path)
		{
			mInterface.OpenMiniProgram (userName, path);
		}

		/// 打开App
		public void DownloadApp (string url)
		{
			mInterface.DownloadApp (url);
		}


		///  获取一个可推送列表随机 index
		public int GetEnablePushIndex(string key) {
			
			// -1 means the group is unknown or every index is taken.
			if (!pushDistributeDt.ContainsKey (key)) {
				return -1;
			}
			
			PushDistribute pd = pushDistributeDt [key];
			
			if (pd.enablePushList.Count <= 0) {
				return  -1;
			}

			// Example with 3 items: the first three takes return 0, 1, 2 in order as enCount drops
			// 3→2→1→0. The fourth take drives it to -1, and from then on a random free index is
			// picked.
			if (pd.enCount >= 0) {
				pd.enCount --;
			}
			
			int index = -1;

			if (pd.enCount < 0) {
				
				int randIndex = UnityEngine.Random.Range(0, pd.enablePushList.Count);
				
				index = pd.enablePushList [randIndex];
			} else {
				index = pd.enablePushList [0];
			}
		
			// Removes the first matching value, and index came from this list, so it is present.
			pd.enablePushList.Remove (index);
			pd.unEnablePushList.Add (index);
			
			return index;
		}

		/// <summary>
		/// No checks: an unknown key throws KeyNotFoundException and a bad index throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public NativeListItem GetPushData(int index,string key) {
			return pushDistributeDt [key].xyxItems[index];
		}

		/// <summary>
		/// Appends the index, so in the in-order phase it is handed out after those still free.
		/// Calling it twice for one index adds it twice.
		/// </summary>
		public void PushToEnablePushData(int index,string key){
			pushDistributeDt [key].enablePushList.Add (index);
			pushDistributeDt [key].unEnablePushList.Remove (index);
		}

	 

		
		public bool IsHavePushItemByKey(string key) {
			
			if (pushList == null || pushList.Count <= 0) {
				return false;
			}
			
			// Only these two group names are accepted.
			if (!key.Equals ("adlist") && !key.Equals ("videolist")) {
				return false;
			}
			
			if (!pushDistributeDt.ContainsKey (key) || pushDistributeDt [key].xyxItems.Count <= 0) {
				return false;
			}
			
			return true;

		}

		public bool IsHaveIconPushItem()
		{
			return IsHavePushItemByKey ("adlist");
		}

		public bool IsHaveHotPushItem () {
			
			return IsHavePushItemByKey ("videolist");
		}



		private void LoadRemoteData()
		{
			pushList = mInterface.LoadRemoteData ();
			reStart (pushList);
		}







		public void handleClick(NativeListItem xyxItem)
		{
			// Reports a click, true, with the item's id.
			XyxAdClickExposure(true,xyxItem.id);
		}


		public  void GetXyxInfo(XyxInfoCallback callFun)
		{
			// Only one callback is held, and a later call replaces it.
			getXyxInfoCallFun = callFun;
		}

		public void GetPushInfoCallBack(string result)
		{	
			if (getXyxInfoCallFun ==null)
			{ return; }
			bool ret = false;
			// Only the exact string "true" counts as success.
			if (result.Equals ("true")) {
				ret = true;
			} 
			getXyxInfoCallFun(ret);
			
			// Cleared after the call, so each callback gets at most one reply.
			getXyxInfoCallFun = null;
		}
		
		public bool getIsActive()
		{
			return isActive;
		}

		/// <summary>
		/// XyxAndroid sets this to true after a fetched list has been passed to reStart.
		/// </summary>
		public void setIsActive(bool active)
		{
			isActive = active;
		}


	}
}
