/*
 * Defers a scene load until no Transition-tagged object exists, then hands the scene, duration and
 * color to Transition.LoadLevel.
 */
using UnityEngine;
using System.Collections;

public class SceneTransition : MonoBehaviour {

	private float duration=1f;
	private Color color=Color.white;

	public void PerformTransition(string scene)
	{
		StartCoroutine(ManageTransition(scene));
	}

	IEnumerator  ManageTransition(string scene)
    {
        // Checked once per frame end; if a tagged object never goes away, the load never happens.
        while (GameObject.FindGameObjectWithTag("Transition") != null)
        {
            yield return new WaitForEndOfFrame();
        }
		Transition.LoadLevel (scene,duration,color);
	}


}
