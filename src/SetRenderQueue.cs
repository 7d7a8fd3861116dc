/*
 * At Start, gives this object's renderer a private copy of its shared material with renderQueue
 * overridden (default 3000), and destroys that copy when the component is destroyed.
 */
using UnityEngine;

public class SetRenderQueue : MonoBehaviour
{
	private Material mMat;
	public int renderQueue = 3000;
	
	void Start ()
	{
		Renderer rend = GetComponent<Renderer>();
		if (rend == null)
		{
			ParticleSystem pem = GetComponent<ParticleSystem>();

			if (pem != null)
			{
				rend = pem.GetComponent<Renderer>();
			}
		}

		if (rend != null)
		{
			mMat = new Material(rend.sharedMaterial);
			mMat.renderQueue = renderQueue;
			rend.material = mMat;
		}
	}

	void OnDestroy ()
	{
		if (mMat != null)
		{
			Destroy(mMat);
		}
	}
}
