/*
 * Non-Android cross-promotion helper that reads the list from the Resources text asset "test". It
 * returns null when that asset is missing.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;


namespace Obdatec {
	internal class XyxPc : XyxBase
	{
		Root xyxTable;

		public override List<NativeListItem> LoadRemoteData ()
		{
			TextAsset qxconfig = Resources.Load<TextAsset>("test");
			if (qxconfig == null) {
				return null;
			}
			xyxTable = JsonMapper.ToObject<Root> (qxconfig.text);

			return xyxTable.data.nativeList;

		}

	}
}
