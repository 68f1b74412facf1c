/*
 * Drives the asset loader's deferred queue by advancing it once every frame.
 */
using UnityEngine;
using PrireLin.Loader;

public class AssetsLoaderQueue : MonoBehaviour {

	// Update is called once per frame
	void Update () {
        AssetsLoader.loadQueue();
	    }
}
