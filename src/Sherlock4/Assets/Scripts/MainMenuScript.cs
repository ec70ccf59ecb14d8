/*
 * Once per object, Update loads the Resources prefab named like this GameObject, gives the copy
 * that name, and deactivates every active object tagged InActive. Step 100 would wait for OBB
 * streaming assets, but step 0 skips it.
 */
using UnityEngine;

public class MainMenuScript : MonoBehaviour {

	protected int sequence = 0;
	
	void Update()
	{
		switch(sequence)
		{
		case 0:
			sequence = 200;
			break;
		case 100:
			if (MelvatoOBB.Instance.isLoadStreamingAssetDone())
			{
				sequence = 200;
			}
			break;
		case 200:
			Object loadObjectAsset = Resources.Load(gameObject.name) as Object;
			Object _asset = (Object)Instantiate(loadObjectAsset);
			_asset.name = gameObject.name;
			
			GameObject[] _findInActives = GameObject.FindGameObjectsWithTag("InActive");
			foreach(GameObject obj in _findInActives)
			{
				obj.SetActive(false);
			}
			
			sequence = 300;
			break;
		case 300:
			break;
		}
	}
}
