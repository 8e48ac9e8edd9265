// Stand-in for the AR camera plug-in's behaviour, not the plug-in: there is no AR camera here, so it counts
// as initialised once it has started.
using UnityEngine;

public class QCARBehaviour : MonoBehaviour
{
	public bool mIsInitialized;

	void Start()
	{
		mIsInitialized = true;
	}
}
