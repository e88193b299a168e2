using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

/// <summary>
/// Full-screen fade between scenes. The overlay is tagged "Transition" and survives the load;
/// SceneTransition waits until it is gone before starting another.
/// </summary>
public class Transition : MonoBehaviour
{
	private Image overlay;

	/// <summary>
	/// Fades in over half the duration, loads the scene, fades out over the other half.
	/// </summary>
	public static void LoadLevel(string scene, float duration, Color color)
	{
		GameObject obj = new GameObject("Transition");
		obj.tag = "Transition";
		DontDestroyOnLoad(obj);

		Image image = obj.AddComponent<Image>();
		color.a = 0f;
		image.color = color;
		obj.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height);

		Transition transition = obj.AddComponent<Transition>();
		transition.overlay = image;
		transition.StartCoroutine(transition.Fade(scene, duration * 0.5f));
	}

	private IEnumerator Fade(string scene, float half)
	{
		// Fade in
		float start = Time.time;
		while (Time.time - start < half)
		{
			SetAlpha((Time.time - start) / half);
			yield return null;
		}
		SetAlpha(1f);

		// The scene changes at the end of this frame
		SceneManager.LoadScene(scene);
		yield return null;

		// Fade out
		start = Time.time;
		while (Time.time - start < half)
		{
			SetAlpha(1f - (Time.time - start) / half);
			yield return null;
		}
		SetAlpha(0f);

		Destroy(gameObject);
	}

	private void SetAlpha(float alpha)
	{
		Color color = overlay.color;
		color.a = Mathf.Clamp01(alpha);
		overlay.color = color;
	}
}
